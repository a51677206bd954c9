/*
 * Flat row made of three groups of columns, each closed by its own byte array (version, version1
 * and version2); popID and popID1, and likewise stnID and stnID1, are separate members.
 */
using System;

namespace SolviTec
{
   public class SELVARO_REP_zadaci_Pikeri_PopisiStanice_Result
   {
      public int popID { get; set; }
      public short stnID { get; set; }
      public System.DateTime dodeljen { get; set; }
      public bool nepAdrese { get; set; }
      public byte[] version { get; set; }
      public int popID1 { get; set; }
      public string naziv { get; set; }
      public string lokacija { get; set; }
      public byte stID { get; set; }
      public System.DateTime tzapoceto { get; set; }
      /// <summary>
      /// tzavrseno is the only nullable DateTime here; tzapoceto and dodeljen read as
      /// DateTime.MinValue if they are never set.
      /// </summary>
      public Nullable<System.DateTime> tzavrseno { get; set; }
      public byte[] version1 { get; set; }
      public short stnID1 { get; set; }
      public string computerName { get; set; }
      public string nazivStanice { get; set; }
      public Nullable<System.Guid> IDSTN { get; set; }
      public Nullable<byte> sttpID { get; set; }
      public byte[] version2 { get; set; }
   }
}
