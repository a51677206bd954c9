/*
 * Keeps a list of worker entries for computer-type stations in step with the database, and rereads
 * only the parts whose row versions have moved. LoadData builds or refreshes _listaRadnika from a
 * station summary query. For each entry, it copies the station, user and module parts separately
 * and then calls processDokChanges to reload that entry's open documents. processRadnikListChanges
 * compares the list count and three maximum row versions with the values cached in this class's
 * fields, and runs LoadData in refresh mode on any difference. processLineChanges(model) then
 * picks the entries whose document lines have a newer version and recomputes their progress
 * percentages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data.Entity.Core.Objects;

namespace SolviTec.LogStateReports
{
    /// <summary>
    /// Overrides the loading and change-detection steps of RadniciStanjeManager; _listaRadnika and
    /// loadAllLineStates are inherited from it.
    /// </summary>
    public class CekerStanjeManager : RadniciStanjeManager
    {
        #region FIELDS
        /// <summary>
        /// List count stored by the last check that triggered a refresh; being null at first, the
        /// first check that gets a version row always refreshes.
        /// </summary>
        private Int32? countp = null;

        /// <summary>
        /// Maximum station, user and module row versions cached from the previous check;
        /// processRadnikListChanges compares the fresh values against these three fields.
        /// </summary>
        private SQLRowVersion dasVp = null;

        private SQLRowVersion dpsVp = null;

        private SQLRowVersion dpmVp = null;
        #endregion

        #region P_CLASS
        #endregion

        #region CONSTRUCTORS 

        public CekerStanjeManager()
        {
        }
        #endregion

        #region OVERRIDE METHODS
        /// <summary>
        /// A full load clears the list, rebuilds it and reads all line states. A refresh matches
        /// rows to existing entries by stnID and appends entries for new stations. No code here
        /// removes an entry whose station has left the query.
        /// </summary>
        public override void LoadData(SELVAROEntities model, bool refreshOnly)
        {
            if (!refreshOnly)
            {
                _listaRadnika.Clear();
            }

            try
            {
                // The results are buffered with ToList so the reader is finished before the loop
                // issues more queries through processDokChanges.
                var podaci = model.SELVARO_REP_StaniceStanjeSummary((short)StaniceData.TIPOVISTANICA.RACUNAR, (short)1).ToList();

                foreach (var podatak in podaci)
                {
                    RadnikData radnik = null;

                    // ako je refresh pretrazuje samo one koji su izabrani
                    if (refreshOnly)
                    {
                        // Only a refresh looks up an existing entry; in a full load the list was
                        // just cleared, so every row gets a new entry.
                        radnik = _listaRadnika.Where(i => i.stnID == podatak.stnID).FirstOrDefault();
                    }
                    // A station not yet in the list, or any row during a full load, gets a new
                    // entry that is added before its fields are filled.
                    if (radnik == null) {
                        radnik = new RadnikData();
                        _listaRadnika.Add(radnik);
                    }

                    // stanica
                    if (radnik.DasV != podatak.das_version)
                    {
                        // Station fields are rewritten only when the stored das version differs,
                        // so an unchanged station keeps its values.
                        radnik.NazivStanice = podatak.nazivStanice;
                        radnik.stnID = podatak.stnID;
                        radnik.stnACTlogID = podatak.stnACTlogID;
                        radnik.DasV = podatak.das_version;
                    }

                    // korisnik na stanici
                    if (podatak.stkLogID != null && radnik.DpsV != podatak.dps_version)
                    {
                        // The user part is copied only when a user log row exists and its version
                        // differs from the one stored.
                        radnik.stkLogID = podatak.stkLogID;
                        radnik.Korisnik = podatak.uName;
                        radnik.UID = podatak.uID;
                        radnik.DpsV = podatak.dps_version;
                    }
                    else if (podatak.dps_version == null)
                    {
                        // A null dps version clears the user part. A row with a dps version but no
                        // stkLogID leaves the old user values as they were.
                        radnik.stkLogID = null;
                        radnik.Korisnik = null;
                        radnik.UID = null;
                        radnik.DpsV = null;
                    }

                    // modul
                    if (podatak.stmodLogID != null && radnik.DpmV != podatak.dpm_version)
                    {
                        // The module part follows the same rule as the user part, keyed on
                        // stmodLogID and the dpm version.
                        radnik.stmodLogID = podatak.stmodLogID;
                        radnik.logApModID = podatak.logApModID;
                        radnik.NazivModula = podatak.nazivModula;
                        radnik.DpmV = podatak.dpm_version;
                    }
                    else if (podatak.stmodLogID == null)
                    {
                        // Here the clearing is triggered by a null stmodLogID, not by a null
                        // version.
                        radnik.stmodLogID = null;
                        radnik.logApModID = null;
                        radnik.NazivModula = null;
                        radnik.DpmV = null;
                    }

                    // dok
                    processDokChanges(radnik, model, refreshOnly);
                }

                // Line states for every entry are read only on a full load; refreshes leave that
                // to processLineChanges.
                if (!refreshOnly) loadAllLineStates(model);
                
            } catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// On a full load, documents are always reloaded. On a refresh, the highest document
        /// version in the database for the entry's module is compared with the highest DpdV among
        /// its current documents. For example, stored versions v1 and v3 against a database maximum
        /// of v3 mean the reload is skipped. Which documents are read, and how the title is built,
        /// depends on the module kind.
        /// </summary>
        protected override void processDokChanges(RadnikData pd, SELVAROEntities model, bool refreshOnly) {
            // ako je samo osvezavanje, proverava promenu dokumenata u svim izabranim
            bool DokChanged = true;
            if (refreshOnly) {
                byte[] queryResult = model.SELVARO_REP_DPD_version_by_stmodlogID(pd.stmodLogID).FirstOrDefault();
                // Only an 8-byte result, the size of a SQL Server rowversion, is taken as a
                // version; anything else counts as null.
                SQLRowVersion DosStanjeMaxVersion_model = (queryResult != null && queryResult.Length == 8) ? (SQLRowVersion)queryResult : null;
                // Entries with no documents give null here, so a null database version on such an
                // entry counts as unchanged.
                SQLRowVersion DosStanjeMaxVersion = (pd.Dokumenti != null) ? pd.Dokumenti.Where(i => i.DpdV != null).Max(i => i.DpdV) : null;
                DokChanged = (DosStanjeMaxVersion_model != DosStanjeMaxVersion);
            }
            if (DokChanged) {
                // IZDAVANJE
                if (pd.logApModID == (int)DnevnikTipoviModula.TIPOVIMODULA.IZDAVANJE)
                {
                    // Reads the open documents for an IZDAVANJE module; the title is the
                    // comma-joined document numbers.
                    ObjectResult<SELVARO_REP_DPD_Cekeri_SUM_Izdavanje_Result> queryResult = model.SELVARO_REP_DPD_Cekeri_SUM_Izdavanje((short)DnevnikTipoviAktivnosti.TIPAKTIVNOSTI.OTVOREN, pd.stmodLogID);

                    BindingList < PikerPristupDokumentu > PikerPristupDokumenti = new BindingList<PikerPristupDokumentu>();
                    foreach (var row in queryResult)
                    {
                        PikerPristupDokumentu PikerPrD = new PikerPristupDokumentu() {
                            DokLogID = row.dokLogID,
                            DokID = row.dokID,
                            DpdV = row.version,
                            vreme = row.vreme,
                            stModLogID = row.stmodLogID,
                            parentID = row.parentID,
                            BrojDokumenta = row.brojDokumenta
                        };
                        PikerPristupDokumenti.Add(PikerPrD);
                        // The list and title are reassigned on every row, so after the last row
                        // they hold every document.
                        pd.Dokumenti = PikerPristupDokumenti;
                        pd.DokTitle = String.Join(",", (from PikerPrD2 in pd.Dokumenti select PikerPrD2.BrojDokumenta).ToArray());
                    }
                    // An empty result is stored as null, not an empty list; later checks test
                    // Dokumenti for null to mean "no documents".
                    if (PikerPristupDokumenti.Count == 0) { PikerPristupDokumenti = null; pd.Dokumenti = null; pd.DokTitle = null; }
                }
                // PRIJEM
                else if (pd.logApModID == (int)DnevnikTipoviModula.TIPOVIMODULA.PRIJEM)
                {
                    ObjectResult<SELVARO_REP_DPD_Cekeri_SUM_Prijem_Result> queryResult = model.SELVARO_REP_DPD_Cekeri_SUM_Prijem((short)DnevnikTipoviAktivnosti.TIPAKTIVNOSTI.OTVOREN, pd.stmodLogID);

                    BindingList<PikerPristupDokumentu> PikerPristupDokumenti = new BindingList<PikerPristupDokumentu>();
                    foreach (var row in queryResult)
                    {
                        PikerPristupDokumentu PikerPrD = new PikerPristupDokumentu()
                        {
                            DokLogID = row.dokLogID,
                            DokID = row.dokID,
                            DpdV = row.version,
                            vreme = row.vreme,
                            stModLogID = row.stmodLogID,
                            parentID = row.parentID,
                            BrojDokumenta = row.brojDokumenta,
                            BrojGrupeDokumenata = row.brojGrupeDokumenata,
                            IdGrupeDokumenata = row.priDobID
                        };
                        PikerPristupDokumenti.Add(PikerPrD);
                        pd.Dokumenti = PikerPristupDokumenti;
                        // For PRIJEM, the title joins distinct group numbers, so groups G1, G1 and
                        // G2 give "G1,G2".
                        pd.DokTitle = String.Join(",", (from PikerPrD2 in pd.Dokumenti select PikerPrD2.BrojGrupeDokumenata).Distinct().ToArray());
                    }
                    if (PikerPristupDokumenti.Count == 0) { PikerPristupDokumenti = null; pd.Dokumenti = null; pd.DokTitle = null; }
                }
                else
                {
                    // Any other module kind, or no module at all, leaves the entry without
                    // documents.
                    pd.Dokumenti = null;
                    pd.DokTitle = null;
                }
            }
        }

        /// <summary>
        /// Recomputes one entry's progress from line summaries of its documents and returns true
        /// when the values were set. With no documents, it clears every progress field and also
        /// returns true.
        /// </summary>
        protected override bool processLineChanges(RadnikData pd, SELVAROEntities model)
        {
            // Scales ratios to percentages.
            int wtmax = 100;

            bool changed = false;

            if (pd.Dokumenti != null) {
                var ids = ((from d in pd.Dokumenti where d.DokLogID != null select (int)d.DokLogID).ToArray());
                // Document log ids become a comma list such as "5,9", which the summary procedures
                // take as their argument.
                String CSV = String.Join<int>(",", ids);
                // izdavanje
                if (pd.logApModID == (int)DnevnikTipoviModula.TIPOVIMODULA.IZDAVANJE)
                {
                    ObjectResult<SELVARO_REP_DML_Cekeri_SUM_Izdavanje_Result> queryResult = model.SELVARO_REP_DML_Cekeri_SUM_Izdavanje(CSV);
                    SELVARO_REP_DML_Cekeri_SUM_Izdavanje_Result firstRow = queryResult.FirstOrDefault();
                    // The progress fields are updated only when the summary row has both a
                    // separated quantity and a first-change time. A trazeno of zero gives 0, and a
                    // null value makes Preostalo null.
                    if (firstRow != null && firstRow.odvojeno != null && firstRow.minvr != null)
                    {
                        pd.PoslednjaPromenaLinija = firstRow.maxvr;
                        pd.PrvaPromenaLinija = firstRow.minvr;
                        // Example: an odvojeno of 30 against a trazeno of 120 gives (30 / 120) ×
                        // 100 = 25.
                        pd.Preostalo = firstRow.trazeno != 0 ? ((firstRow.odvojeno / firstRow.trazeno) * wtmax) : 0;
                        pd.LinijeV = firstRow.verzija;
                        pd.LinijeCount = firstRow.broj;
                        changed = true;
                    }
                }

                // prijem
                if (pd.logApModID == (int)DnevnikTipoviModula.TIPOVIMODULA.PRIJEM)
                {
                    // PRIJEM reads two summaries: one limited to this station through stnID, and
                    // one total over the same documents.
                    ObjectResult<SELVARO_REP_DML_Cekeri_SUM_Prijem_Result> queryResult = model.SELVARO_REP_DML_Cekeri_SUM_Prijem(CSV, pd.stnID);
                    SELVARO_REP_DML_Cekeri_SUM_Prijem_Result firstRow = queryResult.FirstOrDefault();
                    ObjectResult<SELVARO_REP_DML_Cekeri_TOTAL_Prijem_Result> queryResult2 = model.SELVARO_REP_DML_Cekeri_TOTAL_Prijem(CSV);
                    if (firstRow != null)
                    {
                        SELVARO_REP_DML_Cekeri_TOTAL_Prijem_Result total = queryResult2.FirstOrDefault();
                        decimal? primljeno = total.primljeno, maxp = total.maxpr, potrebno = total.potrebno;

                        pd.PoslednjaPromenaLinija = firstRow.maxvreme;
                        pd.PrvaPromenaLinija = firstRow.minvreme;
                        // The overall share is received over required. For example, 50 received
                        // against 200 required gives 25. A zero or null on either side gives 0
                        // rather than null.
                        if (primljeno != null && potrebno != null && primljeno > 0 && potrebno > 0) pd.Preostalo = ((primljeno / potrebno) * wtmax); else pd.Preostalo = 0;
                        // The station share divides this station's received amount by the total's
                        // maxpr. For example, 10 against 40 gives 25.
                        if (firstRow.primljeno != null && maxp != null && firstRow.primljeno > 0 && maxp > 0) pd.SubPreostalo = ((firstRow.primljeno / maxp) * wtmax); else pd.SubPreostalo = 0;
                        pd.LinijeV = firstRow.version;
                        changed = true;
                    }
                }
            } else
            {                
                // Clearing the values and reporting a change lets the bound view drop the progress
                // of an entry that no longer has documents.
                pd.PoslednjaPromenaLinija = null;
                pd.PrvaPromenaLinija = null;
                pd.Preostalo = null;
                pd.SubPreostalo = null;
                pd.LinijeV = null;
                pd.LinijeCount = null;
                changed = true;
            }

            return changed;
        }

        /// <summary>
        /// Reads one row of maximum versions and refreshes the list only when the count or any of
        /// the three versions differs from the cached values. It returns false when the query gives
        /// no row.
        /// </summary>
        protected override bool processRadnikListChanges(SELVAROEntities model)
        {
            bool changed = false;

            ObjectResult<SELVARO_REP_PromeneListeStanica_Result> queryResult = model.SELVARO_REP_PromeneListeStanica();
            SELVARO_REP_PromeneListeStanica_Result row0 = queryResult.FirstOrDefault();
            if (row0 != null) {
                SQLRowVersion dasVm = row0.dasV;
                SQLRowVersion dpsVm = row0.dpsV;
                SQLRowVersion dpmVm = row0.dpmV;
                Int32? count_model = _listaRadnika.Count();
                if (!((count_model == countp) &&
                    (dasVm == dasVp) &&
                    (dpsVm == dpsVp) &&
                    (dpmVm == dpmVp)
                    )) {
                // potrebno je osvezavanje
                    LoadData(model, true);
                    changed = true;

                    // The cache is updated only after LoadData returns, so if the refresh throws,
                    // the next call tries again.
                    dasVp = dasVm;
                    dpsVp = dpsVm;
                    dpmVp = dpmVm;
                    countp = count_model;
                }
            }

            return changed;
        }

        /// <summary>
        /// First refreshes each entry's documents. It then marks entries whose newest line version
        /// in the database is above the stored LinijeV, plus entries that still show progress but
        /// have lost their documents. Each marked entry is recomputed once, and the method returns
        /// whether any recompute set values.
        /// </summary>
        protected override bool processLineChanges(SELVAROEntities model)
        {
            bool changed = false;

            // proverava promenu dokumenata u svim izabranim
            List<RadnikData> changed_linije = new List<RadnikData>();
            foreach (RadnikData pd in _listaRadnika)
            {
                processDokChanges(pd, model, true);

                if (pd.Dokumenti != null)
                {
                    int[] dok_ids = ((from d in pd.Dokumenti where d.DokLogID != null select (int)d.DokLogID)).Distinct().ToArray();
                    if (dok_ids != null && dok_ids.Length > 0)
                    {
                        var queryResult = model.SELVARO_REP_DML_MAXv(String.Join<int>(",", dok_ids));
                        var DMMaxV = (SQLRowVersion)queryResult.FirstOrDefault();
                        // An entry is marked only when the database maximum is newer than the
                        // version stored by its last recompute.
                        if (DMMaxV != null && DMMaxV > pd.LinijeV)
                        {
                            changed_linije.Add(pd);
                            if (pd.logApModID != null && pd.logApModID == (int)DnevnikTipoviModula.TIPOVIMODULA.PRIJEM)
                            {
                                // A changed PRIJEM entry marks every PRIJEM entry, including
                                // itself; the duplicates are removed by the grouping on stnID
                                // below.
                                changed_linije.AddRange(_listaRadnika.Where(i => i.logApModID != null && i.logApModID == (int)DnevnikTipoviModula.TIPOVIMODULA.PRIJEM));
                            }
                        }
                    }
                } else
                {
                    // postavljena je vrednost za prethodne promene (PRIJEM sets LinijeV, but no LinijeCount)
                    if ((pd.LinijeCount != null && pd.LinijeCount > 0) || pd.LinijeV != null) {
                        // Recomputing such an entry takes the no-documents branch, which clears
                        // its old progress.
                        changed_linije.Add(pd);
                        if (pd.logApModID != null && pd.logApModID == (int)DnevnikTipoviModula.TIPOVIMODULA.PRIJEM)
                        {
                            changed_linije.AddRange(_listaRadnika.Where(i => i.logApModID != null && i.logApModID == (int)DnevnikTipoviModula.TIPOVIMODULA.PRIJEM));
                        }
                    }
                }
            }

            // izbacuje duple vrednosti ako postoje
            changed_linije = changed_linije.GroupBy(i => i.stnID).Select(i => i.First()).ToList();

            foreach (RadnikData pd in changed_linije)
            {
                // The call comes before ||, so every station is recomputed and any change is
                // reported.
                changed = processLineChanges(pd, model) || changed;
            }
            changed_linije.Clear();
            changed_linije = null;

            return changed;
        }

        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion
    }
}
