/*
 * Base for the report model nodes that mirror an XML file into a Word document. Each instance gets
 * a fresh Guid, which tags its content controls, and an XPath that locates its node both in the
 * loaded model and in the custom XML part named by Root. Subclass setters write through
 * UpdateCustomNode. DeleteNodeAndControls removes the controls and the custom node together once
 * the model no longer holds the XPath.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using ReportGeneratorTemplate;
using ReportGeneratorTemplate.Lists;
using ReportGeneratorTemplate.PageCreators;
using System.Xml.Linq;
using Microsoft.Office.Interop.Word;

namespace ReportGeneratorTemplate.DTOs
{
    public class Element : IElement, INotifyPropertyChanged
    {    
        public Element()
        {
            // A new identifier is made for each instance, and DeleteContentControls finds only the
            // controls tagged with it.
            Guid = System.Guid.NewGuid().ToString();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }

        public string Guid
        {
            get;
            set;
        }

        public string XPath 
        {
            get
            {
                return _XPath;
            }
            set
            {
                _XPath = value;
            }
        }
        private string _XPath = "";

        public virtual void Accept(IVisitor visitor)
        {

        }

        /// <summary>
        /// Excluded from XML serialization. Its Id picks the custom XML part, and while it is null
        /// both UpdateCustomNode and DeleteCustomNode do nothing.
        /// </summary>
        [XmlIgnore]
        public XDSET Root
        {
            get;
            set;
        }

        public void UpdateCustomNode(string value, string xpath)
        {
            if (Root != null)
            {
                Microsoft.Office.Core.CustomXMLPart part = Globals.ThisDocument.CustomXMLParts.SelectByID(Root.Id);
                Microsoft.Office.Core.CustomXMLNode node = part.DocumentElement.SelectSingleNode(xpath);
                // An xpath that matches nothing, such as an attribute absent from the part, is
                // skipped rather than created.
                if (node != null)
                {
                    node.Text = value;
                }
            }
        }

        public bool DeleteNodeAndControls()
        {
            bool CanDelete = false;
            // If XMLNode is empty that i can delete content control                
            XElement modelNode = XMLManager.SelectFromXPath(XPath);
            // Deletion happens only when XPath no longer resolves in the loaded model. Otherwise
            // nothing is removed and false is returned.
            if (modelNode == null)
            {
                DeleteContentControls();
                DeleteCustomNode();
                CanDelete = true;
            }
            return CanDelete;
        }

        public void DeleteCustomNode()
        {
            if (Root != null)
            {
                Microsoft.Office.Core.CustomXMLPart part = Globals.ThisDocument.CustomXMLParts.SelectByID(Root.Id);
                Microsoft.Office.Core.CustomXMLNode node = part.DocumentElement.SelectSingleNode(XPath);
                if (node != null)
                    node.Delete();
            }
        }

        public void DeleteContentControls()
        {
           
            ContentControls ccs = Globals.ThisDocument.SelectContentControlsByTag(Guid);
            if (ccs != null)
            {
                foreach (ContentControl cc in ccs)
                {
                    try
                    {
                        // Passing true removes the control's contents as well. A failure on one
                        // control is swallowed so the remaining controls are still tried.
                        cc.Delete(true);
                    }
                    catch (Exception) { }
                }
            }
        }


    }
}
