using System.Linq;
using SolviTec.DataFactories;

namespace SolviTec.LogStateReports
{
    /// <summary>
    /// Activity summary of the pickers, from SELVARO_REP_SUM_Pikeri.
    /// </summary>
    public class PikerActivitySummary : RadnikActivitySummary
    {
        #region METHODS
        /// <summary>
        /// Reloads the rows for the current filters (a null filter means all) and the totals.
        /// </summary>
        public override void LoadData()
        {
            using (var model = ModelFactory.getSELVAROModel())
            {
                Napuni(model.SELVARO_REP_SUM_Pikeri(_filter_uID, _filter_startDate, _filter_endDate, _logApModID).Select(r => new RadnikActivitySummaryData
                {
                    UID = r.uID,
                    UName = r.uName,
                    LogApModID = r.logApModID,
                    DokID = r.dokID,
                    Dokument = r.dokument,
                    Vrednost = r.vrednost,
                    UkupnaMasa = r.ukupnaMasa,
                    MinVreme = r.minvreme,
                    MaxVreme = r.maxvreme,
                    MaxVersion = r.maxversion
                }).ToList());
            }
        }
        #endregion
    }
}
