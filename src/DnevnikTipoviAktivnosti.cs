namespace SolviTec
{
    /// <summary>
    /// Kind of a logged activity (logActID).
    /// </summary>
    public partial class DnevnikTipoviAktivnosti
    {
        /// <summary>
        /// OTVOREN is the state of an open document; line changes are numbered apart from the
        /// session and document states that share logActID.
        /// </summary>
        public enum TIPAKTIVNOSTI
        {
            OTVOREN = 4,
            PROMENAVREDNOSTI = 10,
            ažuriranjeKoličineLinije = 10,
            ažuriranjeKoli4inePoJedinici = 11
        }

        public short logActID { get; set; }
    }
}
