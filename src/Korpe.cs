/*
 * Entity for a basket identified by kpID and barcode, with an optional station lock, a time,
 * version bytes and two related collections.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

namespace SolviTec
{
    public class Korpe
    {
        /// <summary>
        /// Both collections start empty, so code can add to them without null checks.
        /// </summary>
        public Korpe()
        {
            PorudzbineZadaciLinijeKorpe = new ObservableCollection<PorudzbineZadaciLinijeKorpe>();
            KorpeArtikli = new ObservableCollection<KorpeArtikli>();
        }
        public short kpID { get; set; }
        public string barkod { get; set; }
        public short? stnLockID { get; set; }
        public System.DateTime vreme { get; set; }
        public byte[] version { get; set; }

        public virtual ObservableCollection<PorudzbineZadaciLinijeKorpe> PorudzbineZadaciLinijeKorpe { get; set; }
        public virtual ObservableCollection<KorpeArtikli> KorpeArtikli { get; set; }
    }
}
