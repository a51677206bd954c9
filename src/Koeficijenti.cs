namespace SolviTec
{
    /// <summary>
    /// Performance scoring coefficient Kn (see Performanse.Koeficijent).
    /// </summary>
    public partial class Koeficijenti
    {
        public short index { get; set; }
        public decimal value { get; set; }
    }
}
