namespace ExcelResultsReaderStandalone
{
    // The headers of the time and distance results tabs.
    public class TabTitle
    {
        public TabTitle(string timeHeader, string distHeader)
        {
            TimeHeader = timeHeader;
            DistHeader = distHeader;
        }

        public string TimeHeader { get; private set; }

        public string DistHeader { get; private set; }
    }
}
