/*
 * Four plain data classes, each with an empty constructor and public get/set properties and no
 * logic, so they only carry values that other code fills and reads; vNAV_PrijemHederi,
 * vNAV_PrijemiLinije and vNAV_PrijemiStatusi all carry an int prID.
 */
using System;


namespace SolviTec
    {
    public class vNAV_PrijemHederi
        {
        public vNAV_PrijemHederi()
            {
            }

        public int prID { get; set; }

        public string No_ { get; set; }

        public string Buy_from_Vendor_Name { get; set; }

        public string Buy_from_Vendor_No_ { get; set; }

        public string Vendor_Shipment_No_ { get; set; }

        /// <summary>
        /// Nullable, so a row without a posting date keeps null rather than DateTime.MinValue.
        /// </summary>
        public Nullable<DateTime> Posting_Date { get; set; }

        public string Vendor_Posting_Group { get; set; }
        }
    }

namespace SolviTec
    {
    public class vNAV_PrijemiLinije
        {
        public vNAV_PrijemiLinije()
            {
            }

        public int praID { get; set; }

        public int prID { get; set; }
        
        public string oNo_ { get; set; }

        public int Line_No_ { get; set; }

        public string No_ { get; set; }

        public string sifraJM { get; set; }

        public decimal Qty__to_Receive { get; set; }

        public decimal Received_Qty { get; set; }

        /// <summary>
        /// Not nullable, so an unset value reads as DateTime.MinValue, while Time_Complete below
        /// stays null until assigned.
        /// </summary>
        public DateTime Time_Started { get; set; }

        public DateTime? Time_Complete { get; set; }

        /// <summary>
        /// A byte holds only 0 to 255; the text in status is a separate property that nothing here
        /// keeps in step with this number.
        /// </summary>
        public byte StatusID { get; set; }

        public string status { get; set; }
        }
    }

namespace SolviTec
    {
    public class vNAV_PrijemiStatusi
        {
        public vNAV_PrijemiStatusi()
            {
            }

        public int prID { get; set; }
        public string No_ { get; set; }

        public string Buy_from_Vendor_Name { get; set; }

        public string Buy_from_Vendor_No_ { get; set; }

        public Nullable<DateTime> Posting_Date { get; set; }

        public string Vendor_Posting_Group { get; set; }

        public DateTime Time_Started { get; set; }

        public DateTime? Time_Complete { get; set; }

        public byte Status_ID { get; set; }

        public string status { get; set; }
        }
    }



namespace SolviTec
    {
    public class vNedostajuciArtikli
        {

        public vNedostajuciArtikli()
            { }

        public string art { get; set; }

        public string T { get; set; }

        /// <summary>
        /// Nullable, so null and 0 stay distinct.
        /// </summary>
        public int? cnt { get; set; }
        }
   }
