/*
 * Serves as the base for document trackers. The constructor creates the two BindingLists,
 * subclasses refill them in loadListe and then call OnNoviPodaci to raise noviPodaci. The stnID
 * property is the station a subclass matches rows against to decide what goes into MojiDokumenti.
 */
using SolviTec.DataFactories;
using SolviTec.KorpeTreking;
using System;
using System.ComponentModel;

namespace SolviTec.DokumentTreking
{
    public abstract class DokumentTreking : IDisposable
    {
        protected BindingList<DokumentListData> _mojiDokumenti;
        protected BindingList<DokumentListData> _sviDokumenti;
        /// <summary>
        /// This is the station used to split rows into the "my" list; a subclass reads it on each
        /// load, so a change applies from the next load.
        /// </summary>
        protected short? _stnID;
        public short? stnID
        {
            get { return _stnID; }
            set { _stnID = value; }
        }
        public abstract void loadListe();
        public abstract int getMyCount();
        public abstract bool checkLocksChanged();
        public abstract bool checkDocDataChanged();
        public abstract void conditionalDataUpdate();
        public BindingList<DokumentListData> MojiDokumenti { get { return _mojiDokumenti; } }
        public BindingList<DokumentListData> SviDokumenti { get { return _sviDokumenti; } }
        public event EventHandler noviPodaci;

        public DokumentTreking()
            : base()
        {
            _mojiDokumenti = new BindingList<DokumentListData>();
            _sviDokumenti = new BindingList<DokumentListData>();
        }


        protected void OnNoviPodaci()
        {
            EventHandler handler = noviPodaci;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        /// <summary>
        /// This flag makes a second Dispose do nothing. Dispose only empties the lists and never
        /// replaces them, so MojiDokumenti and SviDokumenti stay non-null afterward.
        /// </summary>
        private bool disposing = false;
        public void Dispose()
        {
            if (!disposing)
            {
                disposing = true;
                _mojiDokumenti.Clear();
                _sviDokumenti.Clear();
            }
        }
    }
}
