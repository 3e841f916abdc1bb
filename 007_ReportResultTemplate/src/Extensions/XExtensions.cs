/*
 * Builds absolute XPath strings for LINQ to XML elements and attributes, like the paths the DTOs
 * store. Each element step is its local name plus a predicate from ElementReferencedByName, which
 * prefers a name attribute and falls back to IndexPosition.
 */
using System.Linq;
using System;
using System.Xml.Linq;

namespace ReportGeneratorTemplate.Extensions
{
    public static class XExtensions
    {
        public static string GetAbsoluteXPath(this XAttribute attribute)
        {

            // A detached attribute has no parent, so the recursive call below throws for "element"
            // instead.
            if (attribute == null)
                throw new ArgumentNullException("attribute");

            return string.Format("{0}/@{1}", GetAbsoluteXPath(attribute.Parent), attribute.Name);
        }
        
        public static string GetAbsoluteXPath(this XElement element)
        {

            if (element == null)
                throw new ArgumentNullException("element");

            Func<XElement, string> relativeXPath = e =>
            {
                string elementReferencedByName = ElementReferencedByName(e);
                string elementName = e.Name.LocalName;
                
                if (!String.IsNullOrEmpty(elementReferencedByName))
                {
                    return String.Format("/{0}[{1}]", elementName, elementReferencedByName);
                }
                else
                {
                    return "/" + elementName;
                }
            };

            // Ancestors runs from the nearest parent outward, hence Reverse puts the root first;
            // the root has no parent and gets no predicate. Example: root XDSET, RESOURCE
            // name="r1", and a nameless X that is the second X under it give
            // "/XDSET/RESOURCE[@name = "r1"]/X[2]".
            var ancestorSteps = element.Ancestors()
                .Select(e => relativeXPath(e));
                
            return string.Concat(ancestorSteps
                .Reverse()
                .ToArray())
                + relativeXPath(element);
        }
        
        public static int IndexPosition(this XElement element)
        {

            if (element == null)
                throw new ArgumentNullException("element");

            if (element.Parent == null)
            {
                return -1;
            }

            // Counts only preceding siblings with the same name; the third TR under a parent has
            // two before it and yields 3.
            int index = element.ElementsBeforeSelf(element.Name).Count();

            if (index != -1)
            {
                index++; // adjust 0-based XPosition to 1-based XPath position
            }

            return index;
        }

        public static string ElementReferencedByName(this XElement element)
        {
            string xpathFilter = "";

            if (element == null)
                throw new ArgumentNullException("element");

            if (element.Parent == null)
            {
                return xpathFilter;
            }

            // FIELD elements always get a positional predicate, even when they carry a name
            // attribute.
            if ((element.Attribute("name") != null) && element.Name != "FIELD")
            {
                xpathFilter = String.Format("@name = \"{0}\"", element.Attribute("name").Value);
            }
            else
            {
                xpathFilter = element.IndexPosition().ToString();
            }

            return xpathFilter;
        }
    }
}
