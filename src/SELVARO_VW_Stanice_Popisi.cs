/*
 * Flat row in which every field except stnID is nullable or a reference type, so a row can hold a
 * stnID with everything else null. It carries three separate byte[] fields: Sversion, PSverstion
 * and PZversion.
 */
namespace SolviTec
{
    using System;
    
    public class SELVARO_VW_Stanice_Popisi
    {
        public Nullable<System.Guid> IDSTN { get; set; }
        public string computerName { get; set; }
        public string nazivStanice { get; set; }
        public short stnID { get; set; }
        public Nullable<byte> sttpID { get; set; }
        public byte[] Sversion { get; set; }
        public Nullable<int> popID { get; set; }
        public Nullable<System.DateTime> dodeljen { get; set; }
        public byte[] PSverstion { get; set; }
        public Nullable<int> artID { get; set; }
        public Nullable<byte> zstID { get; set; }
        public byte[] PZversion { get; set; }
        public Nullable<bool> nepAdrese { get; set; }
    }
}
