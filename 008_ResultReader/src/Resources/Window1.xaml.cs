/*
 * A WPF window loads a .res results file, shows its time and distance results in two tabs, and
 * exports the titles the user has drawn to CSV and matching .xlsx workbooks. Opening a file
 * detects its format, builds the matching reader, and fills two collections with the same loaded
 * results; the time tab uses the ROIs and the distance tab uses the movie ROIs. The export
 * commands later rebuild a reader from the stored file name and type to fetch the point data. All
 * of them end in GenerateCSV, which writes both the CSV and the workbook. The stored file name and
 * the time and distance flags decide which commands are enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using ResultReader.DTO;
using ResultReader.BO;
using OfficeOpenXml;
using ExcelResultsReaderStandalone.Properties;

namespace ExcelResultsReaderStandalone{
    public partial class Window1 {
                #region "Attributes"

        /// <summary>
        /// File formats that GetFileType can recognise; None marks a file matching neither header
        /// pattern.
        /// </summary>
        public enum ResFileType{
            None = 0,
            OldRes = 1,
            SmartXml = 2
        }
        
        
        /// <summary>
        /// Bound to the time tree; it holds at most one loaded result, and CanExecute handlers
        /// treat it as empty when no file is open.
        /// </summary>
        public ObservableCollection<ResultsDTO> resultsCollection = new ObservableCollection<ResultsDTO>();
        /// <summary>
        /// Holds the same ResultsDTO object as resultsCollection; it is bound to the distance tree
        /// and read for movie ROIs.
        /// </summary>
        public ObservableCollection<ResultsDTO> movieResultsCollection = new ObservableCollection<ResultsDTO>();
        /// <summary>
        /// Scratch list that GenerateDistanceCSVs clears and refills for each movie ROI before
        /// writing its CSV.
        /// </summary>
        private ObservableCollection<TitlesDTO> selectedMovieTitles = new ObservableCollection<TitlesDTO>();
        /// <summary>
        /// Unlike the distance list, it persists between time exports and is updated incrementally
        /// from each title's IsDrawn flag.
        /// </summary>
        private ObservableCollection<TitlesDTO> selectedTitles = new ObservableCollection<TitlesDTO>();
 
        /// <summary>
        /// Set by openFile when the result has ROIs (time) or movie ROIs (dist); they enable the
        /// tabs and gate the CSV commands.
        /// </summary>
        bool time;
        bool dist;
        /// <summary>
        /// Kept after opening so the export methods can build the same kind of reader again for the
        /// stored file name.
        /// </summary>
        public ResFileType fileType;
        private System.Windows.Forms.FolderBrowserDialog folderDialog;
        /// <summary>
        /// Remembered output folder for distance CSVs; it is also used as the starting directory of
        /// the time save dialog.
        /// </summary>
        private folder distFolder;
        /// <summary>
        /// Non-null exactly while a file is open; the Open, Close and Browse CanExecute handlers
        /// rely on this.
        /// </summary>
        private string fileName;
        public TabTitle defaultTabTitles = new TabTitle("Time Results", "Distance Results");
        #endregion

        public Window1()
        {
            InitializeComponent();
           
            folderDialog = new System.Windows.Forms.FolderBrowserDialog();
            distFolder = new folder();            
            folderDialog.Description = "Select where to save distance results CSVs";          
           
            // The tab control binds its headers to defaultTabTitles.
            theTab.DataContext = defaultTabTitles;
        }

        #region "File I/O"

        private void Open_Executed(object sender, ExecutedRoutedEventArgs e){
           
            OpenFileDialog fileOpen = new OpenFileDialog();
            fileOpen.DefaultExt = ".res";
            fileOpen.Filter = "Results File (.res)|*.res";
            fileOpen.AddExtension = true;
            fileOpen.Multiselect = false;
           
            // Repeats the dialog until a file with a recognised format is picked; Cancel in any
            // warning box or in the dialog ends without opening.
            do{                
                if (fileOpen.ShowDialog() == false){
                    return;
                }
                if (!CheckExt(fileOpen.FileName, ".res")){
                    MessageBoxResult result = MessageBox.Show("Must be a .res results file", "Cannot open " + fileOpen.FileName, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
                    fileOpen.FileName = "";
                    
                    if (result == MessageBoxResult.Cancel){
                        return;
                    }
                    continue;
                }

                try{                  
                    // GetFileType throws when the file cannot be opened or ends before the
                    // expected header lines, so those cases fall into the catch below.
                    if (GetFileType(fileOpen.FileName) == Window1.ResFileType.None){
                        MessageBoxResult result = MessageBox.Show("This file is not a valid .RES file.", "Cannot open", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
                        fileOpen.FileName = "";
                       
                        if (result == MessageBoxResult.Cancel){
                            return;
                        }
                    }
                    else{
                        break;
                    }
                }
                catch{
                    MessageBoxResult result = MessageBox.Show("File " + fileOpen.FileName + " does not exist or cannot be read.", "Cannot open " + fileOpen.FileName, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
                    fileOpen.FileName = "";
                   
                    if (result == MessageBoxResult.Cancel){
                        return;
                    }
                }
            } while (true);
           
            Mouse.OverrideCursor = Cursors.Wait;
           
            // openFile is only reached with a file whose type is OldRes or SmartXml, so it always
            // gets a reader to load from.
            openFile(fileOpen.FileName);
           
            Mouse.OverrideCursor = null;
            
        }
        //gets the type of file (either smartXML or old VSRES)
        public ResFileType GetFileType(string fileName)
        {
            Window1.ResFileType rft = ResFileType.None;
            string s;
            using (StreamReader f = new StreamReader(fileName)){
                do {
                    // ReadLine returns null at end of file, so Trim throws on a file with no
                    // non-blank line; callers handle that exception.
                    s = f.ReadLine().Trim();
                } while (s == "");
                if (s == "-995"){
                    rft = ResFileType.OldRes;
                }else if (s == "<?xml version=\"1.0\" encoding=\"UTF-8\"?>"){
                    do{
                        s = f.ReadLine().Trim();
                    } while (s == "");
                    
                    if (s == "<XDSET version=\"1.0\">"){
                        do{
                            s = f.ReadLine().Trim();
                        } while (s == "");
                        if (s == "<TABLE name=\"Basic Information\">"){
                            rft = ResFileType.SmartXml;
                        }
                    }
                }
            }
            return rft;
        }


        private void Open_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Opening is allowed only while no file is loaded; Close_Executed clears fileName to
            // allow it again.
            if (fileName == null)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Open results file (either .res or .VSRES)
        /// </summary>
        /// <param name="filename"></param>
        private void openFile(string filename)
        {           
            // The type is detected again here and stored for the later exports.
            fileType = GetFileType(filename);

            resultsCollection.Clear();
            movieResultsCollection.Clear();
            // The trees are unbound first so a result without time or distance data leaves its
            // tree empty.
            theTimeTree.ItemsSource = null;
            theDistanceTree.ItemsSource = null;
           
            ResultReader.BO.ResultReader reader = null;
           
            if (fileType == ResFileType.OldRes){
                reader = new OldResultReader(filename);
            }                
            else if (fileType == ResFileType.SmartXml){
                reader = new SmartResultReader(filename);
            }
           
            fileName = filename;
            // reader stays null for type None, so callers must pass a file already checked by
            // GetFileType.
            ResultsDTO results = reader.LoadResults();          
            resultsCollection.Add(results);
            movieResultsCollection.Add(results);
            // With the single result just added, time reflects whether it has ROIs; if it has
            // none, the distance tab (index 1) is selected instead.
            foreach (ResultsDTO x in resultsCollection){  
                if(x.RoisCollection.Count > 0){                    
                    theTimeTree.ItemsSource = resultsCollection;
                    timeTab.DataContext = x;
                    time = true;
                }else{
                    time = false;
                    theTab.SelectedIndex = 1;
                }
            }

            foreach (ResultsDTO x in movieResultsCollection){
                if (x.MovieRoisCollection.Count > 0){
                    theDistanceTree.ItemsSource = movieResultsCollection;
                    distanceTab.DataContext = x;
                    dist = true;
                }
                else{
                    dist = false; 
                }
            }   

            timeTab.IsEnabled = time;
            distanceTab.IsEnabled = dist;
        }
        #endregion

        private void Close_Executed(object sender, ExecutedRoutedEventArgs e)
        {
           
            // Clearing the bound collections also empties both trees; distFolder is kept, so the
            // next distance export reuses the chosen folder.
            selectedTitles.Clear();
            resultsCollection.Clear();
            selectedMovieTitles.Clear();
            movieResultsCollection.Clear();
            fileName = null;
            dist = false;
            time = false;
        }

        private void Close_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (fileName != null)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void CreateTimeCSV_Execute(object sender, ExecutedRoutedEventArgs e){
            if (time){
                foreach (ResultsDTO results in resultsCollection){
                    // Exports only when the selection state is not false.
                    if (results.AllSelected != false){                        
                        CreateTimeCSV();
                    }
                }
            }
        }

        private void CreateTimeCSV_CanExecute(object sender, CanExecuteRoutedEventArgs e){     
            foreach (ResultsDTO results in resultsCollection){
                // The last result in the collection decides; with an empty collection CanExecute
                // keeps its default false, so the command is disabled when no file is open.
                if (results.AllSelected != false && theTab.SelectedIndex == 0){    
                    e.CanExecute = true;
                }else{
                    e.CanExecute = false;
                }
            }            
        }
        

        private void CreateDistCSV_CanExecute(object sender, CanExecuteRoutedEventArgs e){   
            foreach (ResultsDTO results in movieResultsCollection){               
                // Enabled only on the distance tab (index 1) and when the movie selection is not
                // false.
                if (results.AllMSelected != false && theTab.SelectedIndex == 1){
                    e.CanExecute = true;
                }else{
                    e.CanExecute = false;
                }
            }           
        }


        private void CreateDistCSV_Execute(object sender, ExecutedRoutedEventArgs e){
            if (dist){
                foreach (ResultsDTO results in movieResultsCollection){                     
                    if (results.AllMSelected != false){
                        // Prompts for a folder only when none is remembered; an empty path after
                        // the prompt means the dialog was cancelled, and nothing is written.
                        if (distFolder.Path != ""){
                            GenerateDistanceCSVs();
                        }
                        else{
                            distFolder.Path = SelectFolder();
                            if (distFolder.Path != ""){
                                GenerateDistanceCSVs();
                            }                                
                        }                        
                    }
                }
            }
            
        }
        #region "CSV Creation"

        private void CreateCSV_Execute(object sender, ExecutedRoutedEventArgs e){            
            if (time){
                foreach (ResultsDTO results in resultsCollection){                 
                    if (results.AllSelected != false){
                        CreateTimeCSV();
                    }
                }
            }
            // Combined export: time CSV first through its save dialog, then the distance CSVs into
            // the remembered or newly chosen folder.
            if (dist){
                foreach (ResultsDTO results in movieResultsCollection){
                    if (results.AllMSelected != false){
                        if (distFolder.Path != ""){ 
                            GenerateDistanceCSVs();
                        }else{
                            distFolder.Path = SelectFolder();
                            if (distFolder.Path != ""){ 
                                GenerateDistanceCSVs();
                            }
                        }
                    }
                }
            }             
        }

        private void CreateTimeCSV(){            
            SaveFileDialog saveFile = new SaveFileDialog();
            saveFile.AddExtension = true;
            saveFile.DefaultExt = ".csv";            
            saveFile.Filter = "Comma-separated values file (.csv)|*.csv";
            saveFile.Title = "Time results Save As";
            saveFile.FileName = "";
            // Starts the save dialog in the distance folder when one has been chosen.
            if (distFolder.Path != ""){
                saveFile.InitialDirectory = distFolder.Path;
            }
            bool? result = saveFile.ShowDialog();
            // Re-prompts until the chosen name ends in .csv (any case); Cancel in the warning box
            // abandons the export.
            while (result == true && !CheckExt(saveFile.FileName, ".csv")){
                MessageBoxResult res = MessageBox.Show("Must be a .csv comma-separated values file", "Cannot open " + saveFile.FileName, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
                saveFile.FileName = "";
                if (res == MessageBoxResult.Cancel){
                    result = false;
                    break;
                }else{
                    result = saveFile.ShowDialog();
                }
            }
            if (result == true){
                Mouse.OverrideCursor = Cursors.Wait;
                GenerateTimeCSV(saveFile.FileName);
                Mouse.OverrideCursor = null;
            }
        }


        /// <summary>
        /// Walks every title of every ROI: drawn titles not yet listed are added as the
        /// point-loaded title returned by the reader, and titles no longer drawn are removed. The
        /// list then goes to GenerateCSV, which expects at least one entry.
        /// </summary>
        private void GenerateTimeCSV(string filename){           
            ResultReader.BO.ResultReader reader = null;
            if (fileType == ResFileType.OldRes){
                reader = new OldResultReader(fileName);
            }else if(fileType == ResFileType.SmartXml){
                reader = new SmartResultReader(fileName);
            }
            foreach (ResultsDTO results in resultsCollection){
                foreach (RoisDTO roi in results.RoisCollection){
                    foreach (TitlesDTO title in roi.Titles){
                        if (title.IsDrawn && !selectedTitles.Contains(title)){
                            selectedTitles.Add(reader.GetPointsForTitle(title));
                        }else if (!title.IsDrawn && selectedTitles.Contains(title)){
                            selectedTitles.Remove(title);
                        }
                    }
                }
            }          
            GenerateCSV(filename, selectedTitles);
        }


        /// <summary>
        /// Writes one CSV, plus its .xlsx, per movie ROI whose selection is not false, named after
        /// the ROI title inside distFolder. For example, a ROI titled "Roi1" with folder C:\out
        /// gives C:\out\Roi1.csv. Returns how many files were written.
        /// </summary>
        private int GenerateDistanceCSVs(){            
            ResultReader.BO.ResultReader reader = null;
            if (fileType == Window1.ResFileType.OldRes){
                reader = new OldResultReader(fileName);
            }else if (fileType == Window1.ResFileType.SmartXml){
                reader = new SmartResultReader(fileName);
            }
           
            int filesCreated = 0;            
            foreach (ResultsDTO results in movieResultsCollection){
                foreach (MovieRoisDTO mRoi in results.MovieRoisCollection){
                    if (mRoi.AllSelected != false){
                        selectedMovieTitles.Clear();
                        foreach (MovieTitlesDTO mTitle in mRoi.Titles){
                            foreach (TitlesDTO title in mTitle.DistanceGraphDTOs){
                                if (title.IsDrawn){
                                    selectedMovieTitles.Add(title);
                                }
                            }
                        }
                        // If no title in this ROI is drawn, the list is empty and GenerateCSV
                        // throws when it reads the first title's axis.
                        GenerateCSV(distFolder.Path + "\\" + mRoi.Title + ".csv", selectedMovieTitles);
                        filesCreated++;
                    }
                    
                }               
            }
           
            return filesCreated;
        }

        /// <summary>
        /// The distance results are checked only when the time result's selection is false; any
        /// result whose selection is not false enables the command.
        /// </summary>
        private void CreateCSV_CanExecute(object sender, CanExecuteRoutedEventArgs e){  
            foreach (ResultsDTO results in resultsCollection){
                if (results.AllSelected != false){
                    e.CanExecute = true;
                }else{
                    foreach (ResultsDTO x in movieResultsCollection){
                        if (x.AllMSelected != false){                           
                            e.CanExecute = true;
                        }else{
                            e.CanExecute = false;
                        }
                    }
                }
            }            
        }

        private void Browse_Execute(object sender, ExecutedRoutedEventArgs e){          
            // An empty path from a cancelled dialog resets the remembered folder, so the next
            // distance export prompts again.
            distFolder.Path = SelectFolder();
        }

        private string SelectFolder(){           
           
            
            // Resetting before showing means a cancelled dialog returns an empty string rather
            // than the previous choice.
            folderDialog.SelectedPath = "";
            folderDialog.ShowNewFolderButton = true;                      
            folderDialog.ShowDialog();
           
            
            return folderDialog.SelectedPath;
        }

        private void Browse_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Choosing a folder makes sense only when a file with distance results is open.
            if (dist){
                if (fileName == null){
                    e.CanExecute = false;
                }else{
                    e.CanExecute = true;
                }
            }else{                
                e.CanExecute = false;
            }           
        }
        /// <summary>
        /// Ensures that decimal separator is a period (.) regardless of locale to
        /// ensure excel imports results with appropriate number representation     
        /// </summary>
        /// <param name="inDbl"></param>
        /// <returns></returns>
        private static string getNumberAsXlSafeString(double inDbl)
        {
            // The current culture is cloned because its NumberFormat is read-only; only the
            // decimal separator changes. For example, 1.5 under a comma-decimal culture gives
            // "1.5" instead of "1,5".
            System.Globalization.NumberFormatInfo nfi = ((System.Globalization.CultureInfo)System.Globalization.CultureInfo.CurrentCulture.Clone()).NumberFormat;
            nfi.NumberDecimalSeparator = ".";
            return inDbl.ToString(nfi);
        }
        /// <summary>
        /// Row 1 holds an empty cell and then the series titles. Row 2 holds the first title's X
        /// axis name and then each Y axis name. Each further row holds one distinct X value, in
        /// ascending order, and the Y of every title that has a point there, or a blank. Example: A
        /// has X 0 and 1, B has X 1 and 2, giving rows "0,a0,", "1,a1,b1" and "2,,b2". The same
        /// rows are then written to an .xlsx beside the CSV.
        /// </summary>
        private void GenerateCSV(string filename, ObservableCollection<TitlesDTO> selectedTitles){
            List<string> forExcelList = new List<string>();
            using (StreamWriter f = new StreamWriter(filename)){
            string header = "";
            //Write the results titles to the CSV
            foreach (TitlesDTO title in selectedTitles){
                header += "," + title.Title;
            }
            f.WriteLine(header);
            //Write the axis titles in the second row
            header = selectedTitles[0].XData.AxisTitle;
            foreach (TitlesDTO title in selectedTitles){
                header += "," + title.YData.AxisTitle;
            }
            f.WriteLine(header);
            SortedDictionary<double, double> xValues;
            // The keys are the X values themselves, giving the merged, sorted, de-duplicated X
            // axis of all titles.
            xValues = new SortedDictionary<double, double>();
            foreach (TitlesDTO title in selectedTitles){
                for (int i = 0; i < title.XYData.Count; i++){
                    if (!xValues.ContainsValue(title.XYData[i].X)){
                        xValues.Add(title.XYData[i].X, title.XYData[i].X);
                    }
                }
            }    
            double[] xValueArray = xValues.Values.ToArray();         
            // One search start position per title, so later rows can resume scanning a title's
            // points without starting again from the first.
            int[] index = new int[selectedTitles.Count()];
            for (int i = 0; i < index.Count(); i++){
                index[i] = 0;
            }
            //rows of data
            for (int i = 0; i < xValueArray.Count(); i++){                                
                var csvLine = getNumberAsXlSafeString(xValueArray[i]);
                int titleIndex = 0;
                foreach (TitlesDTO title in selectedTitles){
                    csvLine += ",";                    
                    // A title without a point at this X gets nothing after its comma, leaving an
                    // empty cell.
                    for (int j = index[titleIndex]; j < title.XYData.Count; j++){
                        if (title.XYData[j].X == xValueArray[i]){
                            csvLine += getNumberAsXlSafeString(title.XYData[j].Y);
                            index[titleIndex] = j++;
                            break;
                        }
                    }
                    titleIndex++;
                }
                //Need this for the excel writing part below                
                f.WriteLine(csvLine);              
                // The finished lines are kept so the workbook below can be filled without
                // re-reading the CSV.
                forExcelList.Add(csvLine); 
            }
            f.Close();
            }
            //This message lets user know csv file has been created.
            MessageBox.Show("CSV file generation complete: '" + filename + "'", "CSV file generation complete", MessageBoxButton.OK, MessageBoxImage.Information);

            // The workbook is built from the same headers and lines; its first sheet is named
            // after the CSV file without its extension.
            using (ExcelPackage p = new ExcelPackage()){
                //Set the name of the first worksheet                  
                ExcelWorksheet sheet = p.Workbook.Worksheets.Add(Path.GetFileNameWithoutExtension(filename));
                //Create the headers
                sheet.Cells[1,1].Value = " ";
                // Column 1 holds the X values, so the series columns start at 2.
                int iIndex = 2;
                foreach (TitlesDTO title in selectedTitles){                    
                    sheet.Cells[1,iIndex].Value = title.Title;
                    sheet.Cells[1,iIndex].AutoFitColumns();
                    iIndex++;
                }
                sheet.Cells[2,1].Value = selectedTitles[0].XData.AxisTitle;
                sheet.Cells[2,1].AutoFitColumns();
                iIndex = 2;
                foreach (TitlesDTO title in selectedTitles){
                    sheet.Cells[2,iIndex].Value = title.YData.AxisTitle;
                    iIndex++;
                }
                
                //Populate our data
                for (int i = 0; i < forExcelList.Count; i++) { 
                    // Data starts in row 3, below the two header rows, and split field j goes to
                    // column j+1.
                    int currIndex = i + 3;
                    string[] tempSplit = forExcelList[i].Split(',');
                    for (int j = 0; j < tempSplit.Length; j++) {
                        int currInnerIndex = j + 1;
                        Double newVal = 0;
                        //Try parse - if falls back to string if something wrong
                        if (Double.TryParse(tempSplit[j], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out newVal)) {
                            sheet.Cells[currIndex,currInnerIndex].Value = newVal;
                        } else {
                            sheet.Cells[currIndex, currInnerIndex].Value = tempSplit[j];
                        } 

                    }
                }
               //Save our file 
               FileInfo excelFile = new FileInfo(filename.Replace(".csv", ".xlsx"));                
               // The output path comes from replacing ".csv" with ".xlsx", for example
               // C:\out\Roi1.csv becomes C:\out\Roi1.xlsx, and any existing file there is written
               // over.
               p.SaveAs(excelFile);
            }
        }
        #endregion

        private void Exit(object sender, ExecutedRoutedEventArgs e){           
            Close();
        }

        private bool CheckExt(string filename, string ext){            
            // GetExtension includes the leading dot and the compare ignores case, so "run.RES"
            // matches ".res".
            if (Path.GetExtension(filename).Equals(ext, StringComparison.CurrentCultureIgnoreCase)){               
                return true;
            }
            return false;
        }       
    }
}
