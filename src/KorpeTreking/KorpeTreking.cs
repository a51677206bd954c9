/*
 * Serves as the base for basket trackers. The constructor creates MojeKorpe, and pIDs names the
 * orders whose baskets a subclass loads. Subclasses refill the list and then call OnNoviPodaci to
 * raise noviPodaci. Dispose empties the list once.
 */
using System;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Reflection.Emit;

namespace SolviTec.KorpeTreking
{
    public abstract class KorpeTreking : IDisposable
    {
        protected BindingList<KorpaListData> _mojeKorpe = null;
        protected int[] _pIDs;

        /// <summary>
        /// The setter only stores the array reference. Nothing reloads here, so new ids take effect
        /// at the next check or load.
        /// </summary>
        public int[] pIDs
        {
            get { return _pIDs; }
            set { _pIDs = value; }
        }
        public abstract void loadListe();
        public abstract int getMyCount();
        public abstract bool checkKorpeChanged();
        public abstract void conditionalDataUpdate();
        public BindingList<KorpaListData> MojeKorpe { get { return _mojeKorpe; } }
        public event EventHandler noviPodaci;

        public KorpeTreking()
            : base()
        {
            _mojeKorpe = new BindingList<KorpaListData>();
        }
        protected void OnNoviPodaci()
        {
            EventHandler handler = noviPodaci;
            if (handler != null)
                handler(this, new EventArgs());
        }

        /// <summary>
        /// This flag makes a second Dispose do nothing; the list is emptied but kept, so MojeKorpe
        /// stays non-null.
        /// </summary>
        private bool disposing = false;
        public void Dispose()
        {
            if (!disposing)
            {
                disposing = true;
                _mojeKorpe.Clear();
            }
        }
    }
}
