/*
 * Carries one flat row in which the das_, dps_ and dpm_ groups each hold an action id, a time, a
 * byte array and a parent id, followed by user, module and station columns. Among the value types
 * only stnACTlogID, das_logActID, das_vreme and stnID are required, and every other value-type
 * member is nullable.
 */
using System;

namespace SolviTec
{
   public class SELVARO_REP_StaniceStanjeSummary_Result
   {
      public int stnACTlogID { get; set; }
      public Nullable<byte> sttpID { get; set; }
      public short das_logActID { get; set; }
      public System.DateTime das_vreme { get; set; }
      public byte[] das_version { get; set; }
      public Nullable<int> das_parentID { get; set; }
      /// <summary>
      /// stkLogID and every dps_ member are nullable, so code that reads this group must allow the
      /// whole group to be missing.
      /// </summary>
      public Nullable<int> stkLogID { get; set; }
      public Nullable<byte> dps_privID { get; set; }
      public Nullable<short> dps_logActID { get; set; }
      public Nullable<System.DateTime> dps_vreme { get; set; }
      public byte[] dps_version { get; set; }
      public Nullable<int> dps_parentID { get; set; }
      /// <summary>
      /// stmodLogID and the dpm_ members are nullable in the same way, and uID and logApModID below
      /// are nullable as well.
      /// </summary>
      public Nullable<int> stmodLogID { get; set; }
      public Nullable<short> dpm_logActID { get; set; }
      public Nullable<System.DateTime> dpm_vreme { get; set; }
      public byte[] dpm_version { get; set; }
      public Nullable<int> dpm_parentID { get; set; }
      public Nullable<short> uID { get; set; }
      public string uName { get; set; }
      public byte[] kor_version { get; set; }
      public Nullable<short> logApModID { get; set; }
      public string nazivModula { get; set; }
      public string aktivnostModula { get; set; }
      public short stnID { get; set; }
      public string nazivStanice { get; set; }
      public byte[] stn_version { get; set; }
   }
}
