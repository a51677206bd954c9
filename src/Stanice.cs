/*
 * Partial class whose constructor fills all eight collection navigation properties with empty
 * ObservableCollections, so they can be added to or bound at once, and whose ToString override
 * shows nazivStanice. StaniceTipovi is its only single-valued navigation property and starts null.
 */
using System;
using System.Data.Entity;
using System.Collections.ObjectModel;
namespace SolviTec
{
    public partial class Stanice
    {
        /// <summary>
        /// Returns nazivStanice, or "-" when it is null, so any display that falls back on ToString
        /// shows a name or a dash instead of the type name.
        /// </summary>
        public override string ToString()
        {
            return (this.nazivStanice != null) ? this.nazivStanice : "-";
        }

        /// <summary>
        /// Filling the collections here means a new instance reports Count 0 instead of null; the
        /// public setters still allow any of them to be replaced later.
        /// </summary>
        public Stanice()
        {
            this.DnevnikAktivacijeStanica = new ObservableCollection<DnevnikAktivacijeStanica>();
            this.PorudzbineLocks = new ObservableCollection<PorudzbineLocks>();
            this.PrijemiLocks = new ObservableCollection<PrijemiLocks>();
            this.PrijemiStanice = new ObservableCollection<PrijemiStanice>();
            this.PopisiStanice = new ObservableCollection<PopisiStanice>();
            this.PopisiLinijeZadaci = new ObservableCollection<PopisiLinijeZadaci>();
            this.PorudzbineZadaciLinije = new ObservableCollection<PorudzbineZadaciLinije>();
            this.PrijemiZadaciLinije = new ObservableCollection<PrijemiZadaciLinije>();
        }

        /// <summary>
        /// stnID is a short and aktivna a bool, both non-nullable, while IDSTN and sttpID may be
        /// null.
        /// </summary>
        public short stnID { get; set; }
        public string computerName { get; set; }
        public string nazivStanice { get; set; }
        public Nullable<System.Guid> IDSTN { get; set; }
        public Nullable<byte> sttpID { get; set; }
        public byte[] version { get; set; }
        public bool aktivna { get; set; }

        public virtual ObservableCollection<SolviTec.DnevnikAktivacijeStanica> DnevnikAktivacijeStanica { get; set; }
        public virtual ObservableCollection<SolviTec.PorudzbineLocks> PorudzbineLocks { get; set; }
        public virtual ObservableCollection<SolviTec.PrijemiLocks> PrijemiLocks { get; set; }
        public virtual ObservableCollection<SolviTec.PrijemiStanice> PrijemiStanice { get; set; }
        /// <summary>
        /// StaniceTipovi is the only navigation property the constructor does not set, so it is
        /// null until assigned or loaded.
        /// </summary>
        public virtual SolviTec.StaniceTipovi StaniceTipovi { get; set; }
        public virtual ObservableCollection<SolviTec.PopisiStanice> PopisiStanice { get; set; }
        public virtual ObservableCollection<SolviTec.PopisiLinijeZadaci> PopisiLinijeZadaci { get; set; }
        public virtual ObservableCollection<SolviTec.PorudzbineZadaciLinije> PorudzbineZadaciLinije { get; set; }
        public virtual ObservableCollection<SolviTec.PrijemiZadaciLinije> PrijemiZadaciLinije { get; set; }
    }
}
