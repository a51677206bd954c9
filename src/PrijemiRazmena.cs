/*
 * Holds a PrijemiRazmena row for one line, with line number, article and unit, three decimal
 * quantities and optional change and print times. The constructor starts both child collections
 * empty. Artikli, JediniceMere and PrijemiSignalling are single related objects, while
 * PrijemiDeklaracije and PrijemiZadaciLinije are collections.
 */
namespace SolviTec
{
    using System;
    using System.Collections.ObjectModel;
    
    public partial class PrijemiRazmena
    {
        public PrijemiRazmena()
        {
            this.PrijemiDeklaracije = new ObservableCollection<PrijemiDeklaracije>();
            this.PrijemiZadaciLinije = new ObservableCollection<PrijemiZadaciLinije>();
        }
    
        public int praID { get; set; }
        public int prID { get; set; }
        public int brReda { get; set; }
        public int artID { get; set; }
        public short jmID { get; set; }
        /// <summary>
        /// The three quantities are decimal, which keeps exact values; none of them is kept in step
        /// with the others by this class.
        /// </summary>
        public decimal potrebno { get; set; }
        public decimal primljeno { get; set; }
        public decimal odstampano { get; set; }
        public Nullable<System.DateTime> tlastchange { get; set; }
        public Nullable<System.DateTime> tlastprint { get; set; }
        public byte[] version { get; set; }
    
        virtual public Artikli Artikli { get; set; }
        virtual public JediniceMere JediniceMere { get; set; }
        virtual public ObservableCollection<PrijemiDeklaracije> PrijemiDeklaracije { get; set; }
        virtual public PrijemiSignalling PrijemiSignalling { get; set; }
        virtual public ObservableCollection<PrijemiZadaciLinije> PrijemiZadaciLinije { get; set; }
    }
}
