/*
 * Builds the put-away lists from the context held in model. pribaviListuUlaganja turns open
 * receipts into UlaganjeAgregat batches, one per supplier delivery and delivery number.
 * pribaviListuLinijaZaStanicu then lists the put-away entries of the batch in _trenutnoUlaganje.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace SolviTec.Ulaganje
{
    public partial class AktivnaUlaganja
    {
        /// <summary>
        /// Refills listaUlaganja (same instance) from a fresh context: one batch per supplier
        /// delivery, holding its receipts whose put-away is not closed, oldest delivery first.
        /// </summary>
        private void pribaviListuUlaganja()
        {
            // Any failure, including one from cleanupData, is rethrown wrapped with a fixed
            // message, and the original is kept as the inner exception.
            try
            {
                cleanupData();
                // Receipts without a supplier delivery are left out, since the grouping key needs
                // its priDobID; each row carries its receipt's line count.
                var q = from ps in model.PrijemiSignalling
                        where ps.PrijemiHederi.PrijemiIsporukeDob != null
                        && ps.zstID != (byte)StanjePrijema.stanjePrijema.ZAKLJUCEN
                        orderby ps.PrijemiHederi.PrijemiIsporukeDob.vreme, ps.prID
                        select new { pa = new PrijemAgregat { pridob = ps.PrijemiHederi.PrijemiIsporukeDob, prijem = ps, heder = ps.PrijemiHederi }, linija = ps.PrijemiRazmena.Count() };

                // The query actually runs at ToList in the loop below, after this Clear, so a
                // failing query leaves the list empty.
                listaUlaganja.Clear();
                // ToList brings the rows into memory, so the grouping runs in LINQ to Objects and
                // keeps first-appearance order, which is delivery time. One delivery whose
                // receipts carry different delivery numbers yields several batches.
                foreach (var grp in q.ToList().GroupBy(i => new { i.pa.pridob.priDobID, i.pa.heder.brojIsporukeDob }))
                {
                    UlaganjeAgregat ua = new UlaganjeAgregat(grp.Key.priDobID, grp.Key.brojIsporukeDob, grp.Select(i => i.pa).ToList());
                    // Every item in a group shares one delivery, so the first item's time stands
                    // for the whole batch.
                    ua.VremeIspDob = grp.First().pa.pridob.vreme;
                    // Example: two receipts with 3 and 5 lines give brojLinija 8.
                    ua.brojLinija = grp.Sum(i => i.linija);
                    listaUlaganja.Add(ua);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Došlo je do greške prilikom pribavljanja liste ulaganja.", ex);
            }
        }

        /// <summary>
        /// Refills and returns ListaLinija of the current batch: its put-away entries with their
        /// receipt line and article, for one station or, with null, all. Null without a batch.
        /// </summary>
        public BindingList<UlaganjeLinija> pribaviListuLinijaZaStanicu(short? stnID)
        {
            // Returns null rather than throwing when there is no current batch or no context.
            if (_trenutnoUlaganje == null || model == null) return null;

            // The distinct header ids go into an array so that Contains in the query can be
            // translated to an IN list.
            int[] prIDs = _trenutnoUlaganje.Select(i => i.heder.prID).Distinct().ToArray();

            // A null stnID matches every station. Rows are ordered by receipt, then line number,
            // then entry time, so several entries on one line come out in time order.
            var q = from pz in model.PrijemiZadaciLinije
                    where prIDs.Contains(pz.PrijemiRazmena.prID) && (stnID == null || pz.stnID == stnID)
                    orderby pz.PrijemiRazmena.prID, pz.PrijemiRazmena.brReda, pz.vreme
                    select new UlaganjeLinija
                    {
                        prID = pz.PrijemiRazmena.prID,
                        praID = pz.praID,
                        brReda = pz.PrijemiRazmena.brReda,
                        brojPrijema = pz.PrijemiRazmena.PrijemiSignalling.brojPrijema,
                        artID = pz.PrijemiRazmena.artID,
                        jmID = pz.PrijemiRazmena.jmID,
                        artikal = pz.PrijemiRazmena.Artikli.opis,
                        artikalno = pz.PrijemiRazmena.Artikli.artikal,
                        adrpolice1 = pz.PrijemiRazmena.Artikli.adrpolice,
                        adrpolice2 = pz.PrijemiRazmena.Artikli.adrpolice2,
                        faktorp = pz.PrijemiRazmena.Artikli.faktorp,
                        LVersion = pz.PrijemiRazmena.version,
                        przaID = pz.przaID,
                        stnID = pz.stnID,
                        adrpoliceUl = pz.adrpolice,
                        ulozeno = pz.kolicina,
                        vremeUl = pz.vreme,
                        stationName = pz.Stanice.nazivStanice,
                        ZVersion = pz.version
                    };

            // The list is created once and then reused, so a view bound to ListaLinija sees every
            // refill.
            if (_trenutnoUlaganje.ListaLinija == null)
            {
                _trenutnoUlaganje.ListaLinija = new BindingList<UlaganjeLinija>();
            }
            else
            {
                _trenutnoUlaganje.ListaLinija.Clear();
            }

            // Enumerating here runs the query; an exception escapes unwrapped and leaves the list
            // cleared or partly filled.
            foreach (UlaganjeLinija ul in q)
            {
                _trenutnoUlaganje.ListaLinija.Add(ul);
            }

            return _trenutnoUlaganje.ListaLinija;
        }
    }
}
