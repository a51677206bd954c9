namespace SolviTec
{
    /// <summary>
    /// Unit of measure code in one language.
    /// </summary>
    public partial class JediniceMerePrevodi
    {
        public int jmprID { get; set; }
        public short jmID { get; set; }
        public short kodJID { get; set; }
        public string sifraJM { get; set; }
    }
}
