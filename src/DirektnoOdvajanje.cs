/*
 * Entity of a direct separation, which ties one customer to one supplier delivery and holds the
 * goods set aside under it. It implements IDirektnoOdvajanjeKey from the receipt namespace.
 */
namespace SolviTec
{
    using System.Collections.ObjectModel;
    using SolviTec.Prijem;

    /// <summary>
    /// Direct separation of a supplier delivery's goods for a customer.
    /// </summary>
    public partial class DirektnoOdvajanje : IDirektnoOdvajanjeKey
    {
        public DirektnoOdvajanje()
        {
            // The goods collection starts empty, never null.
            this.DirektnoOdvojenaRoba = new ObservableCollection<DirektnoOdvojenaRoba>();
        }

        public int doID { get; set; }
        public int kupacID { get; set; }
        public int priDobID { get; set; }
        public byte[] version { get; set; }

        public virtual Kupci Kupci { get; set; }
        public virtual PrijemiIsporukeDob PrijemiIsporukeDob { get; set; }
        public virtual ObservableCollection<DirektnoOdvojenaRoba> DirektnoOdvojenaRoba { get; set; }
    }
}
