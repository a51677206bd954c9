/*
 * Groups the receipt records of one supplier delivery and refuses any member whose header delivery
 * number or supplier receipt ID differs from those given at construction. The status sets and
 * start time are computed from the members on each read, not stored, so they follow the current
 * contents. Statusi keeps a running minimum and maximum of its bytes. The line classes carry
 * per-line placement data, and ulAdresaStatus compares the placed address with the two stored
 * ones.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections;
using System.Linq;

namespace SolviTec.Ulaganje
{
    /// <summary>
    /// Inserts and replacements go through InsertItem or SetItem. They throw ArgumentException
    /// unless item.heder.brojIsporukeDob and item.pridob.priDobID match the constructor's values. A
    /// null item, heder or pridob fails there with NullReferenceException.
    /// </summary>
    public class UlaganjeAgregat : Collection<PrijemAgregat>
    {
        private int?  _priDobID = null;
        public int?  PriDobID { get { return _priDobID; } set { _priDobID = value; } }
        private DateTime? _vremeIspDob = null;
        public DateTime? VremeIspDob {get { return _vremeIspDob; } set { _vremeIspDob = value; } }
        private string _brojIspDob = null;
        /// <summary>
        /// This has no setter, so only a constructor sets the delivery number. PriDobID does have
        /// one, and changing it alters which later items pass the check without rechecking existing
        /// members.
        /// </summary>
        public string brojIsporukeDobavljaca { get { return _brojIspDob; } }
        public int? brojLinija { get; set; }
        
        /// <summary>
        /// Byte collection that tracks its smallest and largest value; both are null while it is
        /// empty, including after Clear.
        /// </summary>
        public class Statusi : Collection<byte> {
            private byte? _minStatus = null;
            private byte? _maxStatus = null;

            public byte? minStatus { get { return _minStatus; } }
            public byte? maxStatus { get { return _maxStatus; } }

            protected override void ClearItems()
            {
                base.ClearItems();
                _minStatus = null;
                _maxStatus = null;
            }

            /// <summary>
            /// Adding can only widen the range, so comparing the new byte alone is enough.
            /// </summary>
            protected override void InsertItem(int index, byte item)
            {
                base.InsertItem(index, item);

                updateMinMax(item);
            }
            /// <summary>
            /// A replaced or removed value may have been the current minimum or maximum, so SetItem
            /// and RemoveItem rebuild the range from all remaining items; e.g. removing 7 from {3,
            /// 7, 5} rescans and gives max 5.
            /// </summary>
            protected override void SetItem(int index, byte item)
            {
                base.SetItem(index, item);

                refreshMinMax();
            }
            protected override void RemoveItem(int index)
            {
                base.RemoveItem(index);

                refreshMinMax();
            }

            void refreshMinMax()
            {
                _minStatus = null;
                _maxStatus = null;
                foreach (byte stat in this)
                {
                    updateMinMax(stat);
                }
            }

            void updateMinMax(byte item)
            {
                if (_minStatus == null || item < _minStatus) _minStatus = item;
                if (_maxStatus == null || item > _maxStatus) _maxStatus = item;
            }

        }
        /// <summary>
        /// Both build a new Statusi on each read, so changing the returned set does not touch the
        /// members. zstID skips members whose prijem.zstID is null, so its min and max stay null
        /// when no member has one.
        /// </summary>
        public Statusi stID { get { return pribavistID(); } }
        public Statusi zstID { get { return pribavizstID(); } }
        public DateTime? tzapoceto
        {
            get { return pribaviTZ(); }
        }

        public BindingList<Popis.StaniceAgregat> stanice { get; set; }
        public BindingList<UlaganjeLinijaAgregat> AgregatiLinija { get; set; }
        public BindingList<UlaganjeLinija> ListaLinija { get; set; }

        public UlaganjeAgregat(int PrijemDobavljacID, string brojIsporukeDobavljaca)
        {
            _priDobID = PrijemDobavljacID;
            _brojIspDob = brojIsporukeDobavljaca;
        }

        /// <summary>
        /// Returns a new list of the members with that prijem.prID, empty when none match.
        /// </summary>
        public List<PrijemAgregat> FindByPrID(int prID)
        {
            return this.Where(i => i.prijem.prID == prID).ToList();
        }
        
        /// <summary>
        /// base(lista) wraps the given list without running InsertItem for its items, so the loop
        /// checks each initial member itself and throws ArgumentException on the first mismatch.
        /// </summary>
        public UlaganjeAgregat(int PrijemDobavljacID, string brojIsporukeDobavljaca, IList<PrijemAgregat> lista)
            : base(lista)
        {
            _priDobID = PrijemDobavljacID;
            _brojIspDob = brojIsporukeDobavljaca;

            if (lista != null)
            {
                foreach (PrijemAgregat pa in lista)
                {
                    if (pa.heder.brojIsporukeDob != _brojIspDob || pa.pridob.priDobID != _priDobID) throw new ArgumentException("Broj isporuke dobavljača mora biti isti za sve članove liste.");
                }
            }
            else
            {
                throw new ArgumentNullException("Dostavljena lista ne postoji ili je prazna.");
            }
        }



        protected override void InsertItem(int index, PrijemAgregat item)
        {
            if (item.heder.brojIsporukeDob != _brojIspDob || item.pridob.priDobID != _priDobID) throw new ArgumentException("Broj isporuke dobavljača mora biti isti za sve članove liste.");
            base.InsertItem(index, item);
        }


        protected override void SetItem(int index, PrijemAgregat item)
        {
            if (item.heder.brojIsporukeDob != _brojIspDob || item.pridob.priDobID != _priDobID) throw new ArgumentException("Broj isporuke dobavljača mora biti isti za sve članove liste.");
            base.SetItem(index, item);
        }


        /// <summary>
        /// Every member adds one value, duplicates included, unlike pribavizstID, which skips
        /// nulls.
        /// </summary>
        private Statusi pribavistID()
        {
            Statusi rezultat = new Statusi();
            foreach (PrijemAgregat pa in this) rezultat.Add(pa.prijem.stID);
            return rezultat;
        }

        private Statusi pribavizstID()
        {
            Statusi output = new Statusi();
            try
            {
                foreach (var pa in this) { if (pa.prijem.zstID != null) output.Add((byte)pa.prijem.zstID); }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return output;
        }


        /// <summary>
        /// Takes the start time of the first member only; with no members it returns a default
        /// DateTime rather than null.
        /// </summary>
        private DateTime? pribaviTZ()
        {
            DateTime? output = new DateTime();
            try
            {
                if (Count > 0) output = this.FirstOrDefault().prijem.tzapoceto;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return output;
        }


    }

    public class PrijemAgregat
    {
        public PrijemiIsporukeDob pridob { get; set; }
        public PrijemiSignalling prijem { get; set; }
        public PrijemiHederi heder { get; set; }
    }

    public class UlaganjeLinija
    {
        public int prID { get; set; }
        public int praID { get; set; }
        public int brReda { get; set; }
        public string brojPrijema { get; set; }

        public int artID { get; set; }
        public int jmID { get; set; }

        public string artikal { get; set; }
        public string artikalno { get; set; }
        public string adrpolice1 { get; set; }
        public string adrpolice2 { get; set; }
        public decimal? faktorp { get; set; }
        public byte[] LVersion { get; set; }

        public int przaID { get; set; }
        public short? stnID { get; set; }
        public string adrpoliceUl { get; set; }
        public decimal? ulozeno { get; set; }
        public DateTime vremeUl { get; set; }
        public string stationName { get; set; }
        public byte[] ZVersion { get; set; }


        /// <summary>
        /// Returns "1" when the placed address equals adrpolice1, "2" when it equals adrpolice2,
        /// "N" for any other, and null when nothing is placed. When both stored addresses are
        /// equal, "1" wins because it is checked first.
        /// </summary>
        public string ulAdresaStatus { get { try { if (adrpoliceUl != null) { if (adrpoliceUl == adrpolice1) return "1"; else if (adrpoliceUl == adrpolice2) return "2"; else return "N"; } else return null; } catch (Exception) { return "N/A"; } } }
    }


    /// <summary>
    /// Adds quantity totals and the placement addresses and stations to the base line fields.
    /// ukupnoAdresaUL and ukupnoStanica are set on their own and are not derived here from adreseUL
    /// or stanice.
    /// </summary>
    public class UlaganjeLinijaAgregat : UlaganjeLinija
    {
        public string sifraJM { get; set; }
        public decimal? primljeno { get; set; }
        public decimal? potrebno { get; set; }
        public decimal? neprimljeno { get; set; }
        public decimal? neulozeno { get; set; }
        public decimal? netoMasa { get; set; }
        public int ukupnoAdresaUL { get; set; }
        public IEnumerable<string> adreseUL { get; set; }
        public int ukupnoStanica { get; set; }
        public IEnumerable<short> stanice { get; set; }

    }

}
