/*
 * Holds a Statusi row with a byte key, a name and a description. The constructor starts its three
 * collections empty, so new instances can take items without null checks.
 */
namespace SolviTec
{
    using System.Collections.ObjectModel;
    
    public partial class Statusi
    {
        public Statusi()
        {
            this.Popisi = new ObservableCollection<Popisi>();
            this.PorudzbineSignalling = new ObservableCollection<PorudzbineSignalling>();
            this.PrijemiSignalling = new ObservableCollection<PrijemiSignalling>();
        }
    
        public byte stID { get; set; }
        public string status { get; set; }
        public string opisstatusa { get; set; }
    
        public virtual ObservableCollection<Popisi> Popisi { get; set; }
        public virtual ObservableCollection<PorudzbineSignalling> PorudzbineSignalling { get; set; }
        public virtual ObservableCollection<PrijemiSignalling> PrijemiSignalling { get; set; }
    }
}
