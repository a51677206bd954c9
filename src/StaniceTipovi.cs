/*
 * Holds a StaniceTipovi row with a byte key and starts its Stanice collection empty.
 */
namespace SolviTec
{
    using System.Collections.ObjectModel;
    
    public partial class StaniceTipovi
    {
        public StaniceTipovi()
        {
            this.Stanice = new ObservableCollection<Stanice>();
        }
    
        public byte sttpID { get; set; }
        public string tipStanice { get; set; }
    
        public virtual ObservableCollection<Stanice> Stanice { get; set; }
    }
}
