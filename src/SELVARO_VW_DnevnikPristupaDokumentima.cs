/*
 * Flat row of four log groups, dpd_, dpm_, dps_ and das_, followed by station columns and user
 * columns; each group carries its own id, action id, time, byte array and nullable parent id.
 */
using System;

namespace SolviTec
{
   public class SELVARO_VW_DnevnikPristupaDokumentima
   {
      public int dpd_dokID { get; set; }
      public int dpd_dokLogID { get; set; }
      public short dpd_logActID { get; set; }
      public Nullable<int> dpd_parentID { get; set; }
      /// <summary>
      /// dpd_stmodLogID and dpm_stmodLogID are separate ints, and nothing here keeps them equal, so
      /// a reader that expects them to match must compare them.
      /// </summary>
      public int dpd_stmodLogID { get; set; }
      public byte[] dpd_version { get; set; }
      public DateTime dpd_vreme { get; set; }
      public int dpm_stmodLogID { get; set; }
      /// <summary>
      /// dpm_stkLogID and dps_stkLogID are likewise separate, as are dps_stnACTlogID and
      /// das_stnACTlogID.
      /// </summary>
      public int dpm_stkLogID { get; set; }
      public short dpm_logApModID { get; set; }
      public Nullable<short> dpm_logActID { get; set; }
      public DateTime dpm_vreme { get; set; }
      public byte[] dpm_version { get; set; }
      public Nullable<int> dpm_parentID { get; set; }
      public int dps_stkLogID { get; set; }
      public short dps_uID { get; set; }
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
      /// <summary>
      /// The station group has its own stnID and sttpID beside das_stnID and das_sttpID, and
      /// aktivna is a plain bool that reads as false when unset.
      /// </summary>
      public short stnID { get; set; }
      public string computerName { get; set; }
      public string nazivStanice { get; set; }
      public Nullable<System.Guid> IDSTN { get; set; }
      public Nullable<byte> sttpID { get; set; }
      public bool aktivna { get; set; }
      public byte[] version { get; set; }
      public short uID { get; set; }
      public string login { get; set; }
      public string pass { get; set; }
      public string ime { get; set; }
      public byte[] kor_version { get; set; }
   }
}
