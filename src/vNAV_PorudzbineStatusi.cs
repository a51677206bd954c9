/*
 * Holds one row of vNAV_PorudzbineStatusi. It repeats every property of vNAV_PorudzbineHederi and
 * adds start and completion times, a byte Status_ID and its text.
 */
namespace SolviTec
{
    using System;
    
    public partial class vNAV_PorudzbineStatusi
    {
        public int pID { get; set; }
        public string No_ { get; set; }
        public string Sell_to_Name { get; set; }
        public string Sell_to_Customer_No_ { get; set; }
        public string Ship_to_Name { get; set; }
        public string Ship_to_Address { get; set; }
        public string Ship_to_Name_2 { get; set; }
        public string Ship_to_Address_2 { get; set; }
        public string Ship_to_City { get; set; }
        public string Ship_to_Post_Code { get; set; }
        public Nullable<System.DateTime> Posting_Date { get; set; }
        public string Customer_Posting_Group { get; set; }
        public Nullable<System.DateTime> T_Delivery_Period { get; set; }
        /// <summary>
        /// Time_Started is not nullable, while Time_Complete is null until a completion time is
        /// present. Status_ID is a byte that can be cast to the status enums.
        /// </summary>
        public System.DateTime Time_Started { get; set; }
        public Nullable<System.DateTime> Time_Complete { get; set; }
        public byte Status_ID { get; set; }
        public string status { get; set; }
    }
}
