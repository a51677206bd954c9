/*
 * Plain row of an int pID, a byte stID, short uID and stnID, three strings and four byte arrays;
 * none of its value types is nullable.
 */
namespace SolviTec
{
   public class SELVARO_VW_PorudzbineLocks
   {
      public int pID { get; set; }
      public string brojPorudzbine { get; set; }
      public byte stID { get; set; }
      public byte[] PSversion { get; set; }
      public short uID { get; set; }
      public short stnID { get; set; }
      public byte[] PLversion { get; set; }
      public string imeKorisnika { get; set; }
      public string nazivStanice { get; set; }
      public byte[] Kversion { get; set; }
      public byte[] Sversion { get; set; }
   }
}
