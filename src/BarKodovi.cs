/*
 * Entity of a barcode row that ties a code to an article and a unit of measure, with the receipt
 * declarations that refer to it.
 */
namespace SolviTec
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// Barcode of an article in one unit of measure.
    /// </summary>
    public partial class BarKodovi
    {
        /// <summary>
        /// The declarations collection starts empty, never null.
        /// </summary>
        public BarKodovi()
        {
            this.PrijemiDeklaracije = new ObservableCollection<PrijemiDeklaracije>();
        }

        public int barkodID { get; set; }
        public string barkod { get; set; }
        public int artID { get; set; }
        public short jmID { get; set; }
        public byte[] version { get; set; }

        public virtual ObservableCollection<PrijemiDeklaracije> PrijemiDeklaracije { get; set; }
    }
}
