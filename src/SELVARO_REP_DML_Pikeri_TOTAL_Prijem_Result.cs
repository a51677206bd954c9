/*
 * Holds four nullable decimal amounts and a nullable int count; each may be null, so callers check
 * them before doing arithmetic.
 */
namespace SolviTec
{
   public class SELVARO_REP_DML_Pikeri_TOTAL_Prijem_Result
   {
      public System.Nullable<decimal> primljeno { get; set; }
      public System.Nullable<decimal> potrebno { get; set; }
      public System.Nullable<decimal> ulozeno { get; set; }
      public System.Nullable<int> brojLinija { get; set; }
      public System.Nullable<decimal> maxul { get; set; }
   }
}
