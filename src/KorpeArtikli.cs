/*
 * Entity for one article in a basket. It links a basket by kpID and an article by artID, carries a
 * decimal quantity and has optional order, receipt and station references.
 */
using SolviTec.KorpeTreking;
using System.ComponentModel.DataAnnotations;

namespace SolviTec
{
    public class KorpeArtikli : IKorpeArtikliKey
    {
        public int kpaID { get; set; }
        public short kpID { get; set; }
        public int artID { get; set; }
        public int? prID { get; set; }
        public int? pID { get; set; }
        public short? stnID { get; set; }
        public decimal kolicina { get; set; }
        public System.DateTime? vreme { get; set; }
        public byte[] version { get; set; }

        public virtual Artikli Artikli { get; set; }
        public virtual Korpe Korpe { get; set; }
        public virtual PorudzbineSignalling PorudzbineSignalling { get; set; }
        public virtual PrijemiSignalling PrijemiSignalling { get; set; }

        /// <summary>
        /// Gives basket and article IDs joined by a colon, so basket 3 holding article 120 prints
        /// as "3:120".
        /// </summary>
        public override string ToString()
        {
            return $"{kpID}:{artID}";
        }
    }
}
