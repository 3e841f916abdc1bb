using ReportGeneratorTemplate.Lists;
using System.Collections;
using System.Collections.Generic;
using ReportGeneratorTemplate.PageCreators;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
namespace ReportGeneratorTemplate.DTOs
{
    /// <summary>
    /// This is the basis for most tags.  
    /// This class is used to serialize the xml from the data servers 
    /// </summary>
    public class XDSET : Element
    {
        #region New Implementation

        #region fields
        public string mName = "";
        public string mDescription = "";
        public string mID = "";

        #endregion

        #region Core fields XDSET has Resource and Information that are treated as a list
        public SObservableCollection<RESOURCE> Resources { get; set; }
        public SObservableCollection<INFO> Information { get; set; }
        #endregion

        #region Properties
        public string Name
        {
            get { return mName; }
            // Name and Id only raise the change and are never written to the XML node. Name holds
            // the file name, not document content.
            set { mName = value; OnPropertyChanged(new PropertyChangedEventArgs("Name")); }
        }

        public string Description
        {
            get { return mDescription; }
            // Uses a fixed path instead of XPath, so it does not depend on XPath being set first.
            set { mDescription = value; UpdateCustomNode(mDescription, "/XDSET/DESCRIPTION"); OnPropertyChanged(new PropertyChangedEventArgs("Description")); }
        }

        public string Id
        {
            get { return mID; }
            set { mID = value; OnPropertyChanged(new PropertyChangedEventArgs("Id")); }
        }
        
        /// <summary>
        /// This is what is used for HierarchicalDataTemplate that makes a list of all the tags in the ListOfTags
        /// </summary>
        [XmlIgnore]
        public System.Collections.IList Children
        {
            get
            {
                // Information is listed before Resources in the tree. A new composite is built on
                // every get and wraps the live collections.
                CompositeCollection children = new CompositeCollection()
                {
                    new CollectionContainer() { Collection = this.Information },
                    new CollectionContainer() { Collection = this.Resources }
                };
                return children;
            }
        }
        #endregion

        #region Valid Functions that use the visitor methodology
        /// <summary>
        /// Used to do event methedology (Used to know the type of class/tag it is at run-time)
        /// </summary>
        /// <param name="visitor"></param>
        public override void Accept(IVisitor visitor)
        {
            visitor.visitXDSET(this);
        }
        #endregion

        #endregion
    }
}
