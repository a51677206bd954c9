/*
 * Holds a ProizvodjackiPodaci row and starts its Artikli collection empty so items can be added at
 * once.
 */
namespace SolviTec
{
    using System.Collections.ObjectModel;
    
    public partial class ProizvodjackiPodaci
    {
        public ProizvodjackiPodaci()
        {
            this.Artikli = new ObservableCollection<Artikli>();
        }
    
        public int ppodID { get; set; }
        public string ProizvKod { get; set; }
        public string ProizvOpis { get; set; }
    
        public virtual ObservableCollection<Artikli> Artikli { get; set; }
    }
}
