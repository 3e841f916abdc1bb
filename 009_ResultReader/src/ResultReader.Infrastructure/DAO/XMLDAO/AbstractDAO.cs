/*
 * Keeps the XmlReader that derived readers advance while parsing a results file.
 */
using System.Xml;

namespace ResultReader.DAO.XMLDAO
{
    public class AbstractDAO
    {
        protected readonly XmlReader reader;

        protected AbstractDAO(XmlReader reader)
        {
            this.reader = reader;
        }
    }
}
