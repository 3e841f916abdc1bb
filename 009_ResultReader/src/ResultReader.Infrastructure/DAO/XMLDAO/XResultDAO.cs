/*
 * Reads the project details from the "Basic Information" table of a results file into a new
 * ResultsDTO.
 */
using ResultReader.DAO.XMLDAO;
using ResultReader.DTO;
using System;
using System.Xml;

namespace ResultReader.DAO.XMLDAO
{
    public class XResultDAO : AbstractDAO
    {
        public XResultDAO(XmlReader reader) : base(reader) { }

        #region GetBasics etc
        /// <summary>
        /// Scans forward to the Basic Information table and copies the recognised INFOMATION values
        /// into the DTO, ignoring other names. It returns as soon as "MUS Validity" is read and
        /// leaves the reader on that element. If that entry never appears, the inner loop reads to
        /// the end of the input and the partly filled DTO is returned.
        /// </summary>
        internal ResultsDTO SelectBasicInformation()
        {
            ResultsDTO resBO = new ResultsDTO();

            // Run through the Basic Info until you find a "TABLE" node that
            // specifies "Basic Information", then read its entries
            // until "MUS Validity" is found.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "TABLE" && reader.GetAttribute("name") == "Basic Information")
                {
                    reader.MoveToContent();
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "INFOMATION")
                        {
                            var name = reader.GetAttribute("name");
                            var value = reader.GetAttribute("value");
                            switch (name)
                            {
                                case "Title - 1":
                                    resBO.ProjectTitle = value;
                                    break;

                                case "Version":
                                    resBO.Version = value;
                                    break;

                                case "Customer":
                                    resBO.LicenseOwner = value;
                                    break;

                                case "Licence Type":
                                    resBO.LicenseType = value;
                                    break;

                                // Only this entry ends the scan, so fields listed after it in the
                                // table are never read.
                                case "MUS Validity":
                                    resBO.MusValidity = value;
                                    return resBO;
                            }
                        }
                    }
                }
            }
            return resBO;
        }
        #endregion
    }
}
