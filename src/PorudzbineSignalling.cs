/*
 * Two partial classes. The constructor of PorudzbineSignalling fills its two collection navigation
 * properties with empty ObservableCollections, so code can add to them or bind to them at once
 * without null checks, while its three single-valued navigation properties start null. Its
 * navigation properties are virtual, which lets Entity Framework proxies override them for lazy
 * loading when proxies are in use. SELVARO_VW_ZadaciKomplet is a flat row of auto-properties with
 * no constructor or behavior.
 */
using System;
using System.Data.Entity;
using System.Collections.ObjectModel;
namespace SolviTec
{
    public partial class PorudzbineSignalling
    {
        /// <summary>
        /// dokLogID is a nullable int that the constructor leaves untouched, so it stays null until
        /// assigned.
        /// </summary>
        public int? dokLogID { get; set; }

        /// <summary>
        /// A new instance reports Count 0 for both collections rather than null; the public setters
        /// still let either one be replaced later, so a collection reference taken early may no
        /// longer be the one the property holds.
        /// </summary>
        public PorudzbineSignalling()
        {
            this.PorudzbineRazmena = new ObservableCollection<PorudzbineRazmena>();
            this.KorpeArtikli = new ObservableCollection<KorpeArtikli>();
        }

        public int pID { get; set; }
        public string brojPorudzbine { get; set; }
        public System.DateTime tzapoceto { get; set; }
        public Nullable<System.DateTime> tpreuzeto { get; set; }
        public byte stID { get; set; }
        public byte[] version { get; set; }

        /// <summary>
        /// PorudzbineLocks, Statusi and PorudzbineHederi are not set in the constructor, so each is
        /// null until assigned or loaded.
        /// </summary>
        public virtual SolviTec.PorudzbineLocks PorudzbineLocks { get; set; }
        /// <summary>
        /// ObservableCollection raises CollectionChanged on each add and remove, which lets a bound
        /// list follow changes to the collection.
        /// </summary>
        public virtual ObservableCollection<SolviTec.PorudzbineRazmena> PorudzbineRazmena { get; set; }
        public virtual SolviTec.Statusi Statusi { get; set; }
        public virtual SolviTec.PorudzbineHederi PorudzbineHederi { get; set; }
        public virtual ObservableCollection<SolviTec.KorpeArtikli> KorpeArtikli { get; set; }
    }

    public partial class SELVARO_VW_ZadaciKomplet
    {
        /// <summary>
        /// SELVARO_VW_ZadaciKomplet has no constructor and no navigation properties, so its strings
        /// and Nullable fields start null and its value types start at zero or default(DateTime).
        /// </summary>
        public string slot { get; set; }
        public string prefiksAdrese { get; set; }
        public Nullable<decimal> granicnaTezina { get; set; }
        public Nullable<int> pikova { get; set; }
        public Nullable<decimal> ukMasa { get; set; }
        public int paID { get; set; }
        public Nullable<short> stnID { get; set; }
        public decimal pikirano { get; set; }
        public System.DateTime tlzapoceta { get; set; }
        public Nullable<System.DateTime> tlpromenjena { get; set; }
        public byte zstID { get; set; }
        public int pID { get; set; }
        public int brReda { get; set; }
        public int artID { get; set; }
        public short jmID { get; set; }
        public decimal trazeno { get; set; }
        public decimal odvojeno { get; set; }
        public decimal barkodStanje { get; set; }
        public decimal odstampano { get; set; }
        public Nullable<System.DateTime> tlastchange { get; set; }
        public Nullable<System.DateTime> tlastprint { get; set; }
        public string brojPorudzbine { get; set; }
        public System.DateTime tzapoceto { get; set; }
        public Nullable<System.DateTime> tpreuzeto { get; set; }
        public byte stID { get; set; }
        public string imeKupca { get; set; }
        public string brojKupca { get; set; }
        public string imepr { get; set; }
        public string imepr2 { get; set; }
        public string adresapr { get; set; }
        public string adresapr2 { get; set; }
        public string gradpr { get; set; }
        public string pbrojpr { get; set; }
        public Nullable<System.DateTime> datumknj { get; set; }
        public string grupaknj { get; set; }
        public Nullable<System.DateTime> trok { get; set; }
        public string artikal { get; set; }
        public string opis { get; set; }
        public Nullable<short> bjmID { get; set; }
        public Nullable<decimal> faktorp { get; set; }
        public Nullable<int> dobavljacID { get; set; }
        public string adrpolice { get; set; }
        public string adrpolice2 { get; set; }
        public Nullable<int> ppodID { get; set; }
        public Nullable<decimal> netoMasa { get; set; }
        public Nullable<decimal> kolPoJd { get; set; }
        public string sifraJM { get; set; }
        /// <summary>
        /// SifraBJM starts with a capital letter here, while MSWW_P_ZP_PribaviArtikle_Result and
        /// SELVARO_P_FindBarcodesByAddress_Result spell it sifraBJM; C# names are case-sensitive,
        /// so code that copies between these classes must use each spelling.
        /// </summary>
        public string SifraBJM { get; set; }
        public string statusZadatka { get; set; }
        public string computerName { get; set; }
        public string nazivStanice { get; set; }
        public Nullable<byte> sttpID { get; set; }
        public string tipStanice { get; set; }
    }
}
