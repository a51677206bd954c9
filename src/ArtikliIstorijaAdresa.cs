namespace SolviTec
{
    /// <summary>
    /// Earlier shelf addresses of an article.
    /// </summary>
    public partial class ArtikliIstorijaAdresa
    {
        public int artiaID { get; set; }
        public int artID { get; set; }
        public string adrpolice { get; set; }
        public string adrpolice2 { get; set; }
    }
}
