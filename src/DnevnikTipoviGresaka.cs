namespace SolviTec
{
    /// <summary>
    /// Kind of a logged fault (logFaultID).
    /// </summary>
    public partial class DnevnikTipoviGresaka
    {
        /// <summary>
        /// NEMAGRESKE and bezGreske are no fault; they are logged as a null logFaultID.
        /// </summary>
        public enum TIPGRESKE
        {
            NEMAGRESKE = 0,
            bezGreske = 0,
            PREKORACENJE = 1
        }

        public short logFaultID { get; set; }
    }
}
