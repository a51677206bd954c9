/*
 * Keeps a list of mobile-terminal stations in step with the database, each with its user, active
 * module, open documents and progress figures on their lines. LoadData builds or refreshes the
 * list from a summary query, copying each group of fields only when its row version has changed.
 * For each station, processDokChanges reloads the open documents, and
 * processLineChanges(RadnikData, model) computes times, line counts and percentages from them. The
 * two override methods that take only the model are the polling entry points: one re-runs LoadData
 * when the station list's versions change, the other recalculates only the stations whose line
 * versions have moved. Both compare against versions cached in fields or on each RadnikData.
 */
using SolviTec.AAA;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace SolviTec.LogStateReports
{
    public class PikerStanjeManager : RadniciStanjeManager
    {
        /// <summary>
        /// Count and the three row versions seen at the last list refresh; processRadnikListChanges
        /// compares fresh values against them. Because countp starts null, the first comparison
        /// always counts as a change.
        /// </summary>
        int? countp = null;
        SQLRowVersion dasVp = null;
        SQLRowVersion dpsVp = null;
        SQLRowVersion dpmVp = null;
        public PikerStanjeManager() { }

        /// <summary>
        /// A full load (refreshOnly false) clears the list and rebuilds it, then loads all line
        /// states. A refresh matches rows to existing entries by stnID and updates them in place.
        /// </summary>
        public override void LoadData(SELVAROEntities model, bool refreshOnly) {
            if (!refreshOnly)
                _listaRadnika.Clear();
            try {
                // The summary query is limited to the MTERMINAL station type.
                var podaci = model.SELVARO_REP_StaniceStanjeSummary((short)StaniceData.TIPOVISTANICA.MTERMINAL, (short)2).ToList();

                foreach (var podatak in podaci) {
                    RadnikData p = null;
                    // During a refresh, stations missing from the query result stay in the list,
                    // and new stnIDs are appended.
                    if (refreshOnly)
                        p = _listaRadnika.Where(i => i.stnID == podatak.stnID).FirstOrDefault();

                    if (p == null) {
                        p = new RadnikData();
                        _listaRadnika.Add(p);
                    }
                    // Each block of fields carries its own row version, so a block is copied only
                    // when the version on the entry differs from the database row.
                    if (p.DasV != podatak.das_version) {
                        p.NazivStanice = podatak.nazivStanice;
                        p.stnID = podatak.stnID;
                        p.stnACTlogID = podatak.stnACTlogID;
                        p.DasV = podatak.das_version;
                    }
                    // User fields are set only when a stock log exists and its version moved.
                    if (podatak.stkLogID != null && p.DpsV != podatak.dps_version) {
                        p.stkLogID = podatak.stkLogID;
                        p.Korisnik = podatak.uName;
                        p.UID = podatak.uID;
                        p.DpsV = podatak.dps_version;
                    } else if (podatak.dps_version == null) { // remove if not already null
                        p.stkLogID = null;
                        p.Korisnik = null;
                        p.UID = null;
                        p.DpsV = null;
                    }
                    // Module fields follow the same pattern, but clearing is keyed on stmodLogID
                    // rather than on the version.
                    if (podatak.stmodLogID != null && p.DpmV != podatak.dpm_version) {
                        p.stmodLogID = podatak.stmodLogID;
                        p.logApModID = podatak.logApModID;
                        p.NazivModula = podatak.nazivModula;
                        p.DpmV = podatak.dpm_version;
                    } else if (podatak.stmodLogID == null) { // remove if not already null
                        p.stmodLogID = null;
                        p.logApModID = null;
                        p.NazivModula = null;
                        p.DpmV = null;
                    }
                    // Documents are reloaded after the module fields, because the queries use the
                    // freshly set stmodLogID and logApModID.
                    processDokChanges(p, model, refreshOnly);
                }
                // Line states are loaded in bulk only on a full load; refreshes leave line
                // recalculation to the polling methods.
                if (!refreshOnly)
                    loadAllLineStates(model);
            } catch (Exception e) {
                throw e;
            }
        }

        /// <summary>
        /// Loads the open documents for the station's current module and builds DokTitle from them.
        /// On a refresh, the reload is skipped unless the module's newest document version in the
        /// database differs from the newest DpdV held in Dokumenti.
        /// </summary>
        protected override void processDokChanges(RadnikData pd, SELVAROEntities model, bool refreshOnly) {
            bool dokChanged = true;
            if (refreshOnly) {
                var dpdMax = model.SELVARO_REP_DPD_version_by_stmodlogID(pd.stmodLogID).FirstOrDefault();
                var rowMax = (SQLRowVersion)dpdMax;
                // Entries whose DpdV is null are ignored, so a list of only unversioned documents
                // gives a null maximum.
                var maxver = pd.Dokumenti != null ? pd.Dokumenti.Where(i => i.DpdV != null).Max(i => i.DpdV) : null;
                dokChanged = (rowMax != maxver);
            }
            if (dokChanged) {
                // Each module type has its own query, filtered to documents with the OTVOREN
                // activity type for this module log.
                if (pd.logApModID == (int)DnevnikTipoviModula.TIPOVIMODULA.ODVAJANJE) {
                    var dpdRes = model.SELVARO_REP_DPD_Pikeri_SUM_Odvajanje((short)DnevnikTipoviAktivnosti.TIPAKTIVNOSTI.OTVOREN, pd.stmodLogID);
                    var dpdList = new BindingList<PikerPristupDokumentu>();
                    foreach (var d in dpdRes) {
                        // An empty version array is stored as null, so that later comparisons
                        // treat it as having no version.
                        var dpd1 = new PikerPristupDokumentu {
                            DokLogID = d.dokLogID,
                            DokID = d.dokID,
                            DpdV = d.version != null && d.version.Length > 0 ? d.version : null,
                            vreme = d.vreme,
                            stModLogID = d.stmodLogID,
                            parentID = d.parentID,
                            BrojDokumenta = d.brojDokumenta,
                        };
                        dpdList.Add(dpd1);
                        // Dokumenti and DokTitle are reassigned on every row, so after the loop
                        // they reflect the whole list; for example, document numbers A1 and A2
                        // give "A1,A2".
                        pd.Dokumenti = dpdList;
                        pd.DokTitle = string.Join(",", pd.Dokumenti.Select(i => i.BrojDokumenta).ToArray());
                    }
                    // An empty result clears Dokumenti and DokTitle, which tells
                    // processLineChanges to reset the station's line figures.
                    if (dpdList.Count == 0) {
                        dpdList = null;
                        pd.Dokumenti = null;
                        pd.DokTitle = null;
                    }
                } else if (pd.logApModID == (int)DnevnikTipoviModula.TIPOVIMODULA.ULAGANJE) {
                    var dpdRes = model.SELVARO_REP_DPD_Pikeri_SUM_Ulaganje((short)DnevnikTipoviAktivnosti.TIPAKTIVNOSTI.OTVOREN, pd.stmodLogID);
                    var dpdList = new BindingList<PikerPristupDokumentu>();
                    foreach (var d in dpdRes) {
                        PikerPristupDokumentu dpd1 = new PikerPristupDokumentu {
                            DokLogID = d.dokLogID,
                            DokID = d.dokID,
                            DpdV = d.version != null && d.version.Length > 0 ? d.version : null,
                            vreme = d.vreme,
                            stModLogID = d.stmodLogID,
                            parentID = d.parentID,
                            BrojDokumenta = d.brojDokumenta,
                            BrojGrupeDokumenata = d.brojGrupeDokumenata,
                            IdGrupeDokumenata = d.priDobID,
                        };
                        dpdList.Add(dpd1);
                        pd.Dokumenti = dpdList;
                        // For ULAGANJE, the title lists distinct group numbers instead of document
                        // numbers: groups G1, G1, G2 give "G1,G2".
                        pd.DokTitle = string.Join(",", pd.Dokumenti.Select(i => i.BrojGrupeDokumenata).Distinct().ToArray());
                    }
                    if (dpdList.Count == 0) {
                        dpdList = null;
                        pd.Dokumenti = null;
                        pd.DokTitle = null;
                    }
                } else if (pd.logApModID == (int)DnevnikTipoviModula.TIPOVIMODULA.POPIS) {
                    var dpdRes = model.SELVARO_REP_DPD_Pikeri_SUM_Popis((short)DnevnikTipoviAktivnosti.TIPAKTIVNOSTI.OTVOREN, pd.stmodLogID);
                    var dpdList = new BindingList<PikerPristupDokumentu>();
                    foreach (var d in dpdRes) {
                        PikerPristupDokumentu dpd1 = new PikerPristupDokumentu {
                            DokLogID = d.dokLogID,
                            DokID = d.dokID,
                            DpdV = d.version != null && d.version.Length > 0 ? d.version : null,
                            vreme = d.vreme,
                            stModLogID = d.stmodLogID,
                            parentID = d.parentID,
                            BrojDokumenta = d.brojDokumenta,
                        };
                        dpdList.Add(dpd1);
                        pd.Dokumenti = dpdList;
                        pd.DokTitle = string.Join(",", pd.Dokumenti.Select(i => i.BrojDokumenta).ToArray());
                    }
                    if (dpdList.Count == 0) {
                        dpdList = null;
                        pd.Dokumenti = null;
                        pd.DokTitle = null;
                    }
                } else {
                    // For any other module type, or when no module is set, the station shows no
                    // documents.
                    pd.Dokumenti = null;
                    pd.DokTitle = null;
                }
            }
        }

        /// <summary>
        /// Obrada podataka o izabranim radnicima Magacioneru i Odvajanje.
        /// </summary>
        /// <param name="pd">Podaci o radniku</param>
        protected override bool processLineChanges(RadnikData pd, SELVAROEntities model) {
            // Returns true when the station's line fields were set or cleared. It returns false
            // when the summary query gives no row or the module type is not one of the three, and
            // in that case the fields are left unchanged.
            bool retVal = false;
            // Scale for all percentages below, so that a full ratio reads as 100.
            int wtmax = 100;
            if (pd.Dokumenti != null) {

                // The document log IDs are passed to the stored procedures as one comma-separated
                // string.
                var dokLogIDs = pd.Dokumenti.Where(i => i.DokLogID != null).Select(i => i.DokLogID.Value).ToArray();
                string dokLogIDsList = dokLogIDs != null ? string.Join(",", dokLogIDs) : null;
                if (pd.logApModID == (int)DnevnikTipoviModula.TIPOVIMODULA.ODVAJANJE) {
                    var odvRes = model.SELVARO_REP_DML_Pikeri_SUM_Odvajanje(dokLogIDsList);
                    var linRes = odvRes.FirstOrDefault();
                    if (linRes != null) {
                        pd.PoslednjaPromenaLinija = linRes.maxvr;
                        pd.PrvaPromenaLinija = linRes.minvr;
                        // The picked-to-requested ratio is scaled to 100; nothing requested gives 0.
                        pd.Preostalo = linRes.trazeno != 0 ? linRes.pikirano / linRes.trazeno * wtmax : 0;
                        // As with documents, an empty line version is stored as null.
                        pd.LinijeV = linRes.verzija != null && linRes.verzija.Length > 0 ? linRes.verzija : null;
                        pd.LinijeCount = linRes.broj;
                        retVal = true;
                    }
                } else if (pd.logApModID == (int)DnevnikTipoviModula.TIPOVIMODULA.ULAGANJE) {
                    // ULAGANJE combines a per-station sum over these documents with a receipt
                    // total over the same documents.
                    var ulagRes = model.SELVARO_REP_DML_Pikeri_SUM_Ulaganje(dokLogIDsList, pd.stnID);
                    var linRes = ulagRes.FirstOrDefault();
                    var totRes = model.SELVARO_REP_DML_Pikeri_TOTAL_Prijem(dokLogIDsList);
                    if (linRes != null) {
                        decimal? ulozeno = null;
                        decimal? maxul = null;
                        var totLin = totRes.FirstOrDefault();
                        if (totLin != null) {
                            ulozeno = totLin.ulozeno;
                            maxul = totLin.maxul;
                        }

                        pd.PoslednjaPromenaLinija = linRes.maxvreme;
                        pd.PrvaPromenaLinija = linRes.minvreme;

                        // Preostalo is the total stored over this station's stored amount: a total
                        // of 50 against 200 at the station gives 50 / 200 × 100 = 25. Any null or
                        // non-positive input gives 0.
                        if (ulozeno != null && linRes.ulozeno != null && ulozeno > 0 && linRes.ulozeno > 0)
                            pd.Preostalo = ulozeno / linRes.ulozeno * wtmax;
                        else
                            pd.Preostalo = 0;

                        // SubPreostalo compares the station's stored amount with maxul: 200
                        // against 400 gives 50.
                        if (maxul != null && linRes.ulozeno != null && maxul > 0 && linRes.ulozeno > 0)
                            pd.SubPreostalo = linRes.ulozeno / maxul * wtmax;
                        else
                            pd.SubPreostalo = 0;

                        pd.LinijeV = linRes.verzija != null && linRes.verzija.Length > 0 ? linRes.verzija : null;
                        pd.LinijeCount = linRes.broj;
                        retVal = true;
                    }
                } else if (pd.logApModID == (int)DnevnikTipoviModula.TIPOVIMODULA.POPIS) {
                    var popRes = model.SELVARO_REP_DML_Pikeri_SUM_Popis(dokLogIDsList, pd.stnID);
                    var linRes = popRes.FirstOrDefault();
                    var totRes = model.SELVARO_REP_DML_Pikeri_TOTAL_Popis(dokLogIDsList);
                    if (linRes != null) {
                        decimal? maxpopisano = null;
                        decimal? popisano = null;
                        var totLin = totRes.FirstOrDefault();
                        if (totLin != null) {
                            maxpopisano = totLin.maxpopisano;
                            popisano = totLin.popisano;
                            // The line count comes from the station sum, but it is set to 0 when
                            // the totals query returns no row.
                            pd.LinijeCount = linRes.broj;
                        } else {
                            pd.LinijeCount = 0;
                        }
                        pd.PoslednjaPromenaLinija = linRes.maxvreme;
                        pd.PrvaPromenaLinija = linRes.minvreme;

                        // Unlike the other modules, POPIS sets Preostalo to null rather than 0
                        // when the counts are missing or zero.
                        if (maxpopisano != null && maxpopisano > 0 && linRes.popisano != null && linRes.popisano > 0)
                            pd.Preostalo = linRes.popisano / maxpopisano * wtmax;
                        else
                            pd.Preostalo = null;
                        // POPIS has no secondary percentage.
                        pd.SubPreostalo = null;
                        pd.LinijeV = linRes.verzija != null && linRes.verzija.Length > 0 ? linRes.verzija : null;
                        retVal = true;
                    }
                }
            } else {
                // With no documents, every line field is cleared and the call counts as a change.
                pd.PoslednjaPromenaLinija = null;
                pd.PrvaPromenaLinija = null;
                pd.Preostalo = null;
                pd.SubPreostalo = null;
                pd.LinijeV = null;
                pd.LinijeCount = null;
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Polls one row of overall list versions and runs a refresh LoadData when the station
        /// count or any of the three versions differs from the cached values. It returns true only
        /// when that refresh ran.
        /// </summary>
        protected override bool processRadnikListChanges(SELVAROEntities model) {
            bool retVal = false;

            var promeneRes = model.SELVARO_REP_PromeneListeStanica();
            var row = promeneRes.FirstOrDefault();
            if (row != null) {
                SQLRowVersion tempDasV = row.dasV;
                SQLRowVersion tempDpsV = row.dpsV;
                SQLRowVersion tempDpmV = row.dpmV;

                // The count is taken before LoadData, so if the refresh adds stations, the next
                // poll sees a different count and refreshes once more.
                var snum = _listaRadnika.Count();
                if ((snum != countp) || (tempDasV != dasVp) || (tempDpsV != dpsVp) || (tempDpmV != dpmVp)) {
                    LoadData(model, true);
                    retVal = true;
                    // The cache is updated only after a refresh, so a failing LoadData leaves the
                    // old values in place and the change is retried on the next poll.
                    dasVp = tempDasV;
                    dpsVp = tempDpsV;
                    dpmVp = tempDpmV;
                    countp = snum;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Refresh podataka o svim trenutno izabranim magacionerima
        /// </summary>
        /// <returns>Da li je bilo promene podataka</returns>
        protected override bool processLineChanges(SELVAROEntities model) {
            // Decides which stations need their line figures recalculated, removes duplicates, and
            // recalculates each one. Returns true if any recalculation reported a change.
            bool retVal = false;

            List<RadnikData> plista = new List<RadnikData>();

            foreach (var item in _listaRadnika) {
                // Documents are refreshed first, so that the line-version check below uses the
                // station's current document list.
                processDokChanges(item, model, true);
                if (item.Dokumenti != null) {
                    var dokLogIDs = item.Dokumenti.Where(i => i.DokLogID != null).Select(i => i.DokLogID.Value).Distinct().ToArray();
                    if (dokLogIDs != null && dokLogIDs.Length > 0) {
                        string dokLogIDsList = string.Join(",", dokLogIDs);

                        var maxverRes = model.SELVARO_REP_DML_MAXv(dokLogIDsList);
                        var maxver = (SQLRowVersion)maxverRes.FirstOrDefault();
                        // A station is queued only when the newest line version across its
                        // documents is greater than the LinijeV stored at its last calculation.
                        if ( maxver != null  && maxver > item.LinijeV) {
                            plista.Add(item);
                            // For ULAGANJE and POPIS, every station of the same module type is
                            // queued as well, since their percentages are computed against totals
                            // over documents.
                            if (item.logApModID != null && item.logApModID.Value == (int)DnevnikTipoviModula.TIPOVIMODULA.ULAGANJE) {
                                plista.AddRange(_listaRadnika.Where(i => i.logApModID != null && i.logApModID.Value == (int)DnevnikTipoviModula.TIPOVIMODULA.ULAGANJE));
                            } else if (item.logApModID != null && item.logApModID.Value == (int)DnevnikTipoviModula.TIPOVIMODULA.POPIS) {
                                plista.AddRange(_listaRadnika.Where(i => i.logApModID != null && i.logApModID.Value == (int)DnevnikTipoviModula.TIPOVIMODULA.POPIS));
                            }
                        }
                    }
                } else {
                    // A station with no documents but a leftover positive line count is queued, so
                    // processLineChanges can clear its stale line fields.
                    if (item.LinijeCount != null && item.LinijeCount > 0) {
                        plista.Add(item);
                        if (item.logApModID != null && item.logApModID.Value == (int)DnevnikTipoviModula.TIPOVIMODULA.ULAGANJE) {
                            plista.AddRange(_listaRadnika.Where(i => i.logApModID != null && i.logApModID.Value == (int)DnevnikTipoviModula.TIPOVIMODULA.ULAGANJE));
                        } else if (item.logApModID != null && item.logApModID.Value == (int)DnevnikTipoviModula.TIPOVIMODULA.POPIS) {
                            plista.AddRange(_listaRadnika.Where(i => i.logApModID != null && i.logApModID.Value == (int)DnevnikTipoviModula.TIPOVIMODULA.POPIS));
                        }
                    }
                }
            }

            // Module-wide additions can queue a station several times; grouping by stnID keeps the
            // first entry, so each station is calculated once.
            plista = plista.GroupBy(i => i.stnID).Select(i => i.First()).ToList();

            foreach (var item in plista) {
                // The call is placed before retVal so the short-circuiting OR always evaluates it;
                // written the other way, stations after the first change would be skipped.
                retVal = processLineChanges(item, model) || retVal;
            }
            plista.Clear();
            plista = null;
            return retVal;
        }

        /// <summary>
        /// Adds nothing beyond the base disposal.
        /// </summary>
        public override void Dispose() {
            base.Dispose();
        }
    }
}
