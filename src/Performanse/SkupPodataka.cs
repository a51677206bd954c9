/*
 * Describes one activity and terminal type, with a name, a description and up to five measured
 * quantities held as PTuple. zbirPoena is recomputed on each read from the poen of four tuples:
 * BrojPikova, Masa, BrojDokumenata and BrojLinija. Kolicina carries data but is not part of that
 * sum. PKorisnik adds these sums across its sets to get a user total.
 */
using System;

namespace SolviTec.Performanse
{
    public class SkupPodataka
    {
        PTipoviAktivnosti _tipAktivnosti;
        PTipoviTerminala _tipTerminala;
        string _naziv;
        string _opis;
        PTuple _kolicina;
        PTuple _brojPikova;
        PTuple _brojDokumenata;
        PTuple _brojLinija;
        PTuple _masa;

        public PTipoviAktivnosti TipAktivnosti
        {
            get { return _tipAktivnosti; }
            set { _tipAktivnosti = value; }
        }
        public PTipoviTerminala TipTerminala
        {
            get { return _tipTerminala; }
            set { _tipTerminala = value; }
        }
        public string Naziv
        {
            get { return _naziv; }
            set { _naziv = value; }
        }
        public string Opis
        {
            get { return _opis; }
            set { _opis = value; }
        }
        public PTuple Kolicina
        {
            get { return _kolicina; }
            set { _kolicina = value; }
        }
        public PTuple BrojPikova
        {
            get { return _brojPikova; }
            set { _brojPikova = value; }
        }

        public PTuple Masa
        {
            get { return _masa; }
            set { _masa = value; }
        }
        public PTuple BrojDokumenata
        {
            get { return _brojDokumenata; }
            set { _brojDokumenata = value; }
        }
        public PTuple BrojLinija
        {
            get { return _brojLinija; }
            set { _brojLinija = value; }
        }

        public decimal? zbirPoena
        {
            get { return calcZbirPoena(); }
        }

        private decimal? calcZbirPoena()
        {
            // Starts at 0 and adds only non-null terms, so the result is 0, not null, when all
            // four tuples are missing.
            decimal? retVal = 0.0m;

            try
            {
                // Uses each tuple's poen (achieved times koef_i), not poen_p. For example, 20 + 5
                // + a missing BrojDokumenata + 3 gives 28.
                retVal += BrojPikova?.poen ?? 0;
                retVal += Masa?.poen ?? 0;
                retVal += BrojDokumenata?.poen ?? 0;
                retVal += BrojLinija?.poen ?? 0;
            }
            catch (Exception) { }
            // If an addition throws, the sum reached so far is returned.
            return retVal;
        }
    }
}
