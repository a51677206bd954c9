/*
 * Carries one row of the PrijemHeder_SELECT result as plain settable properties, with a nullable
 * posting date.
 */
namespace SolviTec
{
    using System;
    
    public partial class PrijemHeder_SELECT_Result
    {
        public int prID { get; set; }
        public string No_ { get; set; }
        public string Buy_from_Vendor_Name { get; set; }
        public string Buy_from_Vendor_No_ { get; set; }
        public string Vendor_Shipment_No_ { get; set; }
        public Nullable<System.DateTime> Posting_Date { get; set; }
        public string Vendor_Posting_Group { get; set; }
    }
}
