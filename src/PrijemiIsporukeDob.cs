/*
 * Holds a PrijemiIsporukeDob row and three collections of related objects. The constructor creates
 * each collection empty, so a new instance can be added to without null checks.
 * ObservableCollection raises change notifications when items are added or removed.
 */
namespace SolviTec
{
    using System;
    using System.Collections.ObjectModel;
    
    public partial class PrijemiIsporukeDob
    {
        public PrijemiIsporukeDob()
        {
            this.PrijemiHederi = new ObservableCollection<PrijemiHederi>();
            this.Palete = new ObservableCollection<Palete>();
            this.DirektnoOdvajanje = new ObservableCollection<DirektnoOdvajanje>();
        }
    
        public int priDobID { get; set; }
        public string brojIsporukeDob { get; set; }
        public System.DateTime vreme { get; set; }
        public byte[] version { get; set; }
    
        public virtual ObservableCollection<PrijemiHederi> PrijemiHederi { get; set; }
        public virtual ObservableCollection<Palete> Palete { get; set; }
        public virtual ObservableCollection<DirektnoOdvajanje> DirektnoOdvajanje { get; set; }
    }
}
