namespace SolviTec
{
    /// <summary>
    /// Article description in one language.
    /// </summary>
    public partial class ArtikliPrevodi
    {
        public int artprID { get; set; }
        public int artID { get; set; }
        public short kodJID { get; set; }
        public string opis { get; set; }
        public string opis2 { get; set; }
    }
}
