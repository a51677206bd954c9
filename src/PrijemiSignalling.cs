/*
 * Partial class whose constructor fills its three collection navigation properties with empty
 * ObservableCollections and leaves the four single-valued ones null. It nests the byte-based enum
 * statuses, whose members take their values from StatusiEnum.ESTATPRI. Because both the enum and
 * stID are byte-based, a cast converts between them with no loss.
 */
using System;
using System.Data.Entity;
using System.Collections.ObjectModel;


namespace SolviTec
{
    public partial class PrijemiSignalling
    {
        public int? dokLogID { get; set; }

        /// <summary>
        /// Statuses of a receipt in the Statusi table, as StatusiEnum.ESTATPRI names them.
        /// </summary>
        public enum statuses : byte
        {
            /// <summary>
            /// Each member copies its StatusiEnum.ESTATPRI value, so a change to ESTATPRI changes
            /// these values too.
            /// </summary>
            obrada = StatusiEnum.ESTATPRI.Aktivan,
            ostavljeno = StatusiEnum.ESTATPRI.Suspendovan,
            završeno = StatusiEnum.ESTATPRI.Zatvoren
        }

        /// <summary>
        /// Fill the collections here so a new instance can be added to or bound at once; the
        /// setters stay public, so a collection may still be swapped later.
        /// </summary>
        public PrijemiSignalling()
        {
            this.PrijemiRazmena = new ObservableCollection<PrijemiRazmena>();
            this.PrijemiStanice = new ObservableCollection<PrijemiStanice>();
            this.KorpeArtikli = new ObservableCollection<KorpeArtikli>();
        }

        public int prID { get; set; }
        public string brojPrijema { get; set; }
        public System.DateTime tzapoceto { get; set; }
        public Nullable<System.DateTime> tpreuzeto { get; set; }
        public byte stID { get; set; }
        /// <summary>
        /// zstID is Nullable&lt;byte&gt; while stID is not, so only zstID can be empty.
        /// </summary>
        public Nullable<byte> zstID { get; set; }
        public byte[] version { get; set; }

        /// <summary>
        /// PrijemiHederi, PrijemiLocks, StatusiZadataka and Statusi are not set in the constructor
        /// and stay null until assigned or loaded.
        /// </summary>
        public virtual SolviTec.PrijemiHederi PrijemiHederi { get; set; }
        public virtual SolviTec.PrijemiLocks PrijemiLocks { get; set; }
        public virtual ObservableCollection<SolviTec.PrijemiRazmena> PrijemiRazmena { get; set; }
        public virtual SolviTec.StatusiZadataka StatusiZadataka { get; set; }
        public virtual ObservableCollection<SolviTec.PrijemiStanice> PrijemiStanice { get; set; }
        public virtual SolviTec.Statusi Statusi { get; set; }
        public virtual ObservableCollection<SolviTec.KorpeArtikli> KorpeArtikli { get; set; }
    }
}
