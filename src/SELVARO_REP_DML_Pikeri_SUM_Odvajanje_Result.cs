/*
 * Carries three nullable decimal amounts, a nullable pair of times, a byte array and two nullable
 * int counts as plain settable properties, with no logic of its own.
 */
namespace SolviTec
{
   public class SELVARO_REP_DML_Pikeri_SUM_Odvajanje_Result
   {
      public System.Nullable<decimal> trazeno { get; set; }
      public System.Nullable<decimal> odvojeno { get; set; }
      public System.Nullable<decimal> pikirano { get; set; }
      public System.Nullable<System.DateTime> minvr { get; set; }
      public System.Nullable<System.DateTime> maxvr { get; set; }
      public byte[] verzija { get; set; }
      public System.Nullable<int> broj { get; set; }
      public System.Nullable<int> artikala { get; set; }
   }
}
