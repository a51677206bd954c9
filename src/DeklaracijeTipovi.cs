/*
 * Entity of a declaration type holding only its id and the customers that get it; the constructor
 * leaves that collection empty rather than null.
 */
namespace SolviTec
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// Declaration type a customer gets.
    /// </summary>
    public partial class DeklaracijeTipovi
    {
        public DeklaracijeTipovi()
        {
            this.Kupci = new ObservableCollection<Kupci>();
        }

        public short deklTipID { get; set; }

        public virtual ObservableCollection<Kupci> Kupci { get; set; }
    }
}
