/*
 * Flat row of the dps_ and das_ log groups plus station and user columns, matching the module
 * access row with its dpm_ group left out.
 */
using System;

namespace SolviTec
{
   public class SELVARO_VW_DnevnikPristupaSistemu
   {
      public int dps_stkLogID { get; set; }
      public short dps_uID { get; set; }
      /// <summary>
      /// dps_privID is a nullable byte, so it holds either null or a value from 0 to 255.
      /// </summary>
      public Nullable<byte> dps_privID { get; set; }
      public int dps_stnACTlogID { get; set; }
      public short dps_logActID { get; set; }
      public DateTime dps_vreme { get; set; }
      public byte[] dps_version { get; set; }
      public Nullable<int> dps_parentID { get; set; }
      public int das_stnACTlogID { get; set; }
      public short das_stnID { get; set; }
      public Nullable<byte> das_sttpID { get; set; }
      public short das_logActID { get; set; }
      public DateTime das_vreme { get; set; }
      public byte[] das_version { get; set; }
      public Nullable<int> das_parentID { get; set; }
      public short stnID { get; set; }
      public string computerName { get; set; }
      public string nazivStanice { get; set; }
      public Nullable<System.Guid> IDSTN { get; set; }
      /// <summary>
      /// This sttpID and das_sttpID are both nullable bytes, kept as separate members.
      /// </summary>
      public Nullable<byte> sttpID { get; set; }
      public bool aktivna { get; set; }
      public byte[] version { get; set; }
      /// <summary>
      /// uID and dps_uID are separate shorts, and each one reads as 0 if it is never set.
      /// </summary>
      public short uID { get; set; }
      public string login { get; set; }
      public string pass { get; set; }
      public string ime { get; set; }
      public byte[] kor_version { get; set; }
   }
}
