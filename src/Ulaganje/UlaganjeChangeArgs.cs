using System;
using SolviTec.DataFactories;
using System.Data.SqlClient;


namespace SolviTec.Ulaganje
{
    /// <summary>
    /// event args koji se prosleđuju kada se steknu preduslovi da se započne komunikacija sa bazom
    /// </summary>
    public class UlaganjeChangeArgs : EventArgs
    {
        /// <summary>
        /// Bits of the poller's change flags, which can be combined, one per kind of change found.
        /// </summary>
        public UlaganjeChangePoller.CHANGED_ENTITY changeFlags { get; set; }

        public string[] brojeviIspDob { get; set; }

        /// <summary>
        /// lista ID-ova izmenjenih zapisa ulaganja nakon poslednje promene
        /// izmene koje su se dogodile u toku obrade izmena se neće osvežiti 
        /// </summary>
        public int[] prIDs { get; set; }
        public int[] stnIDs { get; set; }

        public int[] praIDs { get; set; }

        public UlaganjeChangePoller.UlgStanID[] prstIDs { get; set; }

        //Hederi
        public int? Plinecount { get; set; }
        //Detalji
        public int? PHlinecount { get; set; }

        //Signalling
        public int? PSlinecount { get; set; }

        //Razmena
        public int? PLlinecount { get; set; }

        //Stanice
        public int? STlinecount { get; set; }

        /// <summary>
        /// da li su promene uspešno obrađene i da li to treba refletovati na datasource za UI
        /// </summary>
        public bool ChangesProcessed
        {
            // Defaults to true, so a listener that never sets it counts as having processed the
            // changes.
            get { return changesOk; }
            set { changesOk = value; }
        }
        private bool changesOk = true;
    }
}
