/*
 * Holds one row of the PrijemSignal_SELECTbyNo result. Its properties match
 * PrijemSignal_SELECT_Result one for one, but the two types do not convert into each other.
 */
namespace SolviTec
{
    using System;
    
    public partial class PrijemSignal_SELECTbyNo_Result
    {
        public int prID { get; set; }
        public string No_ { get; set; }
        public string Buy_from_Vendor_Name { get; set; }
        public string Buy_from_Vendor_No_ { get; set; }
        public Nullable<System.DateTime> Posting_Date { get; set; }
        public string Vendor_Posting_Group { get; set; }
        public System.DateTime Time_Started { get; set; }
        public Nullable<System.DateTime> Time_Complete { get; set; }
        public byte Status_ID { get; set; }
        public string status { get; set; }
    }
}
