namespace WpfPLConSep
{
    /// <summary>
    /// One plot type of the config file: its tag id and its default plot values.
    /// </summary>
    public class PWRPlotType
    {
        public string TagId { get; set; }
        public string Title { get; set; }
        public string Units { get; set; }
    }
}
