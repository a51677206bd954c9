/*
 * Flat row joining five groups of columns, prefixed dml_, dpd_, dpm_, dps_ and das_, where each
 * group carries an id, an action id, a time, a byte array and, outside dml_, a nullable parent id.
 * das_deltavrednost stands among the dml_ members, beside dml_vrednost, rather than with the other
 * das_ members.
 */
using System;

namespace SolviTec
{
   public class SELVARO_VW_DnevnikModifikacijeLinija
   {
      public int dml_redmodLogID { get; set; }
      public short dml_logActID { get; set; }
      public int dml_redID { get; set; }
      /// <summary>
      /// Both dml_vrednost and das_deltavrednost are nullable decimals, so any sum over them must
      /// skip nulls or give them a default.
      /// </summary>
      public Nullable<decimal> dml_vrednost { get; set; }
      public Nullable<decimal> das_deltavrednost { get; set; }
      public DateTime dml_vreme { get; set; }
      public byte[] dml_version { get; set; }
      public int dpd_dokLogID { get; set; }
      public int dpd_dokID { get; set; }
      public short dpd_logActID { get; set; }
      public DateTime dpd_vreme { get; set; }
      public byte[] dpd_version { get; set; }
      public Nullable<int> dpd_parentID { get; set; }
      public int dpm_stmodLogID { get; set; }
      public short dpm_logApModID { get; set; }
      /// <summary>
      /// dpm_logActID is nullable, while the logActID members of every other group are plain shorts
      /// that read as 0 when unset.
      /// </summary>
      public Nullable<short> dpm_logActID { get; set; }
      public DateTime dpm_vreme { get; set; }
      public byte[] dpm_version { get; set; }
      public Nullable<int> dpm_parentID { get; set; }
      public int dps_stkLogID { get; set; }
      public short dps_uID { get; set; }
      public Nullable<byte> dps_privID { get; set; }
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
   }
}
