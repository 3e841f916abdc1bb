/*
 * Reads the time-results table component by component. Each COMPONENT element starts a new
 * RoisDTO, and each RESULT element after it adds a title whose axis titles get units from the
 * shared units map. Reading stops at the table's end tag and leaves the shared reader there.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using ResultReader.DTO;
using ResultReader.Factories;

namespace ResultReader.XMLDAO
{
    /// <summary>
    /// Reads the components of the "Variable against time" table and their result titles.
    /// RoisKey and PK count from 0, as SmartResultReader finds the points.
    /// </summary>
    public class RoisXMLDAO : AbstractXMLDAO
    {
        public RoisXMLDAO(XmlReader aReader, Dictionary<string, string> aUnits) : base(aReader, aUnits) { }

        public ObservableCollection<RoisDTO> SelectAll()
        {
            ObservableCollection<RoisDTO> lRois = new ObservableCollection<RoisDTO>();
            // The stop name ends the search if the distance table comes first, giving an empty
            // list. An empty TABLE element has no end tag, so it is also returned empty rather
            // than read past.
            if (!MoveTo("TABLE", "Variable against time", "Variable against distance") || reader.IsEmptyElement)
            {
                return lRois;
            }
            RoisDTO lRoi = null;
            ObservableCollection<TitlesDTO> lTitles = null;
            while (reader.Read() && !IsEnd("TABLE"))
            {
                if (IsElement("COMPONENT"))
                {
                    lRoi = new RoisDTO(reader.GetAttribute("name"), reader.GetAttribute("label"));
                    // PK is the component's position in the list, 0 for the first, so RoisKey on
                    // its titles indexes lRois directly.
                    lRoi.PK = lRois.Count;
                    lRois.Add(lRoi);
                    lTitles = new ObservableCollection<TitlesDTO>();
                    lRoi.Titles = lTitles; // set again at the end of the component, so that the selection counts its titles
                }
                else if (IsElement("RESULT") && lRoi != null)
                {
                    // This is reached only after a COMPONENT has been seen; a RESULT before any
                    // component is skipped.
                    TitlesDTO lTitle = new TitlesDTO();
                    // A RESULT named Pressure, under a component whose CompName and CompLabel are
                    // P1 and Inlet, gets the title "Pressure for P1 Inlet".
                    lTitle.Title = string.Format("{0} for {1} {2}", reader.GetAttribute("name"), lRoi.CompName, lRoi.CompLabel);
                    lTitle.RoisKey = lRoi.PK;
                    // PK restarts at 0 in each component, because lTitles is created anew for each
                    // one.
                    lTitle.PK = lTitles.Count;
                    lTitle.RoisDTO = lRoi;
                    // A unit key that is absent from the units map gives the bare key as the axis
                    // title, with no unit suffix.
                    lTitle.XData = DataDtoFactory.GetXDataDto(AxisTitle(reader.GetAttribute("x_unit")));
                    lTitle.YData = DataDtoFactory.GetYDataDto(AxisTitle(reader.GetAttribute("y_unit")));
                    lTitles.Add(lTitle);
                }
                else if (IsEnd("COMPONENT"))
                {
                    lRoi.Titles = lTitles;
                }
            }
            return lRois;
        }
    }
}
