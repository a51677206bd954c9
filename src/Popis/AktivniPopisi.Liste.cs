using System;
using System.Linq;

namespace SolviTec.Popis
{
   public partial class AktivniPopisi
   {
      /// <summary>
      /// Refills listaPopisa (same instance) with the counts below Zatvoren, from a fresh context. The
      /// byte? casts give null statuses for a count without lines.
      /// </summary>
      private void pribaviListuPopisa()
      {
         IQueryable<PopisiAgregat> query;

         try
         {
            cleanupData();
            query = model.Popisi.
               Where(pr => pr.stID < (byte)StatusiEnum.ESTAPOP.Zatvoren).
               OrderBy(pr => pr.tzapoceto).
               Select(pr => new PopisiAgregat
               {
                  popis = pr,
                  brojLinijaPopisa = pr.PopisiLinijeZadaci.Count,
                  maxZversion = pr.PopisiLinijeZadaci.Max(i => i.version),
                  minZversion = pr.PopisiLinijeZadaci.Min(i => i.version),
                  maxZstatus = pr.PopisiLinijeZadaci.Max(i => (byte?)i.zstID),
                  minZstatus = pr.PopisiLinijeZadaci.Min(i => (byte?)i.zstID)
               });

            listaPopisa.Clear();
            foreach (PopisiAgregat pa in query)
            {
               listaPopisa.Add(pa);
            }
         }
         catch (Exception exc)
         {
            throw new Exception("Došlo je do greške prilikom pribavljanja liste dokumenata.", exc);
         }
      }
   }
}
