/*
 * Gives the rest of the program Entity Framework 6 access to the database named by the
 * SELVAROEntities connection string. Each DbSet property exposes one set of the model to LINQ
 * queries, and each method runs one stored procedure that the model maps as a function import.
 * Every method calls the procedure through the ObjectContext that sits behind this DbContext.
 * First it turns each plain input into an ObjectParameter; a null input becomes a typed parameter
 * with no value, so the procedure receives a database NULL. Outputs go the other way: the caller
 * builds an ObjectParameter with the procedure's parameter name and type, passes it in, and reads
 * its Value after the call returns. Methods returning int give only a rows-affected count, while
 * those returning ObjectResult hand back typed rows.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;

namespace SolviTec
{
    public partial class SELVAROEntities : DbContext
    {
        /// <summary>
        /// Reads the connection string named SELVAROEntities from the application config file; the
        /// name= prefix makes a missing entry throw instead of EF making a new database named after
        /// the string.
        /// </summary>
        public SELVAROEntities()
            : base("name=SELVAROEntities")
        {
        }

        /// <summary>
        /// EF calls this hook only when it has to build the model by Code First conventions.
        /// Throwing UnintentionalCodeFirstException stops that, so the context works only when the
        /// connection string carries the model metadata itself. A connection string without that
        /// metadata fails on first use instead of producing a guessed model.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }

        /// <summary>
        /// DbContext finds these public get/set DbSet properties and fills them in its constructor,
        /// so they are not null on a new instance. Being virtual, they can be overridden, for
        /// example by a test double that returns in-memory sets. Queries against them run only when
        /// enumerated.
        /// </summary>
        public virtual DbSet<Artikli> Artikli { get; set; }
        public virtual DbSet<BarKodovi> BarKodovi { get; set; }
        public virtual DbSet<DnevnikAktivacijeStanica> DnevnikAktivacijeStanica { get; set; }
        public virtual DbSet<DnevnikGenerisanihDokumenata> DnevnikGenerisanihDokumenata { get; set; }
        public virtual DbSet<DnevnikKorpi> DnevnikKorpi { get; set; }
        public virtual DbSet<DnevnikModifikacijeLinija> DnevnikModifikacijeLinija { get; set; }
        public virtual DbSet<DnevnikPristupaModulima> DnevnikPristupaModulima { get; set; }
        public virtual DbSet<DnevnikPristupaSistemu> DnevnikPristupaSistemu { get; set; }
        public virtual DbSet<DnevnikTipoviAktivnosti> DnevnikTipoviAktivnosti { get; set; }
        public virtual DbSet<DnevnikTipoviGenDok> DnevnikTipoviGenDok { get; set; }
        public virtual DbSet<DnevnikTipoviGresaka> DnevnikTipoviGresaka { get; set; }
        public virtual DbSet<DnevnikTipoviModula> DnevnikTipoviModula { get; set; }
        public virtual DbSet<Dobavljaci> Dobavljaci { get; set; }
        public virtual DbSet<Drzave> Drzave { get; set; }
        public virtual DbSet<JediniceMere> JediniceMere { get; set; }
        public virtual DbSet<Korisnici> Korisnici { get; set; }
        public virtual DbSet<KorisniciOvlascenja> KorisniciOvlascenja { get; set; }
        public virtual DbSet<KorisniciPrivilegije> KorisniciPrivilegije { get; set; }
        public virtual DbSet<Korpe> Korpe { get; set; }
        public virtual DbSet<Popisi> Popisi { get; set; }
        public virtual DbSet<PorudzbineLocks> PorudzbineLocks { get; set; }
        public virtual DbSet<PorudzbineRazmena> PorudzbineRazmena { get; set; }
        public virtual DbSet<PorudzbineSignalling> PorudzbineSignalling { get; set; }
        public virtual DbSet<PorudzbineZadaciLinijeKorpe> PorudzbineZadaciLinijeKorpe { get; set; }
        public virtual DbSet<PrijemiDeklaracije> PrijemiDeklaracije { get; set; }
        public virtual DbSet<PrijemiHederi> PrijemiHederi { get; set; }
        public virtual DbSet<PrijemiIsporukeDob> PrijemiIsporukeDob { get; set; }
        public virtual DbSet<PrijemiLocks> PrijemiLocks { get; set; }
        public virtual DbSet<PrijemiRazmena> PrijemiRazmena { get; set; }
        public virtual DbSet<PrijemiSignalling> PrijemiSignalling { get; set; }
        public virtual DbSet<PrijemiStanice> PrijemiStanice { get; set; }
        public virtual DbSet<ProizvodjackiPodaci> ProizvodjackiPodaci { get; set; }
        public virtual DbSet<Stanice> Stanice { get; set; }
        public virtual DbSet<StaniceTipovi> StaniceTipovi { get; set; }
        public virtual DbSet<Statusi> Statusi { get; set; }
        public virtual DbSet<StatusiZadataka> StatusiZadataka { get; set; }
        public virtual DbSet<Items_Integration> Items_Integration { get; set; }
        public virtual DbSet<SELVARO_VW_GrupisaniBarkodovi> SELVARO_VW_GrupisaniBarkodovi { get; set; }
        public virtual DbSet<SELVARO_VW_PorudzbineKorpeLinijeView> SELVARO_VW_PorudzbineKorpeLinijeView { get; set; }
        public virtual DbSet<SELVARO_VW_PorudzbineLocks> SELVARO_VW_PorudzbineLocks { get; set; }
        public virtual DbSet<SELVARO_VW_PrijemiDeklaracije> SELVARO_VW_PrijemiDeklaracije { get; set; }
        public virtual DbSet<SELVARO_VW_PrijemiKomplet> SELVARO_VW_PrijemiKomplet { get; set; }
        public virtual DbSet<SELVARO_VW_PrijemiPrikaz> SELVARO_VW_PrijemiPrikaz { get; set; }
        public virtual DbSet<SELVARO_VW_Stanice_Prijemi> SELVARO_VW_Stanice_Prijemi { get; set; }
        public virtual DbSet<SELVARO_VW_SviBarkodoviArtikli> SELVARO_VW_SviBarkodoviArtikli { get; set; }
        public virtual DbSet<SELVARO_VW_ZadaciKomplet> SELVARO_VW_ZadaciKomplet { get; set; }
        public virtual DbSet<vNAV_PorudzbineHederi> vNAV_PorudzbineHederi { get; set; }
        public virtual DbSet<vNAV_PorudzbineLinije> vNAV_PorudzbineLinije { get; set; }
        public virtual DbSet<vNAV_PorudzbineStatusi> vNAV_PorudzbineStatusi { get; set; }
        public virtual DbSet<vNAV_PrijemHederi> vNAV_PrijemHederi { get; set; }
        public virtual DbSet<vNAV_PrijemiLinije> vNAV_PrijemiLinije { get; set; }
        public virtual DbSet<vNAV_PrijemiStatusi> vNAV_PrijemiStatusi { get; set; }
        public virtual DbSet<vNedostajuciArtikli> vNedostajuciArtikli { get; set; }
        public virtual DbSet<DnevnikPristupaDokumentima> DnevnikPristupaDokumentima { get; set; }
        public virtual DbSet<PopisiStanice> PopisiStanice { get; set; }
        public virtual DbSet<SELVARO_VW_Stanice_Popisi> SELVARO_VW_Stanice_Popisi { get; set; }
        public virtual DbSet<JediniceMerePrevodi> JediniceMerePrevodi { get; set; }
        public virtual DbSet<PopisiLinijeZadaci> PopisiLinijeZadaci { get; set; }
        public virtual DbSet<PorudzbineZadaciLinije> PorudzbineZadaciLinije { get; set; }
        public virtual DbSet<PrijemiZadaciLinije> PrijemiZadaciLinije { get; set; }
        public virtual DbSet<SELVARO_VW_DnevnikPristupaSistemu> SELVARO_VW_DnevnikPristupaSistemu { get; set; }
        public virtual DbSet<SELVARO_VW_Ulaganja_DML> SELVARO_VW_Ulaganja_DML { get; set; }
        public virtual DbSet<SELVARO_VW_Ulaganja> SELVARO_VW_Ulaganja { get; set; }
        public virtual DbSet<SELVARO_VW_Palete> SELVARO_VW_Palete { get; set; }
        public virtual DbSet<SELVARO_VW_PaleteKolicine> SELVARO_VW_PaleteKolicine { get; set; }
        public virtual DbSet<SELVARO_VW_PaleteKomplet> SELVARO_VW_PaleteKomplet { get; set; }
        public virtual DbSet<DeklaracijeTipovi> DeklaracijeTipovi { get; set; }
        public virtual DbSet<SELVARO_VW_DnevnikModifikacijeLinija> SELVARO_VW_DnevnikModifikacijeLinija { get; set; }
        public virtual DbSet<SELVARO_VW_DnevnikPristupaDokumentima> SELVARO_VW_DnevnikPristupaDokumentima { get; set; }
        public virtual DbSet<SELVARO_VW_DnevnikPristupaModulima> SELVARO_VW_DnevnikPristupaModulima { get; set; }
        public virtual DbSet<ArtikliPrevodi> ArtikliPrevodi { get; set; }
        public virtual DbSet<KodoviJezika> KodoviJezika { get; set; }
        public virtual DbSet<Kupci> Kupci { get; set; }
        public virtual DbSet<Palete> Palete { get; set; }
        public virtual DbSet<PaleteArtikli> PaleteArtikli { get; set; }
        public virtual DbSet<PaleteSkidanja> PaleteSkidanja { get; set; }
        public virtual DbSet<SELVARO_VW_DeklZaSveArt> SELVARO_VW_DeklZaSveArt { get; set; }
        public virtual DbSet<SELVARO_VW_PorudzbineKomplet> SELVARO_VW_PorudzbineKomplet { get; set; }
        public virtual DbSet<ArtikliIstorijaAdresa> ArtikliIstorijaAdresa { get; set; }
        public virtual DbSet<Koeficijenti> Koeficijenti { get; set; }
        public virtual DbSet<DirektnoOdvajanje> DirektnoOdvajanje { get; set; }
        public virtual DbSet<DirektnoOdvojenaRoba> DirektnoOdvojenaRoba { get; set; }
        public virtual DbSet<MaticniPodaciSignalling> MaticniPodaciSignalling { get; set; }
        public virtual DbSet<PorudzbineGrupe> PorudzbineGrupe { get; set; }
        public virtual DbSet<PorudzbineHederi> PorudzbineHederi { get; set; }
        public virtual DbSet<KorpeArtikli> KorpeArtikli { get; set; }

        /// <summary>
        /// Runs AddUser with the login, pass and ime values as inputs. The caller must create uID
        /// as an ObjectParameter named uID with a type the procedure's output accepts, then read
        /// uID.Value after the call to get the value the procedure wrote.
        /// </summary>
        public virtual int AddUser(string login, string pass, string ime, ObjectParameter uID)
        {
            // A null string can't give EF a type to infer, so the typeof(string) overload creates
            // a parameter with a type but no value, and the procedure sees NULL. The same pattern
            // repeats for every input in this class.
            var loginParameter = login != null ?
                new ObjectParameter("login", login) :
                new ObjectParameter("login", typeof(string));

            var passParameter = pass != null ?
                new ObjectParameter("pass", pass) :
                new ObjectParameter("pass", typeof(string));

            var imeParameter = ime != null ?
                new ObjectParameter("ime", ime) :
                new ObjectParameter("ime", typeof(string));

            // The non-generic ExecuteFunction returns the rows-affected count the provider
            // reports, not a value computed by the procedure. Useful results come back only
            // through output parameters such as uID.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("AddUser", loginParameter, passParameter, imeParameter, uID);
        }

        /// <summary>
        /// As a worked case, AuthModul(null, 3, p) sends stkLogID as a NULL typed int and
        /// logApModID as the short 3. Whatever the procedure writes to its stmodLogID output ends
        /// up in p.Value.
        /// </summary>
        public virtual int AuthModul(Nullable<int> stkLogID, Nullable<short> logApModID, ObjectParameter stmodLogID)
        {
            var stkLogIDParameter = stkLogID.HasValue ?
                new ObjectParameter("stkLogID", stkLogID) :
                new ObjectParameter("stkLogID", typeof(int));

            var logApModIDParameter = logApModID.HasValue ?
                new ObjectParameter("logApModID", logApModID) :
                new ObjectParameter("logApModID", typeof(short));

            // The stmodLogID output shares its name with the first input of DeauthModul, so a
            // caller can pass that Value on when ending the same module session.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("AuthModul", stkLogIDParameter, logApModIDParameter, stmodLogID);
        }

        /// <summary>
        /// The Guid and byte inputs are forwarded under the names IDSTN and sttpID. A byte caps
        /// sttpID at 0 to 255, so larger codes can't be expressed through this signature.
        /// </summary>
        public virtual int AuthStanicu(Nullable<System.Guid> iDSTN, Nullable<byte> sttpID, ObjectParameter stnID, ObjectParameter computerName, ObjectParameter nazivStanice, ObjectParameter stnACTlogID)
        {
            var iDSTNParameter = iDSTN.HasValue ?
                new ObjectParameter("IDSTN", iDSTN) :
                new ObjectParameter("IDSTN", typeof(System.Guid));

            var sttpIDParameter = sttpID.HasValue ?
                new ObjectParameter("sttpID", sttpID) :
                new ObjectParameter("sttpID", typeof(byte));

            // Four outputs come back from one call: stnID, computerName, nazivStanice and
            // stnACTlogID. The stnACTlogID output has the same name as an input of AuthUser,
            // DeauthUser and DeauthStanicu.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("AuthStanicu", iDSTNParameter, sttpIDParameter, stnID, computerName, nazivStanice, stnACTlogID);
        }

        /// <summary>
        /// Takes the login and passdigest as given and forwards them unchanged; no hashing or
        /// checking happens here. privID and stnACTlogID are optional nullable inputs sent as NULL
        /// when absent.
        /// </summary>
        public virtual int AuthUser(string login, string passdigest, Nullable<byte> privID, Nullable<int> stnACTlogID, ObjectParameter uID, ObjectParameter ime, ObjectParameter stkLogId)
        {
            var loginParameter = login != null ?
                new ObjectParameter("login", login) :
                new ObjectParameter("login", typeof(string));

            var passdigestParameter = passdigest != null ?
                new ObjectParameter("passdigest", passdigest) :
                new ObjectParameter("passdigest", typeof(string));

            var privIDParameter = privID.HasValue ?
                new ObjectParameter("privID", privID) :
                new ObjectParameter("privID", typeof(byte));

            var stnACTlogIDParameter = stnACTlogID.HasValue ?
                new ObjectParameter("stnACTlogID", stnACTlogID) :
                new ObjectParameter("stnACTlogID", typeof(int));

            // The procedure reports its outcome only through uID, ime and stkLogId. Those
            // ObjectParameter objects must be created by the caller with matching names and types
            // before the call, and read afterwards.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("AuthUser", loginParameter, passdigestParameter, privIDParameter, stnACTlogIDParameter, uID, ime, stkLogId);
        }

        /// <summary>
        /// Takes no parameters; only the count reported for the call comes back.
        /// </summary>
        public virtual int CleanupPrijemiIsporukeDob()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("CleanupPrijemiIsporukeDob");
        }

        /// <summary>
        /// All three inputs are nullable and each is sent as a typed NULL when empty. That way the
        /// procedure, not this method, decides how missing identifiers are handled.
        /// </summary>
        public virtual int DeauthModul(Nullable<int> stmodLogID, Nullable<int> stkLogID, Nullable<short> logApModID, ObjectParameter logoutOK)
        {
            var stmodLogIDParameter = stmodLogID.HasValue ?
                new ObjectParameter("stmodLogID", stmodLogID) :
                new ObjectParameter("stmodLogID", typeof(int));

            var stkLogIDParameter = stkLogID.HasValue ?
                new ObjectParameter("stkLogID", stkLogID) :
                new ObjectParameter("stkLogID", typeof(int));

            var logApModIDParameter = logApModID.HasValue ?
                new ObjectParameter("logApModID", logApModID) :
                new ObjectParameter("logApModID", typeof(short));

            // logoutOK is an output parameter, so the only sign of success is the Value the
            // procedure writes into it. The int return is just the rows-affected count.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("DeauthModul", stmodLogIDParameter, stkLogIDParameter, logApModIDParameter, logoutOK);
        }

        /// <summary>
        /// stnID is a short here, so its range is -32768 to 32767. The caller must convert any
        /// station id obtained elsewhere to fit that type.
        /// </summary>
        public virtual int DeauthStanicu(Nullable<short> stnID, Nullable<int> stnACTlogID, ObjectParameter logoutOK)
        {
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));

            var stnACTlogIDParameter = stnACTlogID.HasValue ?
                new ObjectParameter("stnACTlogID", stnACTlogID) :
                new ObjectParameter("stnACTlogID", typeof(int));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("DeauthStanicu", stnIDParameter, stnACTlogIDParameter, logoutOK);
        }

        /// <summary>
        /// uID is passed as a short here. AddUser and AuthUser return uID through an
        /// ObjectParameter whose type the caller chooses, so the caller has to convert between
        /// them.
        /// </summary>
        public virtual int DeauthUser(Nullable<short> uID, Nullable<int> stkLogId, Nullable<int> stnACTlogID, ObjectParameter logoutOK)
        {
            // Null ids become typed NULL parameters rather than being rejected, so an incomplete
            // logout still reaches the procedure.
            var uIDParameter = uID.HasValue ?
                new ObjectParameter("uID", uID) :
                new ObjectParameter("uID", typeof(short));

            var stkLogIdParameter = stkLogId.HasValue ?
                new ObjectParameter("stkLogId", stkLogId) :
                new ObjectParameter("stkLogId", typeof(int));

            var stnACTlogIDParameter = stnACTlogID.HasValue ?
                new ObjectParameter("stnACTlogID", stnACTlogID) :
                new ObjectParameter("stnACTlogID", typeof(int));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("DeauthUser", uIDParameter, stkLogIdParameter, stnACTlogIDParameter, logoutOK);
        }

        /// <summary>
        /// Sends the single string no, or a NULL string when it is null, and returns only the
        /// rows-affected count.
        /// </summary>
        public virtual int MaticniPodaciSignal_INSERT(string no)
        {
            var noParameter = no != null ?
                new ObjectParameter("no", no) :
                new ObjectParameter("no", typeof(string));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("MaticniPodaciSignal_INSERT", noParameter);
        }

        /// <summary>
        /// Takes no parameters; the procedure's work happens entirely on the database side of this
        /// call.
        /// </summary>
        public virtual int MPodaciResetAndSync()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("MPodaciResetAndSync");
        }

        /// <summary>
        /// One nullable input, paID, feeds six outputs. The caller must pre-create pID, trazeno,
        /// odvojeno, tlastchange, version and stID with the procedure's names and types.
        /// </summary>
        public virtual int SELVARO_P_CheckStatusPorudzbineBypaID(Nullable<int> paID, ObjectParameter pID, ObjectParameter trazeno, ObjectParameter odvojeno, ObjectParameter tlastchange, ObjectParameter version, ObjectParameter stID)
        {
            var paIDParameter = paID.HasValue ?
                new ObjectParameter("paID", paID) :
                new ObjectParameter("paID", typeof(int));

            // The output ObjectParameter objects are passed through untouched, in the order the
            // function import declares them. Their Values are only meaningful after this call
            // returns.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_P_CheckStatusPorudzbineBypaID", paIDParameter, pID, trazeno, odvojeno, tlastchange, version, stID);
        }

        /// <summary>
        /// Looks up by the barkod string and reports through the barkodID, jmID and artID outputs.
        /// A null barkod is sent as a NULL string.
        /// </summary>
        public virtual int SELVARO_P_FindBarcode(string barkod, ObjectParameter barkodID, ObjectParameter jmID, ObjectParameter artID)
        {
            var barkodParameter = barkod != null ?
                new ObjectParameter("barkod", barkod) :
                new ObjectParameter("barkod", typeof(string));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_P_FindBarcode", barkodParameter, barkodID, jmID, artID);
        }

        /// <summary>
        /// Unlike the int-returning wrappers, this one materializes rows as
        /// SELVARO_P_FindBarcodesByAddress_Result objects.
        /// </summary>
        public virtual ObjectResult<SELVARO_P_FindBarcodesByAddress_Result> SELVARO_P_FindBarcodesByAddress(string adresa)
        {
            var adresaParameter = adresa != null ?
                new ObjectParameter("adresa", adresa) :
                new ObjectParameter("adresa", typeof(string));

            // The ObjectResult is read from the open database result as it is enumerated. It can
            // be enumerated only once and must be read before the context is disposed; copy it
            // with ToList to keep the rows.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SELVARO_P_FindBarcodesByAddress_Result>("SELVARO_P_FindBarcodesByAddress", adresaParameter);
        }

        /// <summary>
        /// A null artID is sent as a NULL int. The rows come back as
        /// SELVARO_P_FindBarcodesByArtID_Result objects under the same single-enumeration rule as
        /// the other ObjectResult wrappers.
        /// </summary>
        public virtual ObjectResult<SELVARO_P_FindBarcodesByArtID_Result> SELVARO_P_FindBarcodesByArtID(Nullable<int> artID)
        {
            var artIDParameter = artID.HasValue ?
                new ObjectParameter("artID", artID) :
                new ObjectParameter("artID", typeof(int));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SELVARO_P_FindBarcodesByArtID_Result>("SELVARO_P_FindBarcodesByArtID", artIDParameter);
        }

        /// <summary>
        /// One string input, artno, produces eleven output values. The caller must supply every one
        /// of those ObjectParameter objects with the procedure's names and types, or the function
        /// call cannot be bound.
        /// </summary>
        public virtual int SELVARO_P_getArtikalByArtno(string artno, ObjectParameter artID, ObjectParameter artikal, ObjectParameter opis, ObjectParameter adrpolice, ObjectParameter adrpolice2, ObjectParameter bjmID, ObjectParameter sifraBJM, ObjectParameter faktorp, ObjectParameter kolPoJd, ObjectParameter netoMasa, ObjectParameter aversion)
        {
            var artnoParameter = artno != null ?
                new ObjectParameter("artno", artno) :
                new ObjectParameter("artno", typeof(string));

            // The argument order after artnoParameter must match the function import's parameter
            // list exactly; reordering these arguments changes which output lands in which
            // ObjectParameter.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_P_getArtikalByArtno", artnoParameter, artID, artikal, opis, adrpolice, adrpolice2, bjmID, sifraBJM, faktorp, kolPoJd, netoMasa, aversion);
        }

        /// <summary>
        /// Uses the non-generic ExecuteFunction, so any rows the procedure returns are never read
        /// into objects. Only the count comes back.
        /// </summary>
        public virtual int SELVARO_P_GetKorpe()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_P_GetKorpe");
        }

        /// <summary>
        /// Has no inputs; pLineCount and pKversion are both outputs filled by the procedure.
        /// </summary>
        public virtual int SELVARO_P_GetKorpeVersion(ObjectParameter pLineCount, ObjectParameter pKversion)
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_P_GetKorpeVersion", pLineCount, pKversion);
        }

        /// <summary>
        /// Same outputs as SELVARO_P_GetKorpeVersion, with paID added as a nullable int input that
        /// narrows the call.
        /// </summary>
        public virtual int SELVARO_P_GetKorpeVersionByPaID(Nullable<int> paID, ObjectParameter pLineCount, ObjectParameter pKversion)
        {
            var paIDParameter = paID.HasValue ?
                new ObjectParameter("paID", paID) :
                new ObjectParameter("paID", typeof(int));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_P_GetKorpeVersionByPaID", paIDParameter, pLineCount, pKversion);
        }

        /// <summary>
        /// minV is passed as a byte array, typed as byte[] even when null, so it matches the binary
        /// parameter of the procedure; any rows it selects are thrown away, as with SELVARO_P_GetKorpe.
        /// </summary>
        public virtual int SELVARO_P_GetPikiraneVrednosti(byte[] minV)
        {
            var minVParameter = minV != null ?
                new ObjectParameter("minV", minV) :
                new ObjectParameter("minV", typeof(byte[]));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_P_GetPikiraneVrednosti", minVParameter);
        }

        /// <summary>
        /// All four arguments are outputs created by the caller; nothing is sent in. Their Values
        /// are set once the call completes.
        /// </summary>
        public virtual int SELVARO_P_GetPorudzbineLockVersion(ObjectParameter pLversion, ObjectParameter pSversion, ObjectParameter kversion, ObjectParameter sversion)
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_P_GetPorudzbineLockVersion", pLversion, pSversion, kversion, sversion);
        }

        /// <summary>
        /// Returns typed rows for one paID, or for a NULL paID when the argument is null, as
        /// SELVARO_P_GetPorudzbineZadatkeLinijeKorpeByPaID_Result objects.
        /// </summary>
        public virtual ObjectResult<SELVARO_P_GetPorudzbineZadatkeLinijeKorpeByPaID_Result> SELVARO_P_GetPorudzbineZadatkeLinijeKorpeByPaID(Nullable<int> paID)
        {
            var paIDParameter = paID.HasValue ?
                new ObjectParameter("paID", paID) :
                new ObjectParameter("paID", typeof(int));

            // As with the other ObjectResult wrappers, enumerate the result once while the context
            // is still alive, and materialize it with ToList if it is needed later.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SELVARO_P_GetPorudzbineZadatkeLinijeKorpeByPaID_Result>("SELVARO_P_GetPorudzbineZadatkeLinijeKorpeByPaID", paIDParameter);
        }

        /// <summary>
        /// The article is identified by the artikalno string. The quantity comes back only through
        /// the kolicina output, whose type the caller fixes when building it.
        /// </summary>
        public virtual int SELVARO_P_KolicinaNaStanjuByArtno(string artikalno, ObjectParameter kolicina)
        {
            var artikalnoParameter = artikalno != null ?
                new ObjectParameter("artikalno", artikalno) :
                new ObjectParameter("artikalno", typeof(string));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_P_KolicinaNaStanjuByArtno", artikalnoParameter, kolicina);
        }

        /// <summary>
        /// Both ids are nullable ints sent as typed NULLs when absent. The return value is the
        /// rows-affected count, not the quantity.
        /// </summary>
        public virtual int SELVARO_P_Porudzbine_ResetKolicina(Nullable<int> pID, Nullable<int> dokLogID)
        {
            var pIDParameter = pID.HasValue ?
                new ObjectParameter("pID", pID) :
                new ObjectParameter("pID", typeof(int));

            var dokLogIDParameter = dokLogID.HasValue ?
                new ObjectParameter("dokLogID", dokLogID) :
                new ObjectParameter("dokLogID", typeof(int));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_P_Porudzbine_ResetKolicina", pIDParameter, dokLogIDParameter);
        }

        /// <summary>
        /// Takes no parameters and returns only the count, so any rows the procedure selects are
        /// dropped.
        /// </summary>
        public virtual int SELVARO_P_PribaviDeklZaSveArt()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_P_PribaviDeklZaSveArt");
        }
    }
}
