/*
 * Holds a PrijemiHederi row. priDobID is nullable, so a header may have no PrijemiIsporukeDob, and
 * virtual navigation properties link both related objects.
 */
namespace SolviTec
{
    using System;
    
    public partial class PrijemiHederi
    {
        public int prID { get; set; }
        public string imeDobavljaca { get; set; }
        public string brojDobavljaca { get; set; }
        public string brojIsporukeDob { get; set; }
        public Nullable<System.DateTime> datumknj { get; set; }
        public string grupaknj { get; set; }
        /// <summary>
        /// Can be wrapped in SQLRowVersion through its implicit conversion.
        /// </summary>
        public byte[] version { get; set; }
        public Nullable<int> priDobID { get; set; }
    
        public virtual PrijemiSignalling PrijemiSignalling { get; set; }
        public virtual PrijemiIsporukeDob PrijemiIsporukeDob { get; set; }
    }
}
