/*
 * Reads an XML results file into the same ResultsDTO structure as the other reader. LoadResults
 * passes one XmlReader through the units, ROI and movie DAOs in that order. The reader only moves
 * forward, so each DAO continues where the previous one stopped. GetPointsForTitle later opens a
 * fresh reader and walks forward to the table, component and result of one title before reading
 * its points.
 */
using System;
using ResultReader.DTO;
using System.Xml;
using System.Collections.ObjectModel;
using ResultReader.XMLDAO;

using System.Collections.Generic;

namespace ResultReader.BO
{
    public class SmartResultReader : ResultReader
    {

        public XmlReader xRdr;
        /// <summary>
        /// Filled by LoadResults and handed to the XY DAO in GetPointsForTitle. Points read before
        /// LoadResults has run get an empty unit map.
        /// </summary>
        public Dictionary<string, string> unitDictionary = new Dictionary<string, string>();
        private string mFilePath = "";
        public SmartResultReader(String aFilePath) : base(aFilePath)
        {
            mFilePath = aFilePath;
        }

        public override ResultsDTO LoadResults()
        {

            ResultsDTO rDto = new ResultsDTO();
            rDto.FilePath = mFilePath;
            ObservableCollection<RoisDTO> lRoisDtoList = new ObservableCollection<global::ResultReader.DTO.RoisDTO>();
            using (xRdr = XmlReader.Create(mFilePath))
            {
                UnitsXMLDAO uDao = new UnitsXMLDAO(xRdr, null);
                unitDictionary = uDao.GetUnits();
                RoisXMLDAO rDao = new RoisXMLDAO(xRdr, unitDictionary);
                lRoisDtoList = rDao.SelectAll();

                foreach (RoisDTO lRoisDto in lRoisDtoList)
                {
                    
                    lRoisDto.Results = rDto;
                }

                MovieXMLDAO mDao = new MovieXMLDAO(xRdr, unitDictionary);
                rDto.MovieRoisCollection = mDao.SelectAll("TABLE");
                foreach(MovieRoisDTO mRoisDto in rDto.MovieRoisCollection)
                {
                    mRoisDto.Results = rDto;
                }
            }
            rDto.RoisCollection = lRoisDtoList;

            return rDto;
        }

        public override TitlesDTO GetPointsForTitle(TitlesDTO aDto)
        {
            string tableName = "";
            // A title without an ROI is a distance result and one with an ROI is a time result;
            // this choice picks the table to search.
            if (aDto.RoisDTO == null)
            {
                tableName = "Variable against distance";
            }
            else
            {
                tableName = "Variable against time";
            }

            //get xml
            using (XmlReader xRdr = XmlReader.Create(this.mFilePath))
            {
                xRdr.MoveToContent();

                // find the exact table we need
                // then find the roi we need
                // then find the result we need
                // then get the values
                if (!moveToNthOne(xRdr, "TABLE", 0, tableName))
                {
                    return aDto;
                }
                if (!moveToNthOne(xRdr, "COMPONENT", aDto.RoisKey))
                {
                    return aDto;
                }

                if (!moveToNthOne(xRdr, "RESULT", aDto.PK))
                {
                    return aDto;
                }

                //get xy
                XYXMLDAO xyDao = new XYXMLDAO(xRdr, this.unitDictionary);
                aDto.XYData = xyDao.GetResults("RESULT");
            }


            return aDto;
        }

        private bool moveToNthOne(XmlReader xmlRdr, String eleType, int targetInd, string eleName = null)
        {
            int currInd = -1;
            // With a name, the index is forced to 0, so the first element of that type whose name
            // attribute matches is found. Without a name, counting starts at -1, so an index of 2
            // stops on the third matching element. The result is false if the file ends first.
            targetInd = eleName == null ? targetInd : 0;
            while (currInd < targetInd && xmlRdr.Read())
            {
                if(xmlRdr.NodeType == XmlNodeType.Element && xmlRdr.Name == eleType && (eleName == null || xmlRdr.GetAttribute("name") == eleName))
                {
                    currInd++;
                }
            }

            return currInd == targetInd;
        }
    }
}
