/*
 * Holds one basket row: the basket id, the summed quantity of its lines, the number of distinct
 * articles with a positive quantity, and the highest line version.
 * PorudzbineKorpeTreking.loadListe builds these by grouping basket lines per kpID. Every setter
 * except PKversion raises PropertyChanged with the property's name.
 */
using System.ComponentModel;
using System.Data.SqlClient;
using SolviTec.DataFactories;
namespace SolviTec.KorpeTreking
{
    public class KorpaListData : INotifyPropertyChanged 
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyname)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyname);
                handler(this, e);
            }
        }

        /// <summary>
        /// The grouping in loadListe never sets this, so loaded rows start as false.
        /// </summary>
        private bool _aktivna = false;
        public bool aktivna
        {
            get { return _aktivna; }
            set
            {
                _aktivna = value;
                OnPropertyChanged("aktivna");
            }
        }

        private int? _kpID;
        public int? kpID
        {
            get { return _kpID; }
            set { _kpID = value; OnPropertyChanged("kpID"); }
        }

        private decimal? _inKol;
        public decimal? inKol
        {
            get { return _inKol; }
            set { _inKol = value; OnPropertyChanged("inKol"); }
        }

        /// <summary>
        /// This holds a count of distinct articles even though its type is decimal.
        /// </summary>
        private decimal? _inArt;
        public decimal? inArt
        {
            get { return _inArt; }
            set { _inArt = value; OnPropertyChanged("inArt"); }
        }

        /// <summary>
        /// PKversion is the maximum PKversion over the basket's lines, and setting it raises no
        /// notification.
        /// </summary>
        public byte[] PKversion { get; set; }
    }
}
