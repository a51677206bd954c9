/*
 * Holds one document-access record as plain nullable values: log IDs, the document ID, a time, a
 * row version, a parent ID, and the document and group numbers. Every property only reads or
 * writes its backing field, and no setter raises PropertyChanged, so a bound view sees a new value
 * only when it reads the object again.
 */
using System;
using System.ComponentModel;

namespace SolviTec.LogStateReports
{
    public class PikerPristupDokumentu : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The first six fields are protected and so writable by derived types, the last three are
        /// private, and every field starts null until assigned.
        /// </summary>
        protected int? _dokLogID = null;
        protected int? _stModLogID = null;
        protected int? _dokID =null;
        protected DateTime? _vreme = null;
        protected SQLRowVersion _dpdV = null;
        protected int? _parentID = null;
        private string _brojDokumenta = null;
        private int? _idGrupeDokumenata = null;
        private string _brojGrupeDokumenata = null;

        public int? DokLogID
        {
            get => _dokLogID;
            set => _dokLogID = value;
        }

        public int? stModLogID
        {
            get => _stModLogID;
            set => _stModLogID = value;
        }

        public int? DokID
        {
            get => _dokID;
            set => _dokID = value;
        }

        public DateTime? vreme
        {
            get => _vreme;
            set => _vreme = value;
        }

        public SQLRowVersion DpdV
        {
            get => _dpdV;
            set => _dpdV = value;
        }

        public int? parentID
        {
            get => _parentID;
            set => _parentID = value;
        }

        public string BrojDokumenta
        {
            get => _brojDokumenta;
            set => _brojDokumenta = value;
        }

        public int? IdGrupeDokumenata
        {
            get => _idGrupeDokumenata;
            set => _idGrupeDokumenata = value;
        }

        public string BrojGrupeDokumenata
        {
            get => _brojGrupeDokumenata;
            set => _brojGrupeDokumenata = value;
        }

        /// <summary>
        /// The delegate is copied to a local before the null check, so a handler removed on another
        /// thread between the check and the call cannot lead to invoking null.
        /// </summary>
        protected void OnPropertyChanged(string propertyname)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyname));
        }

    }
}
