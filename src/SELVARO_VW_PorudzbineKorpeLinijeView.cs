/*
 * Flat row joining several groups over pID, paID, kpID and station ids, where each group has its
 * own byte array: PSversion, PRversion, PZversion and PKversion.
 */
using System;

namespace SolviTec
{
   public class SELVARO_VW_PorudzbineKorpeLinijeView
   {
      public int pID { get; set; }
      public string brojPorudzbine { get; set; }
      public DateTime tzapoceto { get; set; }
      public Nullable<DateTime> tpreuzeto { get; set; }
      public byte stID { get; set; }
      public byte[] PSversion { get; set; }
      public int paID { get; set; }
      public int brReda { get; set; }
      public short jmID { get; set; }
      public decimal trazeno { get; set; }
      public decimal odvojeno { get; set; }
      public Nullable<DateTime> tlastchange { get; set; }
      public byte[] PRversion { get; set; }
      public int artID { get; set; }
      /// <summary>
      /// stnID and PLstnID are both nullable shorts, kept as separate members.
      /// </summary>
      public Nullable<short> stnID { get; set; }
      public decimal pikirano { get; set; }
      public DateTime tlzapoceta { get; set; }
      public Nullable<DateTime> tlpromenjena { get; set; }
      public byte zstID { get; set; }
      public byte[] PZversion { get; set; }
      public short kpID { get; set; }
      public Nullable<short> PLstnID { get; set; }
      /// <summary>
      /// inkol and outkol are required decimals while uKorpi is nullable, and nothing here computes
      /// uKorpi from the other two.
      /// </summary>
      public decimal inkol { get; set; }
      public decimal outkol { get; set; }
      public Nullable<decimal> uKorpi { get; set; }
      public DateTime vreme { get; set; }
      public byte[] PKversion { get; set; }
   }
}
