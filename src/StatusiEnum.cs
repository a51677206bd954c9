/*
 * Groups byte-backed status enums inside a partial class. Every member has an explicit number, so
 * reordering members does not change values. In most enums 0 means unknown, while ESTATZAD starts
 * at Nov = 0 and ESTATADR uses 255 for Nepoznata. Status_ID and similar byte properties can be
 * cast directly to these enums.
 */
namespace SolviTec
{
    public partial class StatusiEnum
    {
        public enum ESTAPOP : byte
        {
            Nepoznat = 0,
            Nov = 1,
            Aktivan = 2,
            Suspendovan = 3,
            Zatvoren = 4,
            Predat = 5
        }

        public enum ESTATADR : byte
        {
            Nedefinisana = 0,
            Primarna = 1,
            Sekundarna = 2,
            Nepoznata = 255
        }

        /// <summary>
        /// Shares values 0 to 4 with ESTATPRI but has no member for 6.
        /// </summary>
        public enum ESTATPOR : byte
        {
            // STATUSI PORUDZBINA
            Nepoznat = 0,
            Nov = 1,
            Aktivan = 2,
            Suspendovan = 3,
            Zatvoren = 4,
            Preuzet = 5

        }

        public enum ESTATPRI : byte
        {
            // STATUSI PRIJEMA
            Nepoznat = 0,
            Nov = 1,
            Aktivan = 2,
            Suspendovan = 3,
            Zatvoren = 4,
            Preuzet = 5,
            ZaOdobrenje = 6
        }

        public enum ESTATZAD : byte
        {
            // STATUSI ZADATAKA
            Nov = 0,
            ZaObradu = 1,
            UObradi = 2,
            Suspendovan = 3,
            Potvrđen = 4,
            OtkazanaObrada = 5
        }

        public StatusiEnum()
        {
            
        }
        
    }
}
