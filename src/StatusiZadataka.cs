/*
 * Holds a StatusiZadataka row with a byte key and text fields. It starts its PrijemiSignalling and
 * PopisiLinijeZadaci collections empty.
 */
namespace SolviTec
{
    using System.Collections.ObjectModel;
    
    public partial class StatusiZadataka
    {
        public StatusiZadataka()
        {
            this.PrijemiSignalling = new ObservableCollection<PrijemiSignalling>();
            this.PopisiLinijeZadaci = new ObservableCollection<PopisiLinijeZadaci>();
        }
    
        public byte zstID { get; set; }
        public string statusZadatka { get; set; }
        public string opis { get; set; }
    
        public virtual ObservableCollection<PrijemiSignalling> PrijemiSignalling { get; set; }
        public virtual ObservableCollection<PopisiLinijeZadaci> PopisiLinijeZadaci { get; set; }
    }
}
