/*
 * Partial data class of auto-properties with no behavior; tzavrseno and stnID are Nullable and may
 * be empty, while tzapoceto and stID always hold a value.
 */
using System;
using System.Data.Entity;

namespace SolviTec
{
    public partial class MSWW_P_ZP_GetPopiseBystnID_Result
    {
        public int popID { get; set; }
        public string naziv { get; set; }
        public string lokacija { get; set; }
        public byte stID { get; set; }
        public System.DateTime tzapoceto { get; set; }
        public Nullable<System.DateTime> tzavrseno { get; set; }
        public byte[] version { get; set; }
        public Nullable<short> stnID { get; set; }
    }
}
