namespace SolviTec
{
    /// <summary>
    /// ERP item number handed over for master data integration.
    /// </summary>
    public partial class Items_Integration
    {
        public string No_ { get; set; }
    }
}
