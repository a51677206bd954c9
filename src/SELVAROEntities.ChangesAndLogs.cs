/*
 * Exposes a set of database stored procedures as methods on the SELVAROEntities context, and each
 * method builds ObjectParameter inputs and calls ObjectContext.ExecuteFunction. A null argument
 * becomes a parameter that carries only a CLR type, so the procedure receives a NULL of that type.
 * Methods returning int run a procedure for its side effects, while the GetChanged methods take a
 * byte array threshold and return an ObjectResult that reads rows when it is enumerated. Outputs
 * are not returned: they are written into ObjectParameter objects that the caller creates and
 * reads after the call. Some outputs match later inputs by name and type, such as dokLogID from
 * SELVARO_P_ZavediPristupDokumentuAktivaciju into the Potvrdu and Suspenziju calls.
 */
namespace SolviTec
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Core.Objects;

    public partial class SELVAROEntities : DbContext
    {
        /// <summary>
        /// Calls the stored procedure SELVARO_P_RazveziKorpeBypID and returns the int from
        /// ExecuteFunction, which for a non-query procedure is the affected row count as the
        /// provider reports it, not a result set.
        /// </summary>
        public virtual int SELVARO_P_RazveziKorpeBypID(Nullable<int> pID, Nullable<int> stmodLogID)
        {
            // With pID = 42 the parameter's Value is 42. With pID = null it gets no value, only
            // the type int, so the procedure still receives a typed NULL. Every optional argument
            // in this class goes through this same two-branch pattern.
            var pIDParameter = pID.HasValue ?
                new ObjectParameter("pID", pID) :
                new ObjectParameter("pID", typeof(int));

            var stmodLogIDParameter = stmodLogID.HasValue ?
                new ObjectParameter("stmodLogID", stmodLogID) :
                new ObjectParameter("stmodLogID", typeof(int));

            // Both parameters go into one command, and a database error comes back as an exception
            // from this call rather than through the returned number.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_P_RazveziKorpeBypID", pIDParameter, stmodLogIDParameter);
        }

        /// <summary>
        /// dkID is an output. The caller creates an ObjectParameter named dkID with the procedure's
        /// type, passes it in, and reads its Value after this returns; the int result is only the
        /// affected-row count.
        /// </summary>
        public virtual int SELVARO_P_RegistrujDeklaracijuPrijema(Nullable<int> barkodID, Nullable<int> praID, Nullable<short> kopija, Nullable<System.DateTime> timestamp, Nullable<bool> printed, ObjectParameter dkID)
        {
            var barkodIDParameter = barkodID.HasValue ?
                new ObjectParameter("barkodID", barkodID) :
                new ObjectParameter("barkodID", typeof(int));

            var praIDParameter = praID.HasValue ?
                new ObjectParameter("praID", praID) :
                new ObjectParameter("praID", typeof(int));

            // The null branch names the same CLR type as the value branch, short here and bool for
            // printed below, so both cases describe the parameter alike.
            var kopijaParameter = kopija.HasValue ?
                new ObjectParameter("kopija", kopija) :
                new ObjectParameter("kopija", typeof(short));

            // A supplied timestamp is sent exactly as given. This code does no conversion between
            // local time and UTC.
            var timestampParameter = timestamp.HasValue ?
                new ObjectParameter("timestamp", timestamp) :
                new ObjectParameter("timestamp", typeof(System.DateTime));

            var printedParameter = printed.HasValue ?
                new ObjectParameter("printed", printed) :
                new ObjectParameter("printed", typeof(bool));

            // dkID is passed through unwrapped, because its Value has to be written back into the
            // caller's own object.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_P_RegistrujDeklaracijuPrijema", barkodIDParameter, praIDParameter, kopijaParameter, timestampParameter, printedParameter, dkID);
        }

        /// <summary>
        /// Yields one nullable int per row for the given threshold. No rows are read until the
        /// returned ObjectResult is enumerated, and it can be enumerated only once.
        /// </summary>
        public virtual ObjectResult<Nullable<int>> SELVARO_P_S_GetChanged_Popisi(byte[] vthreshold)
    {
        // A null threshold produces a byte[]-typed parameter with no value, so the procedure
        // receives NULL.
        var vthresholdParameter = vthreshold != null ?
            new ObjectParameter("vthreshold", vthreshold) :
            new ObjectParameter("vthreshold", typeof(byte[]));

        // Each row's single column is materialized as int?, so a NULL in that column arrives as
        // null instead of failing the read.
        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<int>>("SELVARO_P_S_GetChanged_Popisi", vthresholdParameter);
    }

    /// <summary>
    /// Shares the threshold parameter's name and type with every GetChanged method here, so one
    /// byte array can be passed to each of them in turn.
    /// </summary>
    public virtual ObjectResult<Nullable<int>> SELVARO_P_S_GetChanged_PopisiLinijeZadaci(byte[] vthreshold)
    {
        var vthresholdParameter = vthreshold != null ?
            new ObjectParameter("vthreshold", vthreshold) :
            new ObjectParameter("vthreshold", typeof(byte[]));

        // If the rows are needed more than once, copy them first, for example with ToList.
        // Enumerating the same ObjectResult a second time throws InvalidOperationException.
        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<int>>("SELVARO_P_S_GetChanged_PopisiLinijeZadaci", vthresholdParameter);
    }

    /// <summary>
    /// Unlike the methods that return nullable keys, this one maps each row to
    /// SELVARO_P_S_GetChanged_PopisiStanice_Result, so the procedure's column names must match that
    /// type's properties.
    /// </summary>
    public virtual ObjectResult<SELVARO_P_S_GetChanged_PopisiStanice_Result> SELVARO_P_S_GetChanged_PopisiStanice(byte[] vthreshold)
    {
        var vthresholdParameter = vthreshold != null ?
            new ObjectParameter("vthreshold", vthreshold) :
            new ObjectParameter("vthreshold", typeof(byte[]));

        // Rows are materialized as instances of the result type, not as tracked entities, so
        // editing them changes nothing that SaveChanges would save.
        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SELVARO_P_S_GetChanged_PopisiStanice_Result>("SELVARO_P_S_GetChanged_PopisiStanice", vthresholdParameter);
    }

    /// <summary>
    /// When nothing matches, the result is an empty ObjectResult, not null, so callers can
    /// enumerate it without a null check.
    /// </summary>
    public virtual ObjectResult<Nullable<int>> SELVARO_P_S_GetChanged_Porudzbine(byte[] vthreshold)
    {
        var vthresholdParameter = vthreshold != null ?
            new ObjectParameter("vthreshold", vthreshold) :
            new ObjectParameter("vthreshold", typeof(byte[]));

        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<int>>("SELVARO_P_S_GetChanged_Porudzbine", vthresholdParameter);
    }

    /// <summary>
    /// Same threshold-in, int?-rows-out shape as SELVARO_P_S_GetChanged_Porudzbine; only the
    /// procedure name differs.
    /// </summary>
    public virtual ObjectResult<Nullable<int>> SELVARO_P_S_GetChanged_PorudzbineHederi(byte[] vthreshold)
    {
        var vthresholdParameter = vthreshold != null ?
            new ObjectParameter("vthreshold", vthreshold) :
            new ObjectParameter("vthreshold", typeof(byte[]));

        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<int>>("SELVARO_P_S_GetChanged_PorudzbineHederi", vthresholdParameter);
    }

    public virtual ObjectResult<Nullable<int>> SELVARO_P_S_GetChanged_PorudzbineRazmena(byte[] vthreshold)
    {
        var vthresholdParameter = vthreshold != null ?
            new ObjectParameter("vthreshold", vthreshold) :
            new ObjectParameter("vthreshold", typeof(byte[]));

        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<int>>("SELVARO_P_S_GetChanged_PorudzbineRazmena", vthresholdParameter);
    }

    /// <summary>
    /// The returned ObjectResult holds a data reader open until it is fully read or disposed.
    /// Finish with it before issuing other queries on this context.
    /// </summary>
    public virtual ObjectResult<Nullable<int>> SELVARO_P_S_GetChanged_PorudzbineZadaci(byte[] vthreshold)
    {
        var vthresholdParameter = vthreshold != null ?
            new ObjectParameter("vthreshold", vthreshold) :
            new ObjectParameter("vthreshold", typeof(byte[]));

        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<int>>("SELVARO_P_S_GetChanged_PorudzbineZadaci", vthresholdParameter);
    }

    /// <summary>
    /// One of four GetChanged methods here that return a _Result type rather than a scalar:
    /// PopisiStanice, Prijemi, PrijemiHederi and PrijemiStanice.
    /// </summary>
    public virtual ObjectResult<SELVARO_P_S_GetChanged_Prijemi_Result> SELVARO_P_S_GetChanged_Prijemi(byte[] vthreshold)
    {
        var vthresholdParameter = vthreshold != null ?
            new ObjectParameter("vthreshold", vthreshold) :
            new ObjectParameter("vthreshold", typeof(byte[]));

        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SELVARO_P_S_GetChanged_Prijemi_Result>("SELVARO_P_S_GetChanged_Prijemi", vthresholdParameter);
    }

    /// <summary>
    /// PrijemiHederi has this GetChanged method and a vPrijemiHederi/lcPrijemiHederi output pair in
    /// SELVARO_P_S_PriPriSPrilStn_getMaxV. It has no poll flag of its own there.
    /// </summary>
    public virtual ObjectResult<SELVARO_P_S_GetChanged_PrijemiHederi_Result> SELVARO_P_S_GetChanged_PrijemiHederi(byte[] vthreshold)
    {
        var vthresholdParameter = vthreshold != null ?
            new ObjectParameter("vthreshold", vthreshold) :
            new ObjectParameter("vthreshold", typeof(byte[]));

        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SELVARO_P_S_GetChanged_PrijemiHederi_Result>("SELVARO_P_S_GetChanged_PrijemiHederi", vthresholdParameter);
    }

    public virtual ObjectResult<SELVARO_P_S_GetChanged_PrijemiStanice_Result> SELVARO_P_S_GetChanged_PrijemiStanice(byte[] vthreshold)
    {
        var vthresholdParameter = vthreshold != null ?
            new ObjectParameter("vthreshold", vthreshold) :
            new ObjectParameter("vthreshold", typeof(byte[]));

        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SELVARO_P_S_GetChanged_PrijemiStanice_Result>("SELVARO_P_S_GetChanged_PrijemiStanice", vthresholdParameter);
    }

    public virtual ObjectResult<Nullable<int>> SELVARO_P_S_GetChanged_PrijemiZadaciLinije(byte[] vthreshold)
    {
        var vthresholdParameter = vthreshold != null ?
            new ObjectParameter("vthreshold", vthreshold) :
            new ObjectParameter("vthreshold", typeof(byte[]));

        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<int>>("SELVARO_P_S_GetChanged_PrijemiZadaciLinije", vthresholdParameter);
    }

    /// <summary>
    /// Unlike the other GetChanged methods, this one's element type is short?, so callers must not
    /// read its rows as int?.
    /// </summary>
    public virtual ObjectResult<Nullable<short>> SELVARO_P_S_GetChanged_Stanice(byte[] vthreshold)
    {
        var vthresholdParameter = vthreshold != null ?
            new ObjectParameter("vthreshold", vthreshold) :
            new ObjectParameter("vthreshold", typeof(byte[]));

        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<short>>("SELVARO_P_S_GetChanged_Stanice", vthresholdParameter);
    }

    /// <summary>
    /// Takes four bool? poll flags and eight outputs. Each flag shares its suffix with one v output
    /// and one lc output: Popisi, PopisiStanice, LinijePopisa and Stanice. The caller must create
    /// all eight outputs with the procedure's parameter names and read them after the call.
    /// </summary>
    public virtual int SELVARO_P_S_PopPopsPoplStn_getMaxV(Nullable<bool> pollPopisi, Nullable<bool> pollPopisiStanice, Nullable<bool> pollLinijePopisa, Nullable<bool> pollStanice, ObjectParameter vPopisi, ObjectParameter vPopisiStanice, ObjectParameter vLinijePopisa, ObjectParameter vStanice, ObjectParameter lcPopisi, ObjectParameter lcPopisiStanice, ObjectParameter lcLinijePopisa, ObjectParameter lcStanice)
    {
        // A null flag sends NULL, which the database sees as different from false. How NULL is
        // treated is up to the procedure.
        var pollPopisiParameter = pollPopisi.HasValue ?
            new ObjectParameter("pollPopisi", pollPopisi) :
            new ObjectParameter("pollPopisi", typeof(bool));

        var pollPopisiStaniceParameter = pollPopisiStanice.HasValue ?
            new ObjectParameter("pollPopisiStanice", pollPopisiStanice) :
            new ObjectParameter("pollPopisiStanice", typeof(bool));

        var pollLinijePopisaParameter = pollLinijePopisa.HasValue ?
            new ObjectParameter("pollLinijePopisa", pollLinijePopisa) :
            new ObjectParameter("pollLinijePopisa", typeof(bool));

        var pollStaniceParameter = pollStanice.HasValue ?
            new ObjectParameter("pollStanice", pollStanice) :
            new ObjectParameter("pollStanice", typeof(bool));

        // The v and lc outputs follow the four inputs in that order. They are passed untouched so
        // their values are written into the caller's objects when the call returns.
        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_P_S_PopPopsPoplStn_getMaxV", pollPopisiParameter, pollPopisiStaniceParameter, pollLinijePopisaParameter, pollStaniceParameter, vPopisi, vPopisiStanice, vLinijePopisa, vStanice, lcPopisi, lcPopisiStanice, lcLinijePopisa, lcStanice);
    }

    /// <summary>
    /// Mirrors SELVARO_P_S_PopPopsPoplStn_getMaxV with four flags and four v/lc output pairs, here
    /// for Porudzbine, Hederi, Razmena and ZadaciLinije.
    /// </summary>
    public virtual int SELVARO_P_S_PorHedLinZad_getMaxV(Nullable<bool> pollPorudzbine, Nullable<bool> pollHederi, Nullable<bool> pollRazmena, Nullable<bool> pollZadaciLinije, ObjectParameter vPorudzbine, ObjectParameter vHederi, ObjectParameter vRazmena, ObjectParameter vZadaciLinije, ObjectParameter lcPorudzbine, ObjectParameter lcHederi, ObjectParameter lcRazmena, ObjectParameter lcZadaciLinije)
    {
        var pollPorudzbineParameter = pollPorudzbine.HasValue ?
            new ObjectParameter("pollPorudzbine", pollPorudzbine) :
            new ObjectParameter("pollPorudzbine", typeof(bool));

        var pollHederiParameter = pollHederi.HasValue ?
            new ObjectParameter("pollHederi", pollHederi) :
            new ObjectParameter("pollHederi", typeof(bool));

        var pollRazmenaParameter = pollRazmena.HasValue ?
            new ObjectParameter("pollRazmena", pollRazmena) :
            new ObjectParameter("pollRazmena", typeof(bool));

        var pollZadaciLinijeParameter = pollZadaciLinije.HasValue ?
            new ObjectParameter("pollZadaciLinije", pollZadaciLinije) :
            new ObjectParameter("pollZadaciLinije", typeof(bool));

        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_P_S_PorHedLinZad_getMaxV", pollPorudzbineParameter, pollHederiParameter, pollRazmenaParameter, pollZadaciLinijeParameter, vPorudzbine, vHederi, vRazmena, vZadaciLinije, lcPorudzbine, lcHederi, lcRazmena, lcZadaciLinije);
    }

    /// <summary>
    /// Takes four poll flags but five v and five lc outputs. The PrijemiHederi pair has no flag, so
    /// no argument of this method switches it.
    /// </summary>
    public virtual int SELVARO_P_S_PriPriSPrilStn_getMaxV(Nullable<bool> pollPrijemi, Nullable<bool> pollPrijemiStanice, Nullable<bool> pollLinijePrijema, Nullable<bool> pollStanice, ObjectParameter vPrijemi, ObjectParameter vPrijemiHederi, ObjectParameter vPrijemiStanice, ObjectParameter vLinijePrijema, ObjectParameter vStanice, ObjectParameter lcPrijemi, ObjectParameter lcPrijemiHederi, ObjectParameter lcPrijemiStanice, ObjectParameter lcLinijePrijema, ObjectParameter lcStanice)
    {
        var pollPrijemiParameter = pollPrijemi.HasValue ?
            new ObjectParameter("pollPrijemi", pollPrijemi) :
            new ObjectParameter("pollPrijemi", typeof(bool));

        var pollPrijemiStaniceParameter = pollPrijemiStanice.HasValue ?
            new ObjectParameter("pollPrijemiStanice", pollPrijemiStanice) :
            new ObjectParameter("pollPrijemiStanice", typeof(bool));

        var pollLinijePrijemaParameter = pollLinijePrijema.HasValue ?
            new ObjectParameter("pollLinijePrijema", pollLinijePrijema) :
            new ObjectParameter("pollLinijePrijema", typeof(bool));

        var pollStaniceParameter = pollStanice.HasValue ?
            new ObjectParameter("pollStanice", pollStanice) :
            new ObjectParameter("pollStanice", typeof(bool));

        // Passes fourteen parameters: the four inputs, then the five v outputs, then the five lc
        // outputs. The method creates none of the outputs, so the caller must supply all ten.
        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_P_S_PriPriSPrilStn_getMaxV", pollPrijemiParameter, pollPrijemiStaniceParameter, pollLinijePrijemaParameter, pollStaniceParameter, vPrijemi, vPrijemiHederi, vPrijemiStanice, vLinijePrijema, vStanice, lcPrijemi, lcPrijemiHederi, lcPrijemiStanice, lcLinijePrijema, lcStanice);
    }

    /// <summary>
    /// Returns only the affected-row count. This method exposes no output that carries the new
    /// header's id.
    /// </summary>
    public virtual int SELVARO_P_S_UbaciPopisHeder_NAV(string naziv, string lokacija)
    {
        var nazivParameter = naziv != null ?
            new ObjectParameter("naziv", naziv) :
            new ObjectParameter("naziv", typeof(string));

        // A null lokacija is sent as a NULL string, so the header is looked up or stored with that
        // NULL as its location.
        var lokacijaParameter = lokacija != null ?
            new ObjectParameter("lokacija", lokacija) :
            new ObjectParameter("lokacija", typeof(string));

        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_P_S_UbaciPopisHeder_NAV", nazivParameter, lokacijaParameter);
    }

    /// <summary>
    /// Adds one count line. naziv and lokacija identify the header in the same way as in
    /// SELVARO_P_S_UbaciPopisHeder_NAV, so callers normally register the header first.
    /// </summary>
    public virtual int SELVARO_P_S_UbaciPopisLiniju_NAV(string naziv, string lokacija, string artikal, string adrpolice, Nullable<decimal> kolicina)
    {
        var nazivParameter = naziv != null ?
            new ObjectParameter("naziv", naziv) :
            new ObjectParameter("naziv", typeof(string));

        var lokacijaParameter = lokacija != null ?
            new ObjectParameter("lokacija", lokacija) :
            new ObjectParameter("lokacija", typeof(string));

        var artikalParameter = artikal != null ?
            new ObjectParameter("artikal", artikal) :
            new ObjectParameter("artikal", typeof(string));

        var adrpoliceParameter = adrpolice != null ?
            new ObjectParameter("adrpolice", adrpolice) :
            new ObjectParameter("adrpolice", typeof(string));

        // A quantity of 0 is sent as 0. Only a null quantity sends NULL.
        var kolicinaParameter = kolicina.HasValue ?
            new ObjectParameter("kolicina", kolicina) :
            new ObjectParameter("kolicina", typeof(decimal));

        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_P_S_UbaciPopisLiniju_NAV", nazivParameter, lokacijaParameter, artikalParameter, adrpoliceParameter, kolicinaParameter);
    }

    /// <summary>
    /// popID is the only input. SELVARO_P_S_UbaciPopisHeder_NAV returns a row count, not this id,
    /// so the id has to come from somewhere else.
    /// </summary>
    public virtual int SELVARO_P_S_ZakljuciPopis_NAV(Nullable<int> popID)
    {
        var popIDParameter = popID.HasValue ?
            new ObjectParameter("popID", popID) :
            new ObjectParameter("popID", typeof(int));

        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_P_S_ZakljuciPopis_NAV", popIDParameter);
    }

    /// <summary>
    /// Read dokLogID.Value only after this returns. It is typed object, so check it for null or
    /// DBNull.Value before casting, for example with (int)dokLogID.Value.
    /// </summary>
    public virtual int SELVARO_P_ZavediPristupDokumentuAktivaciju(Nullable<int> stmodLogID, Nullable<int> dokID, ObjectParameter dokLogID)
    {
        var stmodLogIDParameter = stmodLogID.HasValue ?
            new ObjectParameter("stmodLogID", stmodLogID) :
            new ObjectParameter("stmodLogID", typeof(int));

        var dokIDParameter = dokID.HasValue ?
            new ObjectParameter("dokID", dokID) :
            new ObjectParameter("dokID", typeof(int));

        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_P_ZavediPristupDokumentuAktivaciju", stmodLogIDParameter, dokIDParameter, dokLogID);
    }

    /// <summary>
    /// logoutOK and dokID are outputs that the caller creates, and both are written on return.
    /// dokLogID is the only input.
    /// </summary>
    public virtual int SELVARO_P_ZavediPristupDokumentuPotvrdu(Nullable<int> dokLogID, ObjectParameter logoutOK, ObjectParameter dokID)
    {
        var dokLogIDParameter = dokLogID.HasValue ?
            new ObjectParameter("dokLogID", dokLogID) :
            new ObjectParameter("dokLogID", typeof(int));

        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_P_ZavediPristupDokumentuPotvrdu", dokLogIDParameter, logoutOK, dokID);
    }

    /// <summary>
    /// Has the same signature as SELVARO_P_ZavediPristupDokumentuPotvrdu and differs only in the
    /// procedure name, so swapping the two calls by mistake still compiles.
    /// </summary>
    public virtual int SELVARO_P_ZavediPristupDokumentuSuspenziju(Nullable<int> dokLogID, ObjectParameter logoutOK, ObjectParameter dokID)
    {
        var dokLogIDParameter = dokLogID.HasValue ?
            new ObjectParameter("dokLogID", dokLogID) :
            new ObjectParameter("dokLogID", typeof(int));

        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_P_ZavediPristupDokumentuSuspenziju", dokLogIDParameter, logoutOK, dokID);
    }

    /// <summary>
    /// kolicina and deltakolicina are both sent as given, and this method does not relate them;
    /// kolicina 10 with deltakolicina -2 passes unchanged. korpaLogID is an output written on
    /// return.
    /// </summary>
    public virtual int SELVARO_P_ZavediPromenuKorpeKolicine(Nullable<int> redmodLogID, Nullable<int> paID, Nullable<short> kpID, Nullable<short> logActID, Nullable<short> logFaultID, Nullable<decimal> kolicina, Nullable<decimal> deltakolicina, ObjectParameter korpaLogID)
    {
        var redmodLogIDParameter = redmodLogID.HasValue ?
            new ObjectParameter("redmodLogID", redmodLogID) :
            new ObjectParameter("redmodLogID", typeof(int));

        var paIDParameter = paID.HasValue ?
            new ObjectParameter("paID", paID) :
            new ObjectParameter("paID", typeof(int));

        // kpID, logActID and logFaultID are short, so their null branches declare short, while
        // redmodLogID and paID use int.
        var kpIDParameter = kpID.HasValue ?
            new ObjectParameter("kpID", kpID) :
            new ObjectParameter("kpID", typeof(short));

        var logActIDParameter = logActID.HasValue ?
            new ObjectParameter("logActID", logActID) :
            new ObjectParameter("logActID", typeof(short));

        var logFaultIDParameter = logFaultID.HasValue ?
            new ObjectParameter("logFaultID", logFaultID) :
            new ObjectParameter("logFaultID", typeof(short));

        var kolicinaParameter = kolicina.HasValue ?
            new ObjectParameter("kolicina", kolicina) :
            new ObjectParameter("kolicina", typeof(decimal));

        var deltakolicinaParameter = deltakolicina.HasValue ?
            new ObjectParameter("deltakolicina", deltakolicina) :
            new ObjectParameter("deltakolicina", typeof(decimal));

        // Passes eight parameters, with the single output korpaLogID last.
        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_P_ZavediPromenuKorpeKolicine", redmodLogIDParameter, paIDParameter, kpIDParameter, logActIDParameter, logFaultIDParameter, kolicinaParameter, deltakolicinaParameter, korpaLogID);
    }

    /// <summary>
    /// Records a change to a line value. The value can be given as a decimal with its delta, as
    /// text, or as bytes, and any of these may be null. redmodLogID is an output, and
    /// SELVARO_P_ZavediPromenuKorpeKolicine takes it as its input.
    /// </summary>
    public virtual int SELVARO_P_ZavediPromenuVrednostiLinije(Nullable<int> dokLogID, Nullable<short> logActID, Nullable<int> redID, Nullable<decimal> vrednost, Nullable<decimal> deltavrednost, string vrednostTxt, byte[] vrednostOBJ, Nullable<short> logFaultID, ObjectParameter redmodLogID)
    {
        var dokLogIDParameter = dokLogID.HasValue ?
            new ObjectParameter("dokLogID", dokLogID) :
            new ObjectParameter("dokLogID", typeof(int));

        var logActIDParameter = logActID.HasValue ?
            new ObjectParameter("logActID", logActID) :
            new ObjectParameter("logActID", typeof(short));

        var redIDParameter = redID.HasValue ?
            new ObjectParameter("redID", redID) :
            new ObjectParameter("redID", typeof(int));

        var vrednostParameter = vrednost.HasValue ?
            new ObjectParameter("vrednost", vrednost) :
            new ObjectParameter("vrednost", typeof(decimal));

        var deltavrednostParameter = deltavrednost.HasValue ?
            new ObjectParameter("deltavrednost", deltavrednost) :
            new ObjectParameter("deltavrednost", typeof(decimal));

        var vrednostTxtParameter = vrednostTxt != null ?
            new ObjectParameter("vrednostTxt", vrednostTxt) :
            new ObjectParameter("vrednostTxt", typeof(string));

        // Only a null reference becomes a NULL parameter here. A zero-length array is non-null and
        // is sent as it is.
        var vrednostOBJParameter = vrednostOBJ != null ?
            new ObjectParameter("vrednostOBJ", vrednostOBJ) :
            new ObjectParameter("vrednostOBJ", typeof(byte[]));

        var logFaultIDParameter = logFaultID.HasValue ?
            new ObjectParameter("logFaultID", logFaultID) :
            new ObjectParameter("logFaultID", typeof(short));

        // The returned int is the affected-row count. The new id is available only through
        // redmodLogID.Value after the call.
        return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_P_ZavediPromenuVrednostiLinije", dokLogIDParameter, logActIDParameter, redIDParameter, vrednostParameter, deltavrednostParameter, vrednostTxtParameter, vrednostOBJParameter, logFaultIDParameter, redmodLogID);
    }
    }
}
