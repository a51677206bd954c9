/*
 * Keeps one entity model and a bindable list of aggregates for the screens that work on them. The
 * caller picks the aggregate to work on through trenutnoUlaganje. The methods then act on its
 * receipt headers: they read views filtered by those header IDs, rebuild its list of terminal
 * stations, link or unlink a station, and close all of its receipts. Every database method does
 * nothing, or returns null, once the model is null after Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SolviTec.DataFactories;
using System.Data.Entity;
using SolviTec.Popis;

namespace SolviTec.Ulaganje
{
    public partial class AktivnaUlaganja : IDisposable, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public System.ComponentModel.BindingList<UlaganjeAgregat> ListaUlaganja { get { return this.listaUlaganja; } }

        /// <summary>
        /// Delegates to pribaviListuUlaganja to refill the list that ListaUlaganja exposes.
        /// </summary>
        public void osveziListuUlaganja()
        {
            pribaviListuUlaganja();
        }

        private SELVAROEntities model = null;
        private System.ComponentModel.BindingList<UlaganjeAgregat> listaUlaganja;
        private UlaganjeAgregat _trenutnoUlaganje = null;
        private bool disposing = false;

        public AktivnaUlaganja()
        {
            this.listaUlaganja = new BindingList<UlaganjeAgregat>();

            model = ModelFactory.getSELVAROModel();
        }

        public UlaganjeAgregat trenutnoUlaganje { get { return this._trenutnoUlaganje; } set { _trenutnoUlaganje = value; } }

        public void zakljuciUlaganje(UlaganjeAgregat selulaganje)
        {
            try
            {
                if (model == null) { return; }
                if (selulaganje == null) { return; }

                try
                {
                    // Each entity is reloaded before its state is set, so the save starts from
                    // current database values and local unsaved edits to these rows are dropped.
                    // All receipts are then marked ZAKLJUCEN and written in one SaveChanges.
                    foreach (PrijemAgregat pr in selulaganje)
                    {
                        model.Entry(pr.pridob).Reload();
                        model.Entry(pr.prijem).Reload();
                        model.Entry(pr.heder).Reload();
                        pr.prijem.zstID = (byte)StanjePrijema.stanjePrijema.ZAKLJUCEN;
                    }
                    model.SaveChanges();
                }
                catch (Exception exup)
                {
                    // The outer message and the inner exception's message are both joined into the
                    // text, so callers that only show Message still see the database cause.
                    throw new Exception("Pojavio se problem prilikom zaključivanja ulaganja." + exup.Message + (exup.InnerException == null ? "" : "\n\r" + exup.InnerException.Message), exup);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public List<SELVARO_VW_Ulaganja_DML> prelgedKompletDML()
        {
            List<SELVARO_VW_Ulaganja_DML> ret = null;
            try
            {
                // Null means no current aggregate, no model, or no matching rows. Callers get null
                // rather than an empty list in all three cases.
                if (_trenutnoUlaganje == null) { return ret; }
                if (model == null) { return ret; }

                // Header IDs are deduplicated before the query. For example, headers with prID 5,
                // 5 and 7 give the filter {5, 7}, which Entity Framework turns into an IN list.
                int[] prIDs = _trenutnoUlaganje.Select(i => i.heder.prID).Distinct().ToArray();

                var qProg = from itm in model.SELVARO_VW_Ulaganja_DML.AsNoTracking()
                            where prIDs.Contains(itm.prID)
                            select itm;

                // Any followed by ToList runs the query twice. The rows are read without tracking,
                // so they do not enter the model's change tracker.
                if (qProg.Any()) ret = qProg.ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ret;
        }

        public List<SELVARO_VW_Ulaganja> prelgedUlaganja()
        {
            List<SELVARO_VW_Ulaganja> ret = null;
            try
            {
                if (_trenutnoUlaganje == null) { return ret; }
                if (model == null) { return ret; }

                // Same filter as prelgedKompletDML, but it is applied to the summary view instead
                // of the DML view.
                int[] prIDs = _trenutnoUlaganje.Select(i => i.heder.prID).Distinct().ToArray();

                var qProg = from itm in model.SELVARO_VW_Ulaganja.AsNoTracking()
                            where prIDs.Contains(itm.prID)
                            select itm;

                if (qProg.Any()) ret = qProg.ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ret;
        }

        public BindingList<UlaganjeLinija> pribaviListuLinijaZaStanice()
        {
            return pribaviListuLinijaZaStanicu(null);
        }

        /// <summary>
        /// The station list is rebuilt first, so callers always get fresh data in the same
        /// BindingList instance that is stored on the aggregate.
        /// </summary>
        public BindingList<StaniceAgregat> pribaviStanice()
        {
            if (this._trenutnoUlaganje != null)
            {
                reloadStanice();
                return this._trenutnoUlaganje.stanice;
            }
            return null;
        }

        public void reloadStanice()
        {
            if (this._trenutnoUlaganje != null)
            {
                if (model == null) return;
                // When the aggregate's state is unset, every receipt is first marked NE_POGODAN
                // and saved, before the station query runs.
                if (_trenutnoUlaganje.zstID == null)
                {
                    foreach (PrijemAgregat pa in _trenutnoUlaganje)
                    {
                        pa.prijem.zstID = (byte)StanjePrijema.stanjePrijema.NE_POGODAN;
                    }
                    model.SaveChanges();
                }

                // View rows of the MTERMINAL station type are grouped per station. A station
                // counts as dodeljena when any row that has a receipt belongs to the current
                // PriDobID. dokumenata counts distinct PriDobIDs among those rows. For example,
                // rows with PriDobID 3, 3 and 8 plus one row without a receipt give 2.
                var q = from stn in model.SELVARO_VW_Stanice_Prijemi.Where(stn => stn.sttpID == (int)StaniceData.TIPOVISTANICA.MTERMINAL)
                        group stn by stn.stnID
                        into grp
                        orderby grp.FirstOrDefault().nazivStanice
                        select new StaniceAgregat { 
                            stnID = grp.FirstOrDefault().stnID, 
                            nazivStanice = grp.FirstOrDefault().nazivStanice,
                            dodeljena = grp.Where(i=>i.prID!=null).Any(i=>i.priDobID == _trenutnoUlaganje.PriDobID),
                            dokumenata = grp.Where(i=>i.prID!=null).Select(i=>i.priDobID).Distinct().Count()
                        };

                if (_trenutnoUlaganje.stanice == null)
                {
                    _trenutnoUlaganje.stanice = new BindingList<StaniceAgregat>();
                }
                else
                {
                    // The existing list is cleared instead of replaced, so controls bound to it
                    // see the refresh.
                    _trenutnoUlaganje.stanice.Clear();
                }

                foreach (var p in q)
                {
                    _trenutnoUlaganje.stanice.Add(p);
                }
            }
        }

        public void actDeactStanicu(bool novoStanje, StaniceAgregat sta)
        {
            if (sta != null && model != null && _trenutnoUlaganje != null)
            {
                try
                {
                    // Entries are reloaded so the change below is based on current database state
                    // rather than stale tracked values.
                    foreach (PrijemAgregat prijem in _trenutnoUlaganje)
                    {
                        if (prijem.pridob != null)              model.Entry(prijem.pridob).Reload();
                        if (prijem.heder != null)               model.Entry(prijem.heder).Reload();
                        if (prijem.prijem != null)              model.Entry(prijem.prijem).Reload();
                    }
                    if (novoStanje == false)
                    {
                        // Deactivation removes every link between this station and any header of
                        // the current PriDobID.
                        var q = from prst in this.model.PrijemiStanice
                                join pr in this.model.PrijemiHederi
                                on prst.prID equals pr.prID
                                where prst.stnID == sta.stnID && pr.priDobID == _trenutnoUlaganje.PriDobID
                                select prst;

                        foreach (var prijem in q)
                        {
                            this.model.PrijemiStanice.Remove(prijem);
                        }
                        this.model.SaveChanges();
                    }
                    else
                    {
                        // ToList loads all header and signalling pairs before the loop adds
                        // entities to the same context.
                        var q = (from pr in this.model.PrijemiHederi
                                join ps in this.model.PrijemiSignalling
                                on pr.prID equals ps.prID
                                where pr.priDobID == _trenutnoUlaganje.PriDobID
                                select new { pr, ps }).Where(pr => pr.pr.priDobID == _trenutnoUlaganje.PriDobID).Select(pr => new { pr.pr, pr.ps }).ToList();

                        foreach (var prijem in q)
                        {
                            // Only an unset or NE_POGODAN signalling state is raised to POGODAN.
                            // Other states are kept, and a station link stamped with local time is
                            // added for each pair.
                            if (prijem.ps.zstID == null || prijem.ps.zstID == (byte)StanjePrijema.stanjePrijema.NE_POGODAN)
                            {
                                prijem.ps.zstID = (byte)StanjePrijema.stanjePrijema.POGODAN;
                            }
                            this.model.PrijemiStanice.Add(new PrijemiStanice() { prID = prijem.ps.prID, stnID = sta.stnID.Value, vreme = DateTime.Now });
                        }
                        this.model.SaveChanges();
                    }
                    // The station list is refreshed so dodeljena and dokumenata reflect the save
                    // just made.
                    reloadStanice();
                }
                catch (Exception exprigrp)
                {
                    throw new Exception("Došlo je do problema prilikom aktivacije/deaktivacije stanice. \n\r" + exprigrp.Message, exprigrp);
                }
            }
        }

        private void cleanupData()
        {
            // Replaces the model with a fresh one, which drops everything the old context tracked.
            if (model != null) { model.Dispose(); model = null; }
            model = ModelFactory.getSELVAROModel();
        }

        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate to a local means the null check and the call use the same
            // handler list.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        public void Dispose()
        {
            // The flag makes a second Dispose a no-op. After the first call, model and the list
            // are null.
            if (disposing == false)
            {
                disposing = true;
                if (listaUlaganja != null) { listaUlaganja.Clear(); listaUlaganja = null; }
                if (model != null) { model.Dispose(); model = null; }
            }
        }
    }
}
