// Stand-in for the custom XML parts of Office core (Microsoft.Office.Core): the XML data a Word document
// carries and that its content controls are bound to. Word is a host program and is not here; a part keeps
// its XML in memory, addressed by XPath.
using System;
using System.Collections.Generic;
using System.Xml;

namespace Microsoft.Office.Core
{
    public class CustomXMLParts
    {
        private readonly List<CustomXMLPart> parts = new List<CustomXMLPart>();

        /// <summary>
        /// The schema collection is ignored, so the XML is not checked against any schema, as
        /// Office does when one is given.
        /// </summary>
        public CustomXMLPart Add(string xml, object schemaCollection)
        {
            var part = new CustomXMLPart(this);
            if (xml != null)
            {
                part.Xml.LoadXml(xml);
            }
            parts.Add(part);
            return part;
        }

        public CustomXMLPart SelectByID(string id)
        {
            return parts.Find(p => p.Id == id);
        }

        internal void Remove(CustomXMLPart part)
        {
            parts.Remove(part);
        }
    }

    public class CustomXMLPart
    {
        private readonly CustomXMLParts owner;

        internal CustomXMLPart(CustomXMLParts owner)
        {
            this.owner = owner;
            Id = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";
        }

        internal XmlDocument Xml { get; } = new XmlDocument();

        public string Id { get; private set; }

        public CustomXMLNode DocumentElement
        {
            get { return CustomXMLNode.For(Xml.DocumentElement); }
        }

        public bool Load(string filePath)
        {
            Xml.Load(filePath);
            return true;
        }

        public void Delete()
        {
            owner.Remove(this);
        }
    }

    public class CustomXMLNode
    {
        private readonly XmlNode node;

        private CustomXMLNode(XmlNode node)
        {
            this.node = node;
        }

        internal static CustomXMLNode For(XmlNode node)
        {
            return node == null ? null : new CustomXMLNode(node);
        }

        public string Text
        {
            get { return node is XmlAttribute ? node.Value : node.InnerText; }
            set
            {
                if (node is XmlAttribute)
                    node.Value = value;
                else
                    node.InnerText = value;
            }
        }

        public CustomXMLNode SelectSingleNode(string xpath)
        {
            return For(node.SelectSingleNode(xpath));
        }

        public void AppendChildSubtree(string xml)
        {
            XmlDocumentFragment fragment = node.OwnerDocument.CreateDocumentFragment();
            fragment.InnerXml = xml;
            node.AppendChild(fragment);
        }

        public void Delete()
        {
            var attribute = node as XmlAttribute;
            if (attribute != null)
                attribute.OwnerElement.Attributes.Remove(attribute);
            else
                node.ParentNode.RemoveChild(node);
        }
    }
}
