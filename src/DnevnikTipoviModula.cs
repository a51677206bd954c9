namespace SolviTec
{
    /// <summary>
    /// Application module a session is opened for (logApModID).
    /// </summary>
    public partial class DnevnikTipoviModula
    {
        /// <summary>
        /// The ids of the modules; SVI stands for all of them in filters and is no row.
        /// </summary>
        public enum TIPOVIMODULA
        {
            SVI = 0,
            IZDAVANJE = 1,
            PRIJEM = 2,
            ODVAJANJE = 3,
            ULAGANJE = 4,
            POPIS = 5
        }

        public short logApModID { get; set; }
        public string nazivModula { get; set; }
    }
}
