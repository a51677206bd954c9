/*
 * Defines a result object that pairs a status code with a message, an optional entity, an optional
 * quantity and a map of descriptors keyed by int. Construction stamps the current time once, and
 * timestamp exposes it read-only. The status enum is byte-backed. Several of its names are aliases
 * that share the number of an earlier member, and the success value sits apart at 255.
 */
using System;
using System.Collections.Generic;

namespace SolviTec.Retdata
{
    public class Rezultat
    {
        /// <summary>
        /// Set only by the parameterless constructor. Every other constructor chains to it,
        /// directly or through another constructor, so timestamp is never null after construction.
        /// </summary>
        private DateTime? timest;

        public enum statusiRezultata : byte
        {
            nedefinisan = 0,
            nepostoji = 1,
            visak = 2,
            manjak = 3,
            greskaPrijemnice = 4,
            greskaKolicine = 5,
            nijepronadjen = 6,
            nemaukorpi = 7,
            nedovoljnoukorpi = 8,
            nijeSelektovanaPaleta = 9,
            greskaNaPaleti = 10,
            sistemskaGreska = 11,
            /// <summary>
            /// From here on, names reuse earlier values. For example, previšeSkenirano and
            /// prekoracenaKolicina are both 2, and ToString on such a value may give any of the
            /// names that share it.
            /// </summary>
            nemaDokumenta = nepostoji,
            previšeSkenirano = visak,
            prekoracenaKolicina = visak,
            faliledAtomicity = greskaKolicine,
            nemaArtikla = nijepronadjen,
            artikalNePripadaAktivnojPorudzbini = nijepronadjen,
            artikalNePripadaKorpi = nemaukorpi,
            neDovoljnoArtikalaUKorpi = nedovoljnoukorpi,
            potrebnaPaleta = nijeSelektovanaPaleta,
            nemaStanjaPaleta = greskaNaPaleti,
            /// <summary>
            /// 255 keeps the success code apart from every error code above, which run from 0 to
            /// 11.
            /// </summary>
            sveOK = byte.MaxValue
        };

        /// <summary>
        /// Int16-backed while descriptors is keyed by int, so a member has to be cast to int to
        /// serve as a key.
        /// </summary>
        public enum descriptorTypes : Int16
        {
            nedefinisan = 0,
            barkod = 1,
            naziv = 2,
            adresa = 3,
            adresa2 = 4,
            artID = 5,
            jmID = 6,
            jmKod = 7,
            pID = 8
        };

        public statusiRezultata status { get; set; }
        public DateTime? timestamp { get { return this.timest; } }
        public string poruka { get; set; }
        public object entity { get; set; }
        public Dictionary<int, string> descriptors { get; set; }
        public decimal? kolicina { get; set; }
        public Boolean overrideFaktoraPorudzbine { get; set; }

        public Rezultat()
        {
            // DateTime.Now is local time, taken when the object is built rather than when status
            // is later set.
            this.timest = DateTime.Now;
            this.descriptors = new Dictionary<int, string>();
        }

        public Rezultat(statusiRezultata Stat, string Msg, object Entity) : this()
        {
            this.status = Stat;
            this.poruka = Msg;
            this.entity = Entity;
            // Replaces the dictionary that the chained constructor already made with a new empty
            // one, so descriptors starts empty here.
            this.descriptors = new Dictionary<int, string>();
        }

        /// <summary>
        /// The cast to object picks the entity overload. Without it, null would bind to the more
        /// specific Dictionary overload, and descriptors would become null.
        /// </summary>
        public Rezultat(statusiRezultata Stat, string Msg) : this(Stat, Msg, (object)null)
        {
        }

        public Rezultat(statusiRezultata Stat, string Msg, Dictionary<int, string> Descriptors) : this()
        {
            this.status = Stat;
            this.poruka = Msg;
            // Keeps the caller's dictionary reference, so later changes made by either side show
            // in both. A null argument leaves descriptors null.
            this.descriptors = Descriptors;
        }

    }
}
