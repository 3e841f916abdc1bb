/*
 * Loads a results file in one of two formats, chosen by its first line. XML files are read through
 * XML DAOs that all share one XmlReader. Plain-text files are read through DAOs built on a
 * StreamManger, which each method opens on the same path. LoadResults builds a ResultsDTO with
 * ROI, movie and envelope collections and links every child back to it. The point data for a title
 * is fetched later, on demand, by GetPointsForTitle or GetPointsForEnvelopeTitle. The constructor
 * must run first because it sets IsXML and XReader, which LoadResults and GetPointsForTitle branch
 * on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using ResultReader.DAO;
using ResultReader.DAO.XMLDAO;
using ResultReader.DTO;
using ResultReader.Factories;
using ResultReader.Managers;

namespace ResultReader.BO
{

    public class ResultReader
    {
        /// <summary>
        /// The class itself always passes 3 as the second argument.
        /// </summary>
        public delegate void LoggingVDelegate(String msgFmt, int sfNum, params object[] os);

        LoggingVDelegate loggerV = null;
		
     	public bool IsXML { get; set; }
     	public XmlReader XReader {get; set;}

     	/// <summary>
     	/// Does nothing when no delegate was supplied to the constructor.
     	/// </summary>
     	void logThis(string msg, params object[] os)
        {
            if (loggerV != null)
            {
                loggerV(msg, 3, os);
            }
        }

        string mFilePath = "";

        public ResultReader(string aFilePath, LoggingVDelegate lgr = null)
        {
            loggerV = lgr;
            mFilePath = aFilePath;
            // Only the first line is checked, and it must match the XML declaration exactly
            // (double quotes, UTF-8, no extra spaces); any other first line means the file is read
            // as plain text.
            using (StreamReader sr = new StreamReader(mFilePath))
            {
                string str = sr.ReadLine();
                IsXML = (str == "<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                if (IsXML)
                {
                    // The reader stays open after the StreamReader closes and is kept for the
                    // object's lifetime; the same forward-only instance is later handed to all
                    // three XML DAOs.
                    XReader = XmlReader.Create(aFilePath);
                }
            }
        }

        public ResultsDTO LoadResults()
        {
            ResultsDTO lDto = null;
            // The format yields "is using" or "is NOT using".
            logThis(".res file is {0}using Smart Output (XML).", (IsXML) ? "" : "NOT ");
            if (IsXML)
            {
                XResultDAO lResDAO = new XResultDAO(XReader);
            	RoisDAOX lroisDAOX = new RoisDAOX(XReader, this.loggerV);
            	EnvelopeDAO envelopeDAO = new EnvelopeDAO(XReader, this.loggerV);
            	
            	// Basic information is read first because the ROI and envelope DAOs are given
            	// lDto.
            	lDto = lResDAO.SelectBasicInformation();
            	lDto.FilePath = mFilePath;
            	
            	ObservableCollection<RoisDTO> roisCollection;
            	ObservableCollection<MovieRoisDTO> movieRoisCollection;
            	
            	// Both collections come back through out parameters and are then attached to the
            	// results.
            	lroisDAOX.SelectAll(lDto, out roisCollection, out movieRoisCollection);
            	
            	lDto.RoisCollection = roisCollection;
            	lDto.MovieRoisCollection = movieRoisCollection;
            	
            	lDto.EnvelopeCollection = envelopeDAO.SelectAll(lDto);
                
            } else
            {
	            ObservableCollection<RoisDTO> RoiDtoList = new ObservableCollection<RoisDTO>();
	
	
	            // The result, ROI and title DAOs share this one StreamManger. GetMovieResults and
	            // GetEnvelopeResults each open their own on the same path while this one is still
	            // open.
	            using (StreamManger sm = new StreamManger(mFilePath))
	            {
	                ResultDAO lResDAO = new ResultDAO(sm);
	                RoisDAO lRoisDAO = new RoisDAO(sm);
	                lDto = lResDAO.Select();
	                lDto.FilePath = mFilePath;
	
	                RoiDtoList = lRoisDAO.SelectAll();
	
	                // Back-links each ROI to its results so later lookups can reach the file-level
	                // data.
	                foreach (RoisDTO r in RoiDtoList) {
	                    r.Results = lDto;
	                }
	
	                SelectAllTitles(RoiDtoList, sm);
	
	                lDto.MovieRoisCollection = GetMovieResults();
	                foreach (MovieRoisDTO r in lDto.MovieRoisCollection)
	                {
	                	r.Results=lDto;
	                }
	                lDto.EnvelopeCollection = GetEnvelopeResults(lDto);
	            }
            	
            	// The collection is attached after the stream closes; its titles were already
            	// filled inside the using block.
            	lDto.RoisCollection = RoiDtoList;
            }
            lDto.IsXml = IsXML;
            return lDto;
        }

        /// <summary>
        /// Fills XData and YData on the given DTO, sets its X graph limits from the X axis and
        /// returns the same object.
        /// </summary>
        public TitlesDTO GetPointsForTitle(TitlesDTO aDto)
        {
        	
            if (IsXML)
            {
            	XYDataDAO lDAO = new XYDataDAO();
            	XDAO xDAO = new XDAO();
            	YDAO lYDao = new YDAO();
            	
            	// For movie titles only X data is loaded here; their points come from the distance
            	// graphs that GetMovieResults builds.
            	if (aDto.IsMovie)
                {
            		// If the points lookup returns null, the X axis is read on its own instead.
            		aDto.XData = lDAO.SelectMoviePointsFor(aDto);
            		if (aDto.XData == null)
            		{
            			aDto.XData = xDAO.SelectFor(aDto);
            		}
                }
            	else
            	{
            	
            		aDto.XData = lDAO.SelectPointsFor(aDto);
            		if (aDto.XData == null)
            		{
            			aDto.XData = xDAO.SelectFor(aDto);
            		}
                    
            		aDto.YData = lYDao.SelectFor(aDto);
            	}
            }
            else {
				using (StreamManger sm = new StreamManger(mFilePath))
				{
					XDataDAO lDAO = new XDataDAO(sm);
					AxisDTO lXAxis = lDAO.Select();
					aDto.XData = lXAxis;
					
					YDataDAO lYDataDAO = new YDataDAO(sm);
					
					aDto.YData = lYDataDAO.GetYForTitle(aDto);
					
				}
    		}
            // Both branches must leave XData non-null, because the limits are taken from its
            // Start, End and Interval.
            aDto.XGraphLimits.setGraphLimits(aDto.XData.Start, aDto.XData.End, aDto.XData.Interval);
            
            return aDto;
        }

        public ObservableCollection<MovieRoisDTO> GetMovieResults()
        {
        	ObservableCollection<MovieRoisDTO> lMovieRoisDTOList = null;
            using (StreamManger sm = new StreamManger(mFilePath))
            {
                MovieDAO lMovieDAO = new MovieDAO(sm);

                lMovieRoisDTOList = lMovieDAO.SelectAllMovieRois();
                
                // Titles, time and X data are only read when at least one movie ROI exists;
                // otherwise the empty collection is returned.
                if (lMovieRoisDTOList.Count > 0) {
                	
                	ObservableCollection<MovieTitlesDTO> movTitlesCol = lMovieDAO.SelectAllMovieTitles();
                	MovieTimeDTO movieTime = lMovieDAO.SelectMovieTime();
                	ObservableCollection<MovieXDataDTO> movieXDataCol = lMovieDAO.SelectAllMovieXData();
                	
                	foreach (MovieRoisDTO mrDto in lMovieRoisDTOList) {
                		setTitles(movTitlesCol, mrDto);
                		setXData(movieXDataCol, mrDto);
                		mrDto.Time=movieTime;
                	}
                	
	                // Each set of points becomes one graph labelled with its time. Times start at
	                // movieTime.Start and rise by Interval, so Start 0 and Interval 0.5 give
	                // labels "0", "0.5", "1", and so on.
	                double lInterval = movieTime.Interval;
	                foreach (MovieTitlesDTO mtDto in movTitlesCol) {
	                	double lStart = movieTime.Start;
	                	List<ObservableCollection<XYDto>> lDataList = GetMovieDataForTitle(mtDto);
	                	foreach (ObservableCollection<XYDto> innerList in lDataList) {
		                	TitlesDTO distGraphDTO = new TitlesDTO();
		
		                	distGraphDTO.isHighLowNotSet = true;
		                	distGraphDTO.Title = String.Format("{0:0.##}", lStart) + " " + movieTime.Title;
		                    
		                	// Placeholders are title, time, ROI title, unit, written in the order
		                	// {0}, {1}, {3}, {2}. The title must contain " /", and only the text
		                	// before it is shown.
		                	distGraphDTO.DisplayTitle = String.Format("{0} at {1:0.##} {3} for {2}",
		                		mtDto.Title.Substring(0, mtDto.Title.IndexOf(" /"))
		                		, lStart
		                		, mtDto.MovieRois.Title, movieTime.MovieTimeUnit);
		                	lStart = lStart + lInterval;
		                	distGraphDTO.XYData = innerList;
		                	distGraphDTO.IsDrawn = false;
		                	
		                	distGraphDTO.YData = DataDtoFactory.GetYDataDto(mtDto.Title);
		                	distGraphDTO.XData = DataDtoFactory.GetXDataDto(mtDto.MovieRois.XData[0].Title);
		                	distGraphDTO.XData.Start = 0;
		                	distGraphDTO.XData.End = mtDto.MovieRois.XData[0].PipeLength;
		                	int dataItems = mtDto.MovieRois.XData[0].NumberOfDataItemsInSet;
		                	// For example, a pipe length of 100 with 11 items gives an interval of
		                	// 10. With one item or none, the interval set by the factory is kept.
		                	if (dataItems>1) {
		                		distGraphDTO.XData.Interval = (distGraphDTO.XData.End-distGraphDTO.XData.Start)/(dataItems-1);
		                	}
		                	distGraphDTO.IsMovie = true;
		                	distGraphDTO.FilePath = mFilePath;
		                	
		                	mtDto.DistanceGraphDTOs.Add(distGraphDTO);
	                	}
                	}
                }
                
            }
            return lMovieRoisDTOList;
        }

		public ObservableCollection<RoisDTO> GetEnvelopeResults(ResultsDTO lDto)
        {
        	ObservableCollection<RoisDTO> lEnvRois = null;
            using (StreamManger sm = new StreamManger(mFilePath))
            {
                RoisDAO lRoisDAO = new RoisDAO(sm);
                TitleDAO lTitleDAO = new TitleDAO(sm);
                lEnvRois = lRoisDAO.SelectAllPressureEnvelopes();
                // Titles and the back-link are only set when exactly two envelope ROIs are found;
                // any other count is returned without them.
                if (lEnvRois.Count == 2) { // pressure envelopes
                	foreach (RoisDTO r in lEnvRois) {
                		r.Results = lDto;
                		r.Titles = lTitleDAO.SelectAllForEnvelope(r);
                	}
                }
            }
            return lEnvRois;
        }

        static void setXData(ObservableCollection<MovieXDataDTO> movieXDataCol, MovieRoisDTO mrDto)
        {
        	// Keeps the X data whose MovieRoisPk equals the ROI's PK. The limits come from the
        	// first match (start 0, end pipe length, step inter-data distance), so at least one
        	// match is required.
        	ObservableCollection<MovieXDataDTO> lXdataList = new ObservableCollection<MovieXDataDTO>(movieXDataCol.Where(x => x.MovieRoisPk == mrDto.PK));
        	MovieXDataDTO lMxDTO = lXdataList.FirstOrDefault();
        	mrDto.setGraphLimits(0, lMxDTO.PipeLength, lMxDTO.InterDataDistance);
        	mrDto.XData = lXdataList;
        }
        static void setTitles(ObservableCollection<MovieTitlesDTO> movTitlesCol, MovieRoisDTO mrDto)
        {
        	// Links the titles both ways: the ROI gets its own titles and each title points back
        	// to the ROI.
        	ObservableCollection<MovieTitlesDTO> lMTList = new ObservableCollection<MovieTitlesDTO>(movTitlesCol.Where(x => x.MovieRoisPk == mrDto.PK));
        	mrDto.Titles = lMTList;
        	foreach (MovieTitlesDTO mtDto in lMTList) {
        		mtDto.MovieRois = mrDto;
        	}
        }
        
        /// <summary>
        /// Uses the caller's open StreamManger rather than opening a new one.
        /// </summary>
        void SelectAllTitles(ObservableCollection<RoisDTO> lRoisDtoList, StreamManger sm)
        {
            TitleDAO lTitleDAO = new TitleDAO(sm);
            foreach (RoisDTO lRoisDto in lRoisDtoList)
            {
                lRoisDto.Titles = lTitleDAO.SelectAllForRois(lRoisDto);
            }
        }
        
        /// <summary>
        /// Splits a title's movie Y values into sets of NumberOfDataItemsInSet points, one set per
        /// time step, over evenly spaced X positions.
        /// </summary>
        public List<ObservableCollection<XYDto>> GetMovieDataForTitle(MovieTitlesDTO lDto)
        {
        	List<ObservableCollection<XYDto>> lOC = new List<ObservableCollection<XYDto>>();
        	        	
        	int numInSet = lDto.MovieRois.XData[0].NumberOfDataItemsInSet;
        	double pipeLength = lDto.MovieRois.XData[0].PipeLength;
        	List<double> xData = new List<double>();
        	// A pipe length of 100 with 5 items gives a step of 25 and X values of 0, 25, 50, 75
        	// and 100.
        	double xStep = pipeLength / (numInSet-1);
        	xData.Add(0);
        	for (int index=1;index<numInSet;index++)
        	{
        		xData.Add(xData[index-1]+xStep);
        	}
        	
        	StreamManger sm;
            using (sm = new StreamManger(mFilePath))
            {
                MovieDAO lMovieDAO = new MovieDAO(sm);
                List<String> lSL = lMovieDAO.SelectYDataForMovie(lDto);
                StringBuilder lLine = new StringBuilder();
                // The first two strings are skipped; the rest are joined with spaces so the
                // numbers can be matched as one text.
                for (int index=2; index<lSL.Count; index++) {
                	lLine.Append(lSL[index]);
                	lLine.Append(" ");
                }
                // Matches an optional sign followed by digits with an optional decimal fraction.
                MatchCollection lMc = Regex.Matches(lLine.ToString(), @"[-+]?([0-9]*\.[0-9]+|[0-9]+)");
                int lArrayIndex = 0;
                ObservableCollection<XYDto> lOCXY = new ObservableCollection<XYDto>();
                	// Each number becomes the Y value at the current X position. A set is closed
                	// once numInSet points are collected, so 10 numbers with numInSet 4 give two
                	// sets, and the last 2 are never added.
                	foreach (Match m in lMc) {
                		XYDto lXYDTO = new XYDto();
                		
                		lXYDTO.Y= Double.Parse(m.Value, System.Globalization.CultureInfo.InvariantCulture);
                		lXYDTO.X = xData[lArrayIndex];
                		
                		lOCXY.Add(lXYDTO);
                		
                		lArrayIndex++;
                		
                		if (lArrayIndex==numInSet) {
                			lOC.Add(lOCXY);
                			lArrayIndex=0;
                			lOCXY = new ObservableCollection<XYDto>();
                		}
                	}
            }
			return lOC;
        }
        
        /// <summary>
        /// Reads the envelope's X axis and Y values, setting default X limits first if none exist
        /// yet.
        /// </summary>
        public TitlesDTO GetPointsForEnvelopeTitle(TitlesDTO aDto)
        {
            using (StreamManger sm = new StreamManger(mFilePath))
            {
                XDataDAO lDAO = new XDataDAO(sm);
                AxisDTO lXAxis = lDAO.SelectXForEnvelope(aDto);
                
                // The defaults come from the XYData already on the DTO. With no points the range
                // is 0 to 1 with step 1. One point at X=3 gives 3 to 4. Five points from X=0 to 10
                // give a step of 10/5 = 2.
                if (!(aDto.XGraphLimits.AreLimitsInitialised)) {
	                double lStart=0;
	                double lEnd=1;
	                double lInt=1;
	                int lcount = aDto.XYData.Count();
	                if (lcount==1)
	                {
	                	lStart = aDto.XYData.First().X;
	                	lEnd = lStart+1;
	                } else if (lcount>1) {
	                	lStart = aDto.XYData.First().X;
	                	lEnd = aDto.XYData.Last().X;
	                	lInt = (lEnd-lStart)/lcount;
	                }
	                aDto.XGraphLimits.setGraphLimits(lStart, lEnd, lInt);
                }
                // The axis is assigned after the limits, so the limits above depend only on
                // XYData, not on this axis.
                aDto.XData = lXAxis;
                
                YDataDAO lYDataDAO = new YDataDAO(sm);
                
                aDto.YData = lYDataDAO.GetYForEnvelope(aDto);
            }
            return aDto;
        }
    }
}
