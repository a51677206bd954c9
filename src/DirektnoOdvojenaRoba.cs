namespace SolviTec
{
    /// <summary>
    /// Goods set aside in a direct separation.
    /// </summary>
    public partial class DirektnoOdvojenaRoba
    {
        public int dorID { get; set; }
        public int doID { get; set; }
        public byte[] version { get; set; }

        public virtual DirektnoOdvajanje DirektnoOdvajanje { get; set; }
    }
}
