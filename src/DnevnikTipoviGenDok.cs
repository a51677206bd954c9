namespace SolviTec
{
    /// <summary>
    /// Type of generated document.
    /// </summary>
    public partial class DnevnikTipoviGenDok
    {
        public short logGenDokID { get; set; }
    }
}
