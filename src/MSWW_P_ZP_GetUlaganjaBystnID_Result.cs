/*
 * Partial data class of auto-properties with no behavior; priDobID and stnID always hold a value,
 * while vreme and the four min and max status fields are Nullable and may be empty, and three byte
 * arrays sit side by side.
 */
using System;
using System.Data.Entity;
namespace SolviTec
{
    public partial class MSWW_P_ZP_GetUlaganjaBystnID_Result
    {
        public int priDobID { get; set; }
        public string brojIsporukeDob { get; set; }
        public short stnID { get; set; }
        public Nullable<byte> minzstID { get; set; }
        public Nullable<byte> maxzstID { get; set; }
        public Nullable<byte> minstID { get; set; }
        public Nullable<byte> maxstID { get; set; }
        public Nullable<System.DateTime> vreme { get; set; }
        public byte[] Hversion { get; set; }
        public byte[] Pversion { get; set; }
        public byte[] PSTversion { get; set; }
    }
}
