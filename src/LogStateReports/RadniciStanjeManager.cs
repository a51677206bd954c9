/*
 * Runs a one-second refresh of a worker collection and leaves the database queries to derived
 * classes through abstract hooks. Timer ticks call refreshData through a ManualResetEvent gate so
 * that refreshes never run side by side, and stopRefresh and Dispose wait on the same gate before
 * tearing down. Each load or refresh opens its own SELVAROEntities model from ModelFactory. A
 * refresh then either raises noviPodaci or has every worker re-announce its elapsed times.
 */
using System;
using System.Timers;
using SolviTec.DataFactories;

namespace SolviTec.LogStateReports
{
    public abstract class RadniciStanjeManager : IDisposable
    {
        public enum MODUS_SUMIRANJA
        {
            undefined = 0,
            komadi = 1,
            masa = 2,
            artikli = 3
        }

        /// <summary>
        /// Only stored here; nothing in this class reads it, and it starts as undefined.
        /// </summary>
        MODUS_SUMIRANJA _metodSumiranja = MODUS_SUMIRANJA.undefined;
        public MODUS_SUMIRANJA MetodSumiranja
        {
            get => _metodSumiranja;
            set => _metodSumiranja = value;
        }

        public AsyncObservableCollection<RadnikData> ListaRadnika
        {
            get => _listaRadnika;
        }

        protected AsyncObservableCollection<RadnikData> _listaRadnika;
        /// <summary>
        /// Created signaled so the first tick can pass, reset while a tick runs and set again when
        /// it ends; the tick handler, stopRefresh and Dispose all use it as their shared gate.
        /// </summary>
        protected System.Threading.ManualResetEvent _tickrun = null;
        protected System.Timers.Timer _tajmer = null;
        public event EventHandler noviPodaci;

        public RadniciStanjeManager()
        {
            _listaRadnika = new AsyncObservableCollection<RadnikData>();
            _tickrun = new System.Threading.ManualResetEvent(true);
        }

        public void startRefresh()
        {
            // A second call while a timer exists does nothing; once stopRefresh has nulled the
            // field, a new timer can be started.
            if (_tajmer == null)
            {
                _tajmer = new System.Timers.Timer();
                _tajmer.Elapsed += _tajmer_Elapsed;
                _tajmer.Interval = 1000;
                _tajmer.Start();
            }

        }
        protected void _tajmer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Elapsed runs on the thread pool and can overlap when a refresh outlasts the
                // one-second interval. If the previous tick has not finished within 10 ms, this
                // tick is skipped; the lock lets only one tick pass the check before the reset.
                bool slobodan;
                lock (_tickrun) { slobodan = _tickrun.WaitOne(10); if (slobodan) _tickrun.Reset(); }
                if (slobodan)
                {
                    try
                    {
                        updateRun();
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                    finally
                    {
                        _tickrun.Set();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        protected void updateRun()
        {
            refreshData();
        }

        public void stopRefresh()
        {
            // Gives a running tick up to 10 seconds to finish; on timeout WaitOne returns false
            // and the timer is stopped anyway.
            _tickrun.WaitOne(10000);

            if (_tajmer != null)
            {
                _tajmer.Stop();
                _tajmer.Elapsed -= _tajmer_Elapsed;
                _tajmer.Dispose();
                _tajmer = null;
            }
        }


        #region Loader
        public virtual void LoadData()
        {
            using (var model = ModelFactory.getSELVAROModel())
            {
                // With change detection, lazy loading and proxies turned off, Entity Framework
                // returns plain entities whose related data is not loaded on access, so the
                // override must load explicitly whatever it reads.
                model.Configuration.AutoDetectChangesEnabled = false;
                model.Configuration.LazyLoadingEnabled = false;
                model.Configuration.ProxyCreationEnabled = false;

                LoadData(model, false);
            }
        }

        public abstract void LoadData(SELVAROEntities model, bool refreshOnly);

        protected void loadAllLineStates(SELVAROEntities model)
        {

            // The boolean each processLineChanges call returns is ignored here, and every worker
            // is visited.
            if (_listaRadnika != null && _listaRadnika.Count > 0)
            {
                foreach (var rad in _listaRadnika)
                {
                    processLineChanges(rad, model);
                }
            }
        }

        protected abstract void processDokChanges(RadnikData pd, SELVAROEntities model, bool refreshOnly);
        protected abstract bool processLineChanges(RadnikData pd, SELVAROEntities model);

        #endregion

        #region Refresher
        public void refreshData()
        {
           

            using (var model = ModelFactory.getSELVAROModel())
            {
                model.Configuration.AutoDetectChangesEnabled = false;
                model.Configuration.LazyLoadingEnabled = false;
                model.Configuration.ProxyCreationEnabled = false;


               bool updated = processRadnikListChanges(model);

                // Line changes are checked only when the worker list itself did not change in this
                // pass.
                if (!updated)
                    updated = processLineChanges(model);

                if (!updated)
                {
                    foreach (var rad in _listaRadnika)
                    {
                        // Nothing changed in the data, but Vreme and Neaktivan are computed from
                        // DateTime.Now, so each worker re-raises them for bound views.
                        rad.ReloadVreme();
                    }
                }
                else
                {
                    OnNoviPodaci();
                }
            
            }
        }
        #endregion

        #region Helper methods
        protected abstract bool processRadnikListChanges(SELVAROEntities model);

        protected abstract bool processLineChanges(SELVAROEntities model);

        #endregion

        protected void OnNoviPodaci()
        {
            EventHandler handler = noviPodaci;
            if (handler != null)
                handler(this, new EventArgs());
        }

        protected bool disposing = false;
        public virtual void Dispose()
        {
            // The flag turns a second Dispose into a no-op; the wait here (up to 5 s) and then the
            // one in stopRefresh (up to 10 s) both happen before the list is cleared and the event
            // is disposed.
            if (!disposing)
            {
                disposing = true;
                _tickrun.WaitOne(5000);
                stopRefresh();
                _listaRadnika.Clear();
                _tickrun.Dispose();
            }
        }
    }

}
