namespace SolviTec
{
    /// <summary>
    /// Log of a generated document.
    /// </summary>
    public partial class DnevnikGenerisanihDokumenata
    {
        public int gendokLogID { get; set; }
        public short logGenDokID { get; set; }
        public System.DateTime vreme { get; set; }
        public byte[] version { get; set; }
    }
}
