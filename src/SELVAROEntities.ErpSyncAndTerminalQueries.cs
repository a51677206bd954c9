/*
 * Exposes database stored procedures as typed methods on the SELVAROEntities Entity Framework
 * context, in two groups: SELVARO_SyncP_* and SELVARO_UTIL_* calls that insert, update and read
 * rows, and MSWW_P_* calls that mostly take stnID and samoAktivne. Each method wraps its arguments
 * in ObjectParameter objects and passes them, with the procedure's name, to
 * ObjectContext.ExecuteFunction, which it reaches through IObjectContextAdapter. Methods returning
 * int get the count ExecuteFunction reports. Methods returning ObjectResult get rows materialized
 * as the named result type. ObjectParameter arguments that the caller builds carry values back, so
 * an ID read from one call's output, such as artID from SELVARO_SyncP_ArtikliINSERT, can be passed
 * as a plain argument to another, such as SELVARO_SyncP_BarkodoviINSERT.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Core.Objects;

namespace SolviTec
{
    public partial class SELVAROEntities : DbContext
    {
        /// <summary>
        /// Every nullable input is checked before it is wrapped. A value gives an ObjectParameter
        /// that carries it, while null gives one built from the CLR type alone, which reaches the
        /// procedure as a database null. The type is needed because a bare null gives EF nothing to
        /// map. For example, bjmID = 3 gives a short parameter holding 3, and bjmID = null gives a
        /// short parameter whose Value is null.
        /// </summary>
        public virtual int SELVARO_SyncP_ArtikalUPDATE(Nullable<int> artID, string artikal, string opis, Nullable<short> bjmID, Nullable<decimal> faktorp, Nullable<int> dobavljacID, string adrpolice, string adrpolice2, Nullable<int> ppodID, Nullable<decimal> netoMasa, Nullable<decimal> kolPoJd)
        {
            // The quoted name, not the C# argument name, is what binds each value to the function
            // import's parameter. Renaming the argument changes nothing at run time, but changing
            // the string does.
            var artIDParameter = artID.HasValue ?
                new ObjectParameter("artID", artID) :
                new ObjectParameter("artID", typeof(int));

            var artikalParameter = artikal != null ?
                new ObjectParameter("artikal", artikal) :
                new ObjectParameter("artikal", typeof(string));

            var opisParameter = opis != null ?
                new ObjectParameter("opis", opis) :
                new ObjectParameter("opis", typeof(string));

            var bjmIDParameter = bjmID.HasValue ?
                new ObjectParameter("bjmID", bjmID) :
                new ObjectParameter("bjmID", typeof(short));

            var faktorpParameter = faktorp.HasValue ?
                new ObjectParameter("faktorp", faktorp) :
                new ObjectParameter("faktorp", typeof(decimal));

            var dobavljacIDParameter = dobavljacID.HasValue ?
                new ObjectParameter("dobavljacID", dobavljacID) :
                new ObjectParameter("dobavljacID", typeof(int));

            // adrpolice and adrpolice2 are tested with != null, so an empty string is sent as a
            // value and only null becomes a database null.
            var adrpoliceParameter = adrpolice != null ?
                new ObjectParameter("adrpolice", adrpolice) :
                new ObjectParameter("adrpolice", typeof(string));

            var adrpolice2Parameter = adrpolice2 != null ?
                new ObjectParameter("adrpolice2", adrpolice2) :
                new ObjectParameter("adrpolice2", typeof(string));

            var ppodIDParameter = ppodID.HasValue ?
                new ObjectParameter("ppodID", ppodID) :
                new ObjectParameter("ppodID", typeof(int));

            var netoMasaParameter = netoMasa.HasValue ?
                new ObjectParameter("netoMasa", netoMasa) :
                new ObjectParameter("netoMasa", typeof(decimal));

            var kolPoJdParameter = kolPoJd.HasValue ?
                new ObjectParameter("kolPoJd", kolPoJd) :
                new ObjectParameter("kolPoJd", typeof(decimal));

            // All eleven parameters are passed in the same order as the method's arguments. The
            // int returned is ExecuteFunction's count of affected rows, not any ID or flag from
            // the procedure.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_SyncP_ArtikalUPDATE", artIDParameter, artikalParameter, opisParameter, bjmIDParameter, faktorpParameter, dobavljacIDParameter, adrpoliceParameter, adrpolice2Parameter, ppodIDParameter, netoMasaParameter, kolPoJdParameter);
        }

        /// <summary>
        /// Unlike the update, artID is a caller-built ObjectParameter rather than a value, so the
        /// procedure can write into it. The caller creates it, for example as new
        /// ObjectParameter("artID", typeof(int)), and then reads its Value after this method
        /// returns.
        /// </summary>
        public virtual int SELVARO_SyncP_ArtikliINSERT(ObjectParameter artID, string artikal, string opis, Nullable<short> bjmID, Nullable<decimal> faktorp, Nullable<int> dobavljacID, string adrpolice, string adrpolice2, Nullable<int> ppodID, Nullable<decimal> netoMasa, Nullable<decimal> kolPoJd)
        {

            var artikalParameter = artikal != null ?
                new ObjectParameter("artikal", artikal) :
                new ObjectParameter("artikal", typeof(string));

            var opisParameter = opis != null ?
                new ObjectParameter("opis", opis) :
                new ObjectParameter("opis", typeof(string));

            var bjmIDParameter = bjmID.HasValue ?
                new ObjectParameter("bjmID", bjmID) :
                new ObjectParameter("bjmID", typeof(short));

            var faktorpParameter = faktorp.HasValue ?
                new ObjectParameter("faktorp", faktorp) :
                new ObjectParameter("faktorp", typeof(decimal));

            var dobavljacIDParameter = dobavljacID.HasValue ?
                new ObjectParameter("dobavljacID", dobavljacID) :
                new ObjectParameter("dobavljacID", typeof(int));

            var adrpoliceParameter = adrpolice != null ?
                new ObjectParameter("adrpolice", adrpolice) :
                new ObjectParameter("adrpolice", typeof(string));

            var adrpolice2Parameter = adrpolice2 != null ?
                new ObjectParameter("adrpolice2", adrpolice2) :
                new ObjectParameter("adrpolice2", typeof(string));

            var ppodIDParameter = ppodID.HasValue ?
                new ObjectParameter("ppodID", ppodID) :
                new ObjectParameter("ppodID", typeof(int));

            var netoMasaParameter = netoMasa.HasValue ?
                new ObjectParameter("netoMasa", netoMasa) :
                new ObjectParameter("netoMasa", typeof(decimal));

            var kolPoJdParameter = kolPoJd.HasValue ?
                new ObjectParameter("kolPoJd", kolPoJd) :
                new ObjectParameter("kolPoJd", typeof(decimal));

            // artID is forwarded untouched, so the name and type the caller gave it are the ones
            // used. The other ten arguments get the same null-to-typed-parameter handling as in
            // the update.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_SyncP_ArtikliINSERT", artID, artikalParameter, opisParameter, bjmIDParameter, faktorpParameter, dobavljacIDParameter, adrpoliceParameter, adrpolice2Parameter, ppodIDParameter, netoMasaParameter, kolPoJdParameter);
        }

        /// <summary>
        /// Takes no arguments, so the only thing that comes back is the affected-row count. Because
        /// the method is virtual, a subclass such as a test double can override it without reaching
        /// the database.
        /// </summary>
        public virtual int SELVARO_SyncP_BarKodovi()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_SyncP_BarKodovi");
        }

        /// <summary>
        /// barkodID is the caller-owned ObjectParameter the procedure writes into. artID and jmID
        /// are plain inputs here, so an ID taken from an earlier insert's output parameter must be
        /// cast to int? or short? before it is passed.
        /// </summary>
        public virtual int SELVARO_SyncP_BarkodoviINSERT(ObjectParameter barkodID, string barkod, Nullable<int> artID, Nullable<short> jmID)
        {

            var barkodParameter = barkod != null ?
                new ObjectParameter("barkod", barkod) :
                new ObjectParameter("barkod", typeof(string));

            var artIDParameter = artID.HasValue ?
                new ObjectParameter("artID", artID) :
                new ObjectParameter("artID", typeof(int));

            var jmIDParameter = jmID.HasValue ?
                new ObjectParameter("jmID", jmID) :
                new ObjectParameter("jmID", typeof(short));

            // The caller's barkodID object goes first and the three wrapped inputs follow,
            // matching the method's argument order.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_SyncP_BarkodoviINSERT", barkodID, barkodParameter, artIDParameter, jmIDParameter);
        }

        /// <summary>
        /// dobavljacID comes back through the caller's ObjectParameter. kod, naziv and drzavaID
        /// follow the usual rule, so any of them left null is sent as a typed database null.
        /// </summary>
        public virtual int SELVARO_SyncP_DobavljaciINSERT(ObjectParameter dobavljacID, string kod, string naziv, Nullable<int> drzavaID)
        {

            var kodParameter = kod != null ?
                new ObjectParameter("kod", kod) :
                new ObjectParameter("kod", typeof(string));

            var nazivParameter = naziv != null ?
                new ObjectParameter("naziv", naziv) :
                new ObjectParameter("naziv", typeof(string));

            var drzavaIDParameter = drzavaID.HasValue ?
                new ObjectParameter("drzavaID", drzavaID) :
                new ObjectParameter("drzavaID", typeof(int));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_SyncP_DobavljaciINSERT", dobavljacID, kodParameter, nazivParameter, drzavaIDParameter);
        }

        /// <summary>
        /// Uses the non-generic ExecuteFunction, so what reaches the caller is the int count it
        /// reports, not a row set. A null artID is sent as a typed int null.
        /// </summary>
        public virtual int SELVARO_SyncP_FindBarcodesByArtID(Nullable<int> artID)
        {
            var artIDParameter = artID.HasValue ?
                new ObjectParameter("artID", artID) :
                new ObjectParameter("artID", typeof(int));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_SyncP_FindBarcodesByArtID", artIDParameter);
        }

        /// <summary>
        /// Only artNo is an input. The other twenty-two arguments are caller-built ObjectParameters
        /// that receive values, so each must be created with its name and type before the call. Ten
        /// of them (artID, opis, bjmID, faktorp, dobavljacID, adrpolice, adrpolice2, ppodID,
        /// netoMasa, kolPoJd) share names with inputs of SELVARO_SyncP_ArtikalUPDATE. Their Values
        /// can therefore be passed on after conversion to that method's nullable types.
        /// </summary>
        public virtual int SELVARO_SyncP_Get_Artikal_NewData(string artNo, ObjectParameter artID, ObjectParameter opis, ObjectParameter bjmID, ObjectParameter faktorp, ObjectParameter dobavljacID, ObjectParameter adrpolice, ObjectParameter adrpolice2, ObjectParameter ppodID, ObjectParameter barkodID, ObjectParameter barkodJMID, ObjectParameter netoMasa, ObjectParameter kolPoJd, ObjectParameter drzavaID, ObjectParameter navBaseUOM, ObjectParameter navBarCodeUOM, ObjectParameter navCrossReference, ObjectParameter navVendorNo, ObjectParameter navVendorName, ObjectParameter navCountryCode, ObjectParameter navCountryName, ObjectParameter navManufCode, ObjectParameter navManufDescr)
        {

            // A null artNo becomes a typed string null instead of being rejected here, so the
            // procedure decides what a missing key means.
            var artNoParameter = artNo != null ?
                new ObjectParameter("artNo", artNo) :
                new ObjectParameter("artNo", typeof(string));

            // All twenty-three parameters are forwarded in argument order. Because this is a
            // non-generic call, the output Values can be read as soon as it returns.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_SyncP_Get_Artikal_NewData", artNoParameter, artID, opis, bjmID, faktorp, dobavljacID, adrpolice, adrpolice2, ppodID, barkodID, barkodJMID, netoMasa, kolPoJd, drzavaID, navBaseUOM, navBarCodeUOM, navCrossReference, navVendorNo, navVendorName, navCountryCode, navCountryName, navManufCode, navManufDescr);
        }

        /// <summary>
        /// jmID comes back through the caller's ObjectParameter, and sifraJM is the only input
        /// value.
        /// </summary>
        public virtual int SELVARO_SyncP_JediniceMereINSERT(ObjectParameter jmID, string sifraJM)
        {

            var sifraJMParameter = sifraJM != null ?
                new ObjectParameter("sifraJM", sifraJM) :
                new ObjectParameter("sifraJM", typeof(string));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_SyncP_JediniceMereINSERT", jmID, sifraJMParameter);
        }

        /// <summary>
        /// ppodID is returned through the caller's ObjectParameter.
        /// </summary>
        public virtual int SELVARO_SyncP_ProizvodjackiPodaciINSERT(ObjectParameter ppodID, string proizvKod, string proizvOpis)
        {

            // The parameter strings are "ProizvKod" and "ProizvOpis" with capitals, while the C#
            // arguments are lower-case. The quoted strings are the ones the call binds to.
            var proizvKodParameter = proizvKod != null ?
                new ObjectParameter("ProizvKod", proizvKod) :
                new ObjectParameter("ProizvKod", typeof(string));

            var proizvOpisParameter = proizvOpis != null ?
                new ObjectParameter("ProizvOpis", proizvOpis) :
                new ObjectParameter("ProizvOpis", typeof(string));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_SyncP_ProizvodjackiPodaciINSERT", ppodID, proizvKodParameter, proizvOpisParameter);
        }

        /// <summary>
        /// Parameterless, so it returns only the affected-row count.
        /// </summary>
        public virtual int SELVARO_UTIL_MANUAL_ART_SYNC()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_UTIL_MANUAL_ART_SYNC");
        }

        /// <summary>
        /// Parameterless as well. Any rows the procedure selects are not passed back through the
        /// int result.
        /// </summary>
        public virtual int MSWW_P_PribaviListuArtBypID()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("MSWW_P_PribaviListuArtBypID");
        }

        /// <summary>
        /// Generic ExecuteFunction&lt;T&gt; maps each returned row onto
        /// MSWW_P_PribaviPorudzbine_Result. The ObjectResult can be enumerated only once, so a
        /// caller that needs the rows twice should copy them first, for example with ToList.
        /// </summary>
        public virtual ObjectResult<MSWW_P_PribaviPorudzbine_Result> MSWW_P_PribaviPorudzbine()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<MSWW_P_PribaviPorudzbine_Result>("MSWW_P_PribaviPorudzbine");
        }

        /// <summary>
        /// stnID is handed back through the caller's ObjectParameter, and computerName is the
        /// input. A null name is sent as a typed string null, and the method returns a count, not
        /// the ID itself.
        /// </summary>
        public virtual int MSWW_P_ZP_AuthStanicu(string computerName, ObjectParameter stnID)
        {

            var computerNameParameter = computerName != null ?
                new ObjectParameter("computerName", computerName) :
                new ObjectParameter("computerName", typeof(string));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("MSWW_P_ZP_AuthStanicu", computerNameParameter, stnID);
        }

        /// <summary>
        /// Returns rows typed as MSWW_P_ZP_GetLinijeUlaganjaByPriDobID_Result. A null priDobID is
        /// sent as a typed int null rather than being turned into a default.
        /// </summary>
        public virtual ObjectResult<MSWW_P_ZP_GetLinijeUlaganjaByPriDobID_Result> MSWW_P_ZP_GetLinijeUlaganjaByPriDobID(Nullable<int> priDobID)
        {
            var priDobIDParameter = priDobID.HasValue ?
                new ObjectParameter("priDobID", priDobID) :
                new ObjectParameter("priDobID", typeof(int));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<MSWW_P_ZP_GetLinijeUlaganjaByPriDobID_Result>("MSWW_P_ZP_GetLinijeUlaganjaByPriDobID", priDobIDParameter);
        }

        /// <summary>
        /// Parameterless and count-only, like the other int-returning wrappers without arguments.
        /// </summary>
        public virtual int MSWW_P_ZP_GetLinijeUlaganjaByPrIDs()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("MSWW_P_ZP_GetLinijeUlaganjaByPrIDs");
        }

        /// <summary>
        /// samoAktivne is three-state. True and false are sent as values, and null is sent as a
        /// typed bool null; no default is chosen in this method.
        /// </summary>
        public virtual int MSWW_P_ZP_GetLinijeZadatakaBypIDs(Nullable<bool> samoAktivne)
        {
            var samoAktivneParameter = samoAktivne.HasValue ?
                new ObjectParameter("samoAktivne", samoAktivne) :
                new ObjectParameter("samoAktivne", typeof(bool));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("MSWW_P_ZP_GetLinijeZadatakaBypIDs", samoAktivneParameter);
        }

        /// <summary>
        /// minZversion and minPversion are byte arrays. Being reference types, they are tested with
        /// != null like the strings. An empty array is non-null, so it is sent as a value rather
        /// than as a null.
        /// </summary>
        public virtual int MSWW_P_ZP_GetLinijeZadatakaBypIDsAndstnID(Nullable<short> stnID, byte[] minZversion, byte[] minPversion, Nullable<bool> samoAktivne)
        {
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));

            var minZversionParameter = minZversion != null ?
                new ObjectParameter("minZversion", minZversion) :
                new ObjectParameter("minZversion", typeof(byte[]));

            var minPversionParameter = minPversion != null ?
                new ObjectParameter("minPversion", minPversion) :
                new ObjectParameter("minPversion", typeof(byte[]));

            var samoAktivneParameter = samoAktivne.HasValue ?
                new ObjectParameter("samoAktivne", samoAktivne) :
                new ObjectParameter("samoAktivne", typeof(bool));

            // All four parameters go to the non-generic call, so only a count comes back.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("MSWW_P_ZP_GetLinijeZadatakaBypIDsAndstnID", stnIDParameter, minZversionParameter, minPversionParameter, samoAktivneParameter);
        }

        /// <summary>
        /// Takes the same stnID and samoAktivne inputs as
        /// MSWW_P_ZP_GetLinijeZadatakaVersionsBypIDsAndstnID, but returns materialized
        /// MSWW_P_ZP_GetLinijeZadatakaBystnID_Result rows instead of a count.
        /// </summary>
        public virtual ObjectResult<MSWW_P_ZP_GetLinijeZadatakaBystnID_Result> MSWW_P_ZP_GetLinijeZadatakaBystnID(Nullable<short> stnID, Nullable<bool> samoAktivne)
        {
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));

            var samoAktivneParameter = samoAktivne.HasValue ?
                new ObjectParameter("samoAktivne", samoAktivne) :
                new ObjectParameter("samoAktivne", typeof(bool));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<MSWW_P_ZP_GetLinijeZadatakaBystnID_Result>("MSWW_P_ZP_GetLinijeZadatakaBystnID", stnIDParameter, samoAktivneParameter);
        }

        /// <summary>
        /// Only samoAktivne is sent, and the result is the affected-row count.
        /// </summary>
        public virtual int MSWW_P_ZP_GetLinijeZadatakaVersionsBypIDs(Nullable<bool> samoAktivne)
        {
            var samoAktivneParameter = samoAktivne.HasValue ?
                new ObjectParameter("samoAktivne", samoAktivne) :
                new ObjectParameter("samoAktivne", typeof(bool));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("MSWW_P_ZP_GetLinijeZadatakaVersionsBypIDs", samoAktivneParameter);
        }

        /// <summary>
        /// Sends stnID and samoAktivne, each turned into a typed null when absent, and returns only
        /// the count.
        /// </summary>
        public virtual int MSWW_P_ZP_GetLinijeZadatakaVersionsBypIDsAndstnID(Nullable<short> stnID, Nullable<bool> samoAktivne)
        {
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));

            var samoAktivneParameter = samoAktivne.HasValue ?
                new ObjectParameter("samoAktivne", samoAktivne) :
                new ObjectParameter("samoAktivne", typeof(bool));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("MSWW_P_ZP_GetLinijeZadatakaVersionsBypIDsAndstnID", stnIDParameter, samoAktivneParameter);
        }

        /// <summary>
        /// Returns rows typed as MSWW_P_ZP_GetLinijeZadatakaVersionsBystnID_Result. As with every
        /// ObjectResult here, the rows can be read in a single enumeration only.
        /// </summary>
        public virtual ObjectResult<MSWW_P_ZP_GetLinijeZadatakaVersionsBystnID_Result> MSWW_P_ZP_GetLinijeZadatakaVersionsBystnID(Nullable<short> stnID, Nullable<bool> samoAktivne)
        {
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));

            var samoAktivneParameter = samoAktivne.HasValue ?
                new ObjectParameter("samoAktivne", samoAktivne) :
                new ObjectParameter("samoAktivne", typeof(bool));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<MSWW_P_ZP_GetLinijeZadatakaVersionsBystnID_Result>("MSWW_P_ZP_GetLinijeZadatakaVersionsBystnID", stnIDParameter, samoAktivneParameter);
        }

        /// <summary>
        /// Each row is a single nullable int, so the sequence may hold null entries as well as
        /// values, and callers must handle both. For example, rows 5, null and 9 enumerate as three
        /// items, one of them null.
        /// </summary>
        public virtual ObjectResult<Nullable<int>> MSWW_P_ZP_GetpIDsBystnID(Nullable<short> stnID, Nullable<bool> samoAktivne)
        {
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));

            var samoAktivneParameter = samoAktivne.HasValue ?
                new ObjectParameter("samoAktivne", samoAktivne) :
                new ObjectParameter("samoAktivne", typeof(bool));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<int>>("MSWW_P_ZP_GetpIDsBystnID", stnIDParameter, samoAktivneParameter);
        }

        /// <summary>
        /// Returns rows typed as MSWW_P_ZP_GetPopiseBystnID_Result, using the same stnID and
        /// samoAktivne handling as the other station queries.
        /// </summary>
        public virtual ObjectResult<MSWW_P_ZP_GetPopiseBystnID_Result> MSWW_P_ZP_GetPopiseBystnID(Nullable<short> stnID, Nullable<bool> samoAktivne)
        {
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));

            var samoAktivneParameter = samoAktivne.HasValue ?
                new ObjectParameter("samoAktivne", samoAktivne) :
                new ObjectParameter("samoAktivne", typeof(bool));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<MSWW_P_ZP_GetPopiseBystnID_Result>("MSWW_P_ZP_GetPopiseBystnID", stnIDParameter, samoAktivneParameter);
        }

        /// <summary>
        /// lineCount and maxVersion are caller-built ObjectParameters that receive values, so they
        /// must be created with their names and types before the call. This is a non-generic call,
        /// so their Values are ready once it returns. In contrast, outputs of an ObjectResult call
        /// are only set after its rows have been read.
        /// </summary>
        public virtual int MSWW_P_ZP_GetPopiseVersionsBystnID(Nullable<short> stnID, Nullable<bool> samoAktivne, ObjectParameter lineCount, ObjectParameter maxVersion)
        {
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));

            var samoAktivneParameter = samoAktivne.HasValue ?
                new ObjectParameter("samoAktivne", samoAktivne) :
                new ObjectParameter("samoAktivne", typeof(bool));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("MSWW_P_ZP_GetPopiseVersionsBystnID", stnIDParameter, samoAktivneParameter, lineCount, maxVersion);
        }

        /// <summary>
        /// Returns rows typed as MSWW_P_ZP_GetPorudzbineBystnID_Result. Both inputs become typed
        /// nulls when they have no value.
        /// </summary>
        public virtual ObjectResult<MSWW_P_ZP_GetPorudzbineBystnID_Result> MSWW_P_ZP_GetPorudzbineBystnID(Nullable<short> stnID, Nullable<bool> samoAktivne)
        {
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));

            var samoAktivneParameter = samoAktivne.HasValue ?
                new ObjectParameter("samoAktivne", samoAktivne) :
                new ObjectParameter("samoAktivne", typeof(bool));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<MSWW_P_ZP_GetPorudzbineBystnID_Result>("MSWW_P_ZP_GetPorudzbineBystnID", stnIDParameter, samoAktivneParameter);
        }

        /// <summary>
        /// Returns rows typed as MSWW_P_ZP_GetPorudzbineVersionsBystnID_Result, which the caller
        /// can compare against the rows from MSWW_P_ZP_GetPorudzbineBystnID.
        /// </summary>
        public virtual ObjectResult<MSWW_P_ZP_GetPorudzbineVersionsBystnID_Result> MSWW_P_ZP_GetPorudzbineVersionsBystnID(Nullable<short> stnID, Nullable<bool> samoAktivne)
        {
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));

            var samoAktivneParameter = samoAktivne.HasValue ?
                new ObjectParameter("samoAktivne", samoAktivne) :
                new ObjectParameter("samoAktivne", typeof(bool));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<MSWW_P_ZP_GetPorudzbineVersionsBystnID_Result>("MSWW_P_ZP_GetPorudzbineVersionsBystnID", stnIDParameter, samoAktivneParameter);
        }

        /// <summary>
        /// Takes only stnID, with no samoAktivne, and returns the affected-row count.
        /// </summary>
        public virtual int MSWW_P_ZP_GetPorudzbineZadatkeLinijeKorpe(Nullable<short> stnID)
        {
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("MSWW_P_ZP_GetPorudzbineZadatkeLinijeKorpe", stnIDParameter);
        }

        /// <summary>
        /// Returns rows typed as MSWW_P_ZP_GetUlaganjaBystnID_Result. A null stnID or samoAktivne
        /// is passed through as a typed null, so the procedure decides how to treat it.
        /// </summary>
        public virtual ObjectResult<MSWW_P_ZP_GetUlaganjaBystnID_Result> MSWW_P_ZP_GetUlaganjaBystnID(Nullable<short> stnID, Nullable<bool> samoAktivne)
        {
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));

            var samoAktivneParameter = samoAktivne.HasValue ?
                new ObjectParameter("samoAktivne", samoAktivne) :
                new ObjectParameter("samoAktivne", typeof(bool));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<MSWW_P_ZP_GetUlaganjaBystnID_Result>("MSWW_P_ZP_GetUlaganjaBystnID", stnIDParameter, samoAktivneParameter);
        }
    }
}
