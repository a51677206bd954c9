/*
 * Entity of a user row with its session log entries and the order and receipt locks it holds. The
 * example program stores pass as a CryptoUtils.Hash digest.
 */
namespace SolviTec
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// User: login, password digest and name.
    /// </summary>
    public partial class Korisnici
    {
        /// <summary>
        /// The session and lock collections start empty, never null.
        /// </summary>
        public Korisnici()
        {
            this.DnevnikPristupaSistemu = new ObservableCollection<DnevnikPristupaSistemu>();
            this.PorudzbineLocks = new ObservableCollection<PorudzbineLocks>();
            this.PrijemiLocks = new ObservableCollection<PrijemiLocks>();
        }

        /// <summary>
        /// A short id, the same type as uID in KorisniciOvlascenja and DnevnikPristupaSistemu.
        /// </summary>
        public short uID { get; set; }
        public string login { get; set; }
        public string pass { get; set; }
        public string ime { get; set; }
        public byte[] version { get; set; }

        public virtual ObservableCollection<DnevnikPristupaSistemu> DnevnikPristupaSistemu { get; set; }
        public virtual ObservableCollection<PorudzbineLocks> PorudzbineLocks { get; set; }
        public virtual ObservableCollection<PrijemiLocks> PrijemiLocks { get; set; }
    }
}
