/*
 * Flat row built like SELVARO_VW_Stanice_Popisi: every field except stnID is nullable or a
 * reference type, so a row can hold a stnID with the rest null. It carries four byte[] fields,
 * Sversion, PSverstion, PZversion and PHversion, plus prID, przaID, brojIsporukeDob and priDobID.
 */
namespace SolviTec
{
    using System;
    
    public class SELVARO_VW_Stanice_Prijemi
    {
        public Nullable<System.Guid> IDSTN { get; set; }
        public string computerName { get; set; }
        public string nazivStanice { get; set; }
        public short stnID { get; set; }
        public Nullable<byte> sttpID { get; set; }
        public byte[] Sversion { get; set; }
        public Nullable<int> prID { get; set; }
        public Nullable<System.DateTime> vreme { get; set; }
        public byte[] PSverstion { get; set; }
        public Nullable<int> artID { get; set; }
        public Nullable<int> przaID { get; set; }
        public byte[] PZversion { get; set; }
        public string brojIsporukeDob { get; set; }
        public byte[] PHversion { get; set; }
        public Nullable<int> priDobID { get; set; }
    }
}
