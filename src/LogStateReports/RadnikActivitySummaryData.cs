using System;

namespace SolviTec.LogStateReports
{
    /// <summary>
    /// One row of a worker activity summary: a user's document in a module with its quantity, mass
    /// and first and last change, as SELVARO_REP_SUM_Cekeri / _Pikeri return it.
    /// </summary>
    public class RadnikActivitySummaryData
    {
        public short UID { get; set; }
        public string UName { get; set; }
        public short LogApModID { get; set; }
        public int? DokID { get; set; }
        public string Dokument { get; set; }
        public decimal? Vrednost { get; set; }
        public decimal? UkupnaMasa { get; set; }
        public DateTime? MinVreme { get; set; }
        public DateTime? MaxVreme { get; set; }
        public SQLRowVersion MaxVersion { get; set; }

        /// <summary>
        /// Null when either time is missing.
        /// </summary>
        public TimeSpan? Trajanje { get { return MaxVreme - MinVreme; } }
    }
}
