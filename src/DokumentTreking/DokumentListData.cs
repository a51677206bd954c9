/*
 * Holds one row of the locked-order lists: an order's id and number, the user and station holding
 * the lock, the status id and its text, and four row-version stamps read from the lock view. Each
 * setter except the stamp setters stores its value and then raises PropertyChanged with the
 * property's name, so bound views refresh per field. PorudzbineDokumentTreking.loadListe creates
 * these rows in its query projection and puts the same instance into both of its lists.
 */
using SolviTec.DataFactories;
using SolviTec.KorpeTreking;
using System.ComponentModel;

namespace SolviTec.DokumentTreking
{
    public class DokumentListData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyname)
        {
            // The handler is copied to a local first, so a subscriber leaving between the null
            // check and the call cannot turn the call into a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyname);
                handler(this, e);
            }
        }

        private int? _IDDokumenta;
        public int? IDDokumenta
        {
            get { return _IDDokumenta; }
            set { _IDDokumenta = value; OnPropertyChanged("IDDokumenta"); }
        }

        private string _brojDokumenta;
        public string brojDokumenta
        {
            get { return _brojDokumenta; }
            set { _brojDokumenta = value; OnPropertyChanged("brojDokumenta"); }
        }

        private int? _uID;
        public int? uID
        {
            get { return _uID; }
            set { _uID = value; OnPropertyChanged("uID"); }
        }

        private string _imeKorisnika;
        public string imeKorisnika
        {
            get { return _imeKorisnika; }
            set { _imeKorisnika = value; OnPropertyChanged("imeKorisnika"); }
        }

        private short? _stnID;
        public short? stnID
        {
            get { return _stnID; }
            set { _stnID = value; OnPropertyChanged("stnID"); }
        }

        private string _imeStanice;
        public string imeStanice
        {
            get { return _imeStanice; }
            set { _imeStanice = value; OnPropertyChanged("imeStanice"); }
        }

        private byte? _stID;
        public byte? stID
        {
            get { return _stID; }
            set { _stID = value; OnPropertyChanged("stID"); }
        }

        private string _status;
        public string status
        {
            get { return _status; }
            set { _status = value; OnPropertyChanged("status"); }
        }

        /// <summary>
        /// The four stamps are auto-properties copied from the view row; setting them raises no
        /// PropertyChanged.
        /// </summary>
        public byte[] PLversion { get; set; }
        public byte[] PSversion { get; set; }
        public byte[] Kversion { get; set; }
        public byte[] Sversion { get; set; }
    }
}
