/*
 * Plain partial data class: each property is a public auto-implemented getter and setter with no
 * logic, so an instance only carries one row of values from wherever it is filled.
 */
using System;
using System.Data.Entity;
namespace SolviTec
{
    public partial class MSWW_P_PribaviPorudzbine_Result
    {
        public int pID { get; set; }
        public string brojPorudzbine { get; set; }
        /// <summary>
        /// Unlike tpreuzeto, datumknj and trok, tzapoceto is a non-nullable DateTime, so it can
        /// never be empty; an unfilled instance holds default(DateTime).
        /// </summary>
        public System.DateTime tzapoceto { get; set; }
        public Nullable<System.DateTime> tpreuzeto { get; set; }
        public byte stID { get; set; }
        public byte[] version { get; set; }
        /// <summary>
        /// pID1, pID2, version1 and stID1 are properties separate from pID, version and stID, and
        /// nothing in this class keeps their values in step.
        /// </summary>
        public int pID1 { get; set; }
        public int pID2 { get; set; }
        public string imeKupca { get; set; }
        public string brojKupca { get; set; }
        public string imepr { get; set; }
        public string imepr2 { get; set; }
        public string adresapr { get; set; }
        public string adresapr2 { get; set; }
        public string gradpr { get; set; }
        public string pbrojpr { get; set; }
        public Nullable<System.DateTime> datumknj { get; set; }
        public string grupaknj { get; set; }
        public Nullable<System.DateTime> trok { get; set; }
        public byte[] version1 { get; set; }
        public byte stID1 { get; set; }
        public string status { get; set; }
        public string opisstatusa { get; set; }
    }
}
