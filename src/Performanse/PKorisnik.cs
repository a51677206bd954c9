/*
 * Groups the per-user SkupPodataka sets for station and terminal intake, output and inventory, and
 * adds up their points into one total. totalPoints is not stored: each read calls calcTotalPoints,
 * which walks seven of the sets and, through their zbirPoena, every tuple inside them. Any change
 * to a set or tuple therefore shows up in the next read.
 */
using System;

namespace SolviTec.Performanse
{
    public class PKorisnik
    {
        int _uID;
        string _imeKorisnika;
        decimal? _numdata;

        SkupPodataka _ulazStanica;
        SkupPodataka _ulazTerminalSve;
        SkupPodataka _ulazTerminalOk;
        SkupPodataka _ulazTerminalManjak;
        SkupPodataka _ulazTerminalVisak;
        SkupPodataka _izlazStanica;
        SkupPodataka _izlazTerminal;
        SkupPodataka _popisTerminal;

        public int uID
        {
            get { return _uID; }
            set { _uID = value; }
        }

        public string imeKorisnika
        {
            get { return _imeKorisnika; }
            set { _imeKorisnika = value; }
        }

        public decimal? numdata
        {
            get { return _numdata; }
            set { _numdata = value; }
        }

        public PKorisnik()
        {

        }

        public SkupPodataka UlazStanica
        {
            get { return _ulazStanica; }
            set { _ulazStanica = value; }
        }

        public SkupPodataka UlazTerminalOk
        {
            get { return _ulazTerminalOk; }
            set { _ulazTerminalOk = value; }
        }

        public SkupPodataka UlazTerminalManjak
        {
            get { return _ulazTerminalManjak; }
            set { _ulazTerminalManjak = value; }
        }

        public SkupPodataka UlazTerminalVisak
        {
            get { return _ulazTerminalVisak; }
            set { _ulazTerminalVisak = value; }
        }

        public SkupPodataka IzlazStanica
        {
            get { return _izlazStanica; }
            set { _izlazStanica = value; }
        }

        public SkupPodataka IzlazTerminal
        {
            get { return _izlazTerminal; }
            set { _izlazTerminal = value; }
        }

        public SkupPodataka PopisTerminal
        {
            get { return _popisTerminal; }
            set { _popisTerminal = value; }
        }

        /// <summary>
        /// Recomputed on every read, so repeated reads in a loop repeat the whole walk over the
        /// sets.
        /// </summary>
        public decimal totalPoints
        {
            get { return calcTotalPoints(); }
        }

        private decimal calcTotalPoints()
        {

            // Each missing set adds 0, and so does a set whose zbirPoena is null, because of the
            // ?? fallback. For example, UlazStanica at 12.5, IzlazTerminal at 7 and every other
            // set null gives 19.5.
            decimal retVal = 0;

            try
            {
                retVal += UlazStanica?.zbirPoena ?? 0;
                retVal += UlazTerminalOk?.zbirPoena ?? 0;
                retVal += UlazTerminalManjak?.zbirPoena ?? 0;
                retVal += UlazTerminalVisak?.zbirPoena ?? 0;
                retVal += IzlazStanica?.zbirPoena ?? 0;
                retVal += IzlazTerminal?.zbirPoena ?? 0;
                retVal += PopisTerminal?.zbirPoena ?? 0;
            }
            catch (Exception) { }
            // If any addition throws, the catch above swallows the exception and the partial sum
            // collected up to that point is returned.
            return retVal;
        }
    }
}
