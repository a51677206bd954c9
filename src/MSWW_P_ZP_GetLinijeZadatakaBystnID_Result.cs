/*
 * Partial data class of auto-properties with no behavior, carrying one row of numbers and
 * timestamps plus two separate byte arrays, Pversion and Zversion.
 */
using System;
using System.Data.Entity;
namespace SolviTec
{
    public partial class MSWW_P_ZP_GetLinijeZadatakaBystnID_Result
    {
        public int pID { get; set; }
        public int paID { get; set; }
        public int artID { get; set; }
        /// <summary>
        /// The decimal quantities barkodStanje, odstampano, odvojeno, trazeno and pikirano are
        /// non-nullable, so each reads 0 on an unfilled instance.
        /// </summary>
        public decimal barkodStanje { get; set; }
        public int brReda { get; set; }
        public short jmID { get; set; }
        public decimal odstampano { get; set; }
        public decimal odvojeno { get; set; }
        public Nullable<System.DateTime> tlastchange { get; set; }
        public Nullable<System.DateTime> tlastprint { get; set; }
        public decimal trazeno { get; set; }
        public byte[] Pversion { get; set; }
        public decimal pikirano { get; set; }
        public Nullable<short> stnID { get; set; }
        public Nullable<System.DateTime> tlpromenjena { get; set; }
        /// <summary>
        /// tlzapoceta is non-nullable, while tlpromenjena, tlastchange and tlastprint may be null.
        /// </summary>
        public System.DateTime tlzapoceta { get; set; }
        public byte[] Zversion { get; set; }
        public byte zstID { get; set; }
        public string sifraJM { get; set; }
    }
}
