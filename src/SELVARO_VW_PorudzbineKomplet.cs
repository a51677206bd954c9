/*
 * Wide flat row of header strings and times, a paID, brReda and artID block with four required
 * decimals, item and unit strings, country members and the Prev texts, with no logic of its own.
 */
using System;

namespace SolviTec
{
   public class SELVARO_VW_PorudzbineKomplet
   {
      public string brojPorudzbine { get; set; }
      /// <summary>
      /// tzapoceto is required, while tpreuzeto, datumknj and trok are nullable DateTimes.
      /// </summary>
      public DateTime tzapoceto { get; set; }
      public Nullable<DateTime> tpreuzeto { get; set; }
      public byte stID { get; set; }
      public string imeKupca { get; set; }
      public string brojKupca { get; set; }
      public int pID { get; set; }
      public string imepr { get; set; }
      public string imepr2 { get; set; }
      public string adresapr { get; set; }
      public string adresapr2 { get; set; }
      public string gradpr { get; set; }
      public string pbrojpr { get; set; }
      public Nullable<DateTime> datumknj { get; set; }
      public string grupaknj { get; set; }
      public Nullable<DateTime> trok { get; set; }
      public int paID { get; set; }
      public int brReda { get; set; }
      public int artID { get; set; }
      public short jmID { get; set; }
      /// <summary>
      /// trazeno, odvojeno, barkodStanje and odstampano are non-nullable decimals that read as 0
      /// when unset.
      /// </summary>
      public decimal trazeno { get; set; }
      public decimal odvojeno { get; set; }
      public decimal barkodStanje { get; set; }
      public decimal odstampano { get; set; }
      public string artikal { get; set; }
      public string opis { get; set; }
      public Nullable<short> bjmID { get; set; }
      /// <summary>
      /// faktorp and kolPoJd are nullable decimals, so multiplying by either needs a null check or
      /// a default.
      /// </summary>
      public Nullable<decimal> faktorp { get; set; }
      public Nullable<int> dobavljacID { get; set; }
      public string adrpolice { get; set; }
      public string adrpolice2 { get; set; }
      public Nullable<int> ppodID { get; set; }
      public Nullable<decimal> netoMasa { get; set; }
      public Nullable<decimal> kolPoJd { get; set; }
      public string sifraJM { get; set; }
      public string status { get; set; }
      public string kod { get; set; }
      public string naziv { get; set; }
      public Nullable<int> drzavaID { get; set; }
      public string nazivDrzave { get; set; }
      public string kodDrzave { get; set; }
      public string sifraBJM { get; set; }
      /// <summary>
      /// neodstampano and nedostaje are nullable members of their own; nothing here derives them
      /// from trazeno, odvojeno or odstampano, so they hold only what was assigned to them.
      /// </summary>
      public Nullable<decimal> neodstampano { get; set; }
      public Nullable<decimal> nedostaje { get; set; }
      public string ProizvKod { get; set; }
      public string ProizvOpis { get; set; }
      public string kodJezika { get; set; }
      public Nullable<int> artprID { get; set; }
      public string PrevOpis { get; set; }
      public string PrevOpis2 { get; set; }
      public Nullable<int> jmprID { get; set; }
      public string PrevJM { get; set; }
   }
}
