/*
 * Has the same shape as the Popis result: one nullable decimal, two nullable times, a byte array
 * and a nullable count, with no logic.
 */
namespace SolviTec
{
   public class SELVARO_REP_DML_Pikeri_SUM_Ulaganje_Result
   {
      public System.Nullable<decimal> ulozeno { get; set; }
      public System.Nullable<System.DateTime> minvreme { get; set; }
      public System.Nullable<System.DateTime> maxvreme { get; set; }
      public byte[] verzija { get; set; }
      public System.Nullable<int> broj { get; set; }
   }
}
