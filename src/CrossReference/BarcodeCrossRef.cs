/*
 * Holds one barcode's article, barcode and unit IDs; gotBarkod tells a real match from a miss.
 */
namespace SolviTec.CrossReference
{
    public class BarcodeCrossRef
    {
        private bool refOK = false;

        public bool gotBarkod
        {
            get { return refOK; }
            set { refOK = value; }
        }
        public int artID { get; set; }
        public int barkodID { get; set; }
        public string barkod { get; set; }
        public short jmID { get; set; }
        
        public BarcodeCrossRef()
        {
        }

        /// <summary>
        /// Marks a miss: only the code is set and gotBarkod stays false.
        /// </summary>
        public BarcodeCrossRef(string BarKod)
        {
            barkod = BarKod;
        }

        /// <summary>
        /// Copies a BarKodovi entity and marks the match found.
        /// </summary>
        public BarcodeCrossRef(SolviTec.BarKodovi BarkodEnt)
        {
            artID = BarkodEnt.artID;
            barkodID = BarkodEnt.barkodID;
            barkod = BarkodEnt.barkod;
            jmID = BarkodEnt.jmID;
            refOK = true;
        }

        /// <summary>
        /// Sets the IDs and code directly and marks the match found.
        /// </summary>
        public BarcodeCrossRef(int ArtikalID, string ArtikalNo, int BarkodID, string Barkod, short jedmID)
        {
            artID = ArtikalID;
            barkodID = BarkodID;
            barkod = Barkod;
            jmID = jedmID;
            refOK = true;
        }
    }
}
