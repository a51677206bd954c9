/*
 * Exposes database procedures on the Entity Framework DbContext. Each virtual method turns its C#
 * arguments into ObjectParameter instances and calls ObjectContext.ExecuteFunction under its own
 * function name. Every input follows one rule: a nullable with a value, or a non-null string,
 * becomes a parameter that carries that value. Otherwise the parameter carries only its CLR type,
 * so the database receives NULL. Methods typed ObjectResult<T> stream rows as T, while int methods
 * return only the row count the provider reports, and output values come back through
 * ObjectParameter arguments that the caller creates and reads after the call.
 */
#pragma warning disable 1591

namespace SolviTec
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Core.Objects;
    
    public partial class SELVAROEntities : DbContext
    {
        /// <summary>
        /// Runs MSWW_P_ZP_GetUlaganjaBystnID_BAK with stnID and samoAktivne and materializes each
        /// row as MSWW_P_ZP_GetUlaganjaBystnID_BAK_Result. It takes the same two inputs as
        /// MSWW_P_ZP_GetUlaganjaVersionsBystnID, which returns its data through output parameters
        /// instead of rows.
        /// </summary>
        public virtual ObjectResult<MSWW_P_ZP_GetUlaganjaBystnID_BAK_Result> MSWW_P_ZP_GetUlaganjaBystnID_BAK(Nullable<short> stnID, Nullable<bool> samoAktivne)
        {
            // For example, stnID = 12 is boxed as the short 12 and sent as that value. stnID =
            // null yields a parameter typed Int16 whose Value stays null, so the database sees
            // NULL rather than 0.
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));
    
            // The same rule applies to the boolean samoAktivne: null is sent as NULL, not as
            // false, so the two are distinct inputs to the procedure.
            var samoAktivneParameter = samoAktivne.HasValue ?
                new ObjectParameter("samoAktivne", samoAktivne) :
                new ObjectParameter("samoAktivne", typeof(bool));
    
            // The cast to IObjectContextAdapter reaches the ObjectContext under the DbContext,
            // because DbContext itself has no ExecuteFunction. The returned ObjectResult can be
            // enumerated only once; a second enumeration throws, so copy it into a list if it must
            // be read twice.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<MSWW_P_ZP_GetUlaganjaBystnID_BAK_Result>("MSWW_P_ZP_GetUlaganjaBystnID_BAK", stnIDParameter, samoAktivneParameter);
        }
    
        /// <summary>
        /// Looks up rows by priDobID alone and returns MSWW_P_ZP_GetUlaganjaprIDsByPriDobID_Result
        /// items. Here priDobID is an int, unlike the short stnID used by most methods here.
        /// </summary>
        public virtual ObjectResult<MSWW_P_ZP_GetUlaganjaprIDsByPriDobID_Result> MSWW_P_ZP_GetUlaganjaprIDsByPriDobID(Nullable<int> priDobID)
        {
            var priDobIDParameter = priDobID.HasValue ?
                new ObjectParameter("priDobID", priDobID) :
                new ObjectParameter("priDobID", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<MSWW_P_ZP_GetUlaganjaprIDsByPriDobID_Result>("MSWW_P_ZP_GetUlaganjaprIDsByPriDobID", priDobIDParameter);
        }
    
        /// <summary>
        /// Data comes back through the four ObjectParameter arguments lineCount, maxHVersion,
        /// maxPSTVersion and maxPVersion, not as rows. Each must be built by the caller with the
        /// name the function import expects, for example "lineCount".
        /// </summary>
        public virtual int MSWW_P_ZP_GetUlaganjaVersionsBystnID(Nullable<short> stnID, Nullable<bool> samoAktivne, ObjectParameter lineCount, ObjectParameter maxHVersion, ObjectParameter maxPSTVersion, ObjectParameter maxPVersion)
        {
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));
    
            var samoAktivneParameter = samoAktivne.HasValue ?
                new ObjectParameter("samoAktivne", samoAktivne) :
                new ObjectParameter("samoAktivne", typeof(bool));
    
            // The caller's output parameters are passed on as given after the two inputs built
            // here. After ExecuteFunction returns, their Value properties hold what the procedure
            // wrote, and the int result is only the reported row count.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("MSWW_P_ZP_GetUlaganjaVersionsBystnID", stnIDParameter, samoAktivneParameter, lineCount, maxHVersion, maxPSTVersion, maxPVersion);
        }
    
        /// <summary>
        /// Sends paID, kpID, stnID, incrementQty, logActID and redmodLogID as inputs and returns
        /// korpaLogID through the caller's ObjectParameter. MSWW_P_ZP_UpdateKorpuKolicinu has the
        /// same shape, but its quantity argument is kolicina instead of incrementQty.
        /// </summary>
        public virtual int MSWW_P_ZP_IncrementKorpuKolicinu(Nullable<int> paID, Nullable<short> kpID, Nullable<short> stnID, Nullable<decimal> incrementQty, Nullable<short> logActID, Nullable<int> redmodLogID, ObjectParameter korpaLogID)
        {
            var paIDParameter = paID.HasValue ?
                new ObjectParameter("paID", paID) :
                new ObjectParameter("paID", typeof(int));
    
            var kpIDParameter = kpID.HasValue ?
                new ObjectParameter("kpID", kpID) :
                new ObjectParameter("kpID", typeof(short));
    
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));
    
            // The quantity travels as a decimal. incrementQty = 2.5m sends 2.5, while null sends
            // NULL, which is not the same as sending 0.
            var incrementQtyParameter = incrementQty.HasValue ?
                new ObjectParameter("incrementQty", incrementQty) :
                new ObjectParameter("incrementQty", typeof(decimal));
    
            var logActIDParameter = logActID.HasValue ?
                new ObjectParameter("logActID", logActID) :
                new ObjectParameter("logActID", typeof(short));
    
            var redmodLogIDParameter = redmodLogID.HasValue ?
                new ObjectParameter("redmodLogID", redmodLogID) :
                new ObjectParameter("redmodLogID", typeof(int));
    
            // korpaLogID goes last, after all inputs. Read its Value after the call, because the
            // int this method returns is the row count, not the log id.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("MSWW_P_ZP_IncrementKorpuKolicinu", paIDParameter, kpIDParameter, stnIDParameter, incrementQtyParameter, logActIDParameter, redmodLogIDParameter, korpaLogID);
        }
    
        /// <summary>
        /// Runs MSWW_P_ZP_PopisLinijeZadaciINSERT with popID, artID, adrpolice, kolicina, stnID,
        /// dokLogID and logActID as inputs. popaID comes back through the caller's ObjectParameter.
        /// </summary>
        public virtual int MSWW_P_ZP_PopisLinijeZadaciINSERT(Nullable<int> popID, Nullable<int> artID, string adrpolice, Nullable<decimal> kolicina, Nullable<short> stnID, Nullable<int> dokLogID, Nullable<short> logActID, ObjectParameter popaID)
        {
            var popIDParameter = popID.HasValue ?
                new ObjectParameter("popID", popID) :
                new ObjectParameter("popID", typeof(int));
    
            var artIDParameter = artID.HasValue ?
                new ObjectParameter("artID", artID) :
                new ObjectParameter("artID", typeof(int));
    
            // Strings use a null check instead of HasValue. A null adrpolice goes out as a NULL
            // typed as string, and any non-null string is sent unchanged.
            var adrpoliceParameter = adrpolice != null ?
                new ObjectParameter("adrpolice", adrpolice) :
                new ObjectParameter("adrpolice", typeof(string));
    
            var kolicinaParameter = kolicina.HasValue ?
                new ObjectParameter("kolicina", kolicina) :
                new ObjectParameter("kolicina", typeof(decimal));
    
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));
    
            var dokLogIDParameter = dokLogID.HasValue ?
                new ObjectParameter("dokLogID", dokLogID) :
                new ObjectParameter("dokLogID", typeof(int));
    
            var logActIDParameter = logActID.HasValue ?
                new ObjectParameter("logActID", logActID) :
                new ObjectParameter("logActID", typeof(short));
    
            // Seven built inputs, then the caller's popaID; the int result is the reported row
            // count.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("MSWW_P_ZP_PopisLinijeZadaciINSERT", popIDParameter, artIDParameter, adrpoliceParameter, kolicinaParameter, stnIDParameter, dokLogIDParameter, logActIDParameter, popaID);
        }
    
        /// <summary>
        /// Returns MSWW_P_ZP_PribaviArtikle_Result rows for stnID and samoAktivne.
        /// MSWW_P_ZP_PribaviArtikleVerziju takes the same inputs but yields raw byte arrays.
        /// </summary>
        public virtual ObjectResult<MSWW_P_ZP_PribaviArtikle_Result> MSWW_P_ZP_PribaviArtikle(Nullable<short> stnID, Nullable<bool> samoAktivne)
        {
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));
    
            var samoAktivneParameter = samoAktivne.HasValue ?
                new ObjectParameter("samoAktivne", samoAktivne) :
                new ObjectParameter("samoAktivne", typeof(bool));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<MSWW_P_ZP_PribaviArtikle_Result>("MSWW_P_ZP_PribaviArtikle", stnIDParameter, samoAktivneParameter);
        }
    
        /// <summary>
        /// Uses a primitive element type, so each element of the result is the byte[] value of one
        /// returned row rather than a result object.
        /// </summary>
        public virtual ObjectResult<byte[]> MSWW_P_ZP_PribaviArtikleVerziju(Nullable<short> stnID, Nullable<bool> samoAktivne)
        {
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));
    
            var samoAktivneParameter = samoAktivne.HasValue ?
                new ObjectParameter("samoAktivne", samoAktivne) :
                new ObjectParameter("samoAktivne", typeof(bool));
    
            // Like the other ObjectResult methods, this result can be enumerated once only.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<byte[]>("MSWW_P_ZP_PribaviArtikleVerziju", stnIDParameter, samoAktivneParameter);
        }
    
        /// <summary>
        /// Takes only stnID and declares no result type, so it uses the non-generic
        /// ExecuteFunction. That overload runs the procedure as a non-query, so any rows it selects
        /// are not read and the caller gets just the reported count.
        /// </summary>
        public virtual int MSWW_P_ZP_PribaviArtikleZaPorudzbine(Nullable<short> stnID)
        {
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));
    
            // Returns the provider's row count, not data.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("MSWW_P_ZP_PribaviArtikleZaPorudzbine", stnIDParameter);
        }
    
        /// <summary>
        /// Takes three inputs, stnID, priDobID and samoAktivne, each nullable and each sent as NULL
        /// when empty. It returns MSWW_P_ZP_PribaviArtikleZaUlaganja_Result rows.
        /// </summary>
        public virtual ObjectResult<MSWW_P_ZP_PribaviArtikleZaUlaganja_Result> MSWW_P_ZP_PribaviArtikleZaUlaganja(Nullable<short> stnID, Nullable<int> priDobID, Nullable<bool> samoAktivne)
        {
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));
    
            var priDobIDParameter = priDobID.HasValue ?
                new ObjectParameter("priDobID", priDobID) :
                new ObjectParameter("priDobID", typeof(int));
    
            var samoAktivneParameter = samoAktivne.HasValue ?
                new ObjectParameter("samoAktivne", samoAktivne) :
                new ObjectParameter("samoAktivne", typeof(bool));
    
            // The built parameters are passed in the same order as the method's arguments.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<MSWW_P_ZP_PribaviArtikleZaUlaganja_Result>("MSWW_P_ZP_PribaviArtikleZaUlaganja", stnIDParameter, priDobIDParameter, samoAktivneParameter);
        }
    
        /// <summary>
        /// Returns MSWW_P_ZP_PribaviBarkodove_Result rows for stnID and samoAktivne.
        /// MSWW_P_ZP_PribaviBarkodoveVerziju takes the same inputs and returns byte arrays.
        /// </summary>
        public virtual ObjectResult<MSWW_P_ZP_PribaviBarkodove_Result> MSWW_P_ZP_PribaviBarkodove(Nullable<short> stnID, Nullable<bool> samoAktivne)
        {
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));
    
            var samoAktivneParameter = samoAktivne.HasValue ?
                new ObjectParameter("samoAktivne", samoAktivne) :
                new ObjectParameter("samoAktivne", typeof(bool));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<MSWW_P_ZP_PribaviBarkodove_Result>("MSWW_P_ZP_PribaviBarkodove", stnIDParameter, samoAktivneParameter);
        }
    
        /// <summary>
        /// Like MSWW_P_ZP_PribaviArtikleZaPorudzbine, it takes only stnID and uses the non-generic
        /// ExecuteFunction. Selected rows are not returned to the caller; only the row count is.
        /// </summary>
        public virtual int MSWW_P_ZP_PribaviBarkodovePorudzbina(Nullable<short> stnID)
        {
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("MSWW_P_ZP_PribaviBarkodovePorudzbina", stnIDParameter);
        }
    
        /// <summary>
        /// Looks up by priDobID alone and returns MSWW_P_ZP_PribaviBarkodovePrijema_Result rows. A
        /// null priDobID is sent as a NULL typed as Int32.
        /// </summary>
        public virtual ObjectResult<MSWW_P_ZP_PribaviBarkodovePrijema_Result> MSWW_P_ZP_PribaviBarkodovePrijema(Nullable<int> priDobID)
        {
            var priDobIDParameter = priDobID.HasValue ?
                new ObjectParameter("priDobID", priDobID) :
                new ObjectParameter("priDobID", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<MSWW_P_ZP_PribaviBarkodovePrijema_Result>("MSWW_P_ZP_PribaviBarkodovePrijema", priDobIDParameter);
        }
    
        /// <summary>
        /// Each element is the byte[] value of one row, for the same stnID and samoAktivne inputs
        /// that MSWW_P_ZP_PribaviBarkodove takes.
        /// </summary>
        public virtual ObjectResult<byte[]> MSWW_P_ZP_PribaviBarkodoveVerziju(Nullable<short> stnID, Nullable<bool> samoAktivne)
        {
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));
    
            var samoAktivneParameter = samoAktivne.HasValue ?
                new ObjectParameter("samoAktivne", samoAktivne) :
                new ObjectParameter("samoAktivne", typeof(bool));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<byte[]>("MSWW_P_ZP_PribaviBarkodoveVerziju", stnIDParameter, samoAktivneParameter);
        }
    
        /// <summary>
        /// Takes kpID as a short and returns MSWW_P_ZP_PribaviPripadnostKorpe_Result rows. The same
        /// kpID appears as an input of the two Korpu quantity methods.
        /// </summary>
        public virtual ObjectResult<MSWW_P_ZP_PribaviPripadnostKorpe_Result> MSWW_P_ZP_PribaviPripadnostKorpe(Nullable<short> kpID)
        {
            var kpIDParameter = kpID.HasValue ?
                new ObjectParameter("kpID", kpID) :
                new ObjectParameter("kpID", typeof(short));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<MSWW_P_ZP_PribaviPripadnostKorpe_Result>("MSWW_P_ZP_PribaviPripadnostKorpe", kpIDParameter);
        }
    
        /// <summary>
        /// Sends six inputs: praID, stnID, adrpolice, kolicina, uloziPunuKolicinu and logActID. It
        /// returns przaID, ulozenaKolicina and redmodLogID through caller-built ObjectParameters.
        /// The output name redmodLogID matches the redmodLogID input of
        /// MSWW_P_ZP_IncrementKorpuKolicinu and MSWW_P_ZP_UpdateKorpuKolicinu.
        /// </summary>
        public virtual int MSWW_P_ZP_PrijemiZadaciLinijeINSERT(Nullable<int> praID, Nullable<short> stnID, string adrpolice, Nullable<decimal> kolicina, Nullable<bool> uloziPunuKolicinu, Nullable<short> logActID, ObjectParameter przaID, ObjectParameter ulozenaKolicina, ObjectParameter redmodLogID)
        {
            var praIDParameter = praID.HasValue ?
                new ObjectParameter("praID", praID) :
                new ObjectParameter("praID", typeof(int));
    
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));
    
            var adrpoliceParameter = adrpolice != null ?
                new ObjectParameter("adrpolice", adrpolice) :
                new ObjectParameter("adrpolice", typeof(string));
    
            var kolicinaParameter = kolicina.HasValue ?
                new ObjectParameter("kolicina", kolicina) :
                new ObjectParameter("kolicina", typeof(decimal));
    
            // uloziPunuKolicinu = null is sent as NULL, not as false, so callers wanting false
            // must pass it explicitly.
            var uloziPunuKolicinuParameter = uloziPunuKolicinu.HasValue ?
                new ObjectParameter("uloziPunuKolicinu", uloziPunuKolicinu) :
                new ObjectParameter("uloziPunuKolicinu", typeof(bool));
    
            var logActIDParameter = logActID.HasValue ?
                new ObjectParameter("logActID", logActID) :
                new ObjectParameter("logActID", typeof(short));
    
            // The three outputs follow the six inputs, and their values are readable only after
            // this call returns.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("MSWW_P_ZP_PrijemiZadaciLinijeINSERT", praIDParameter, stnIDParameter, adrpoliceParameter, kolicinaParameter, uloziPunuKolicinuParameter, logActIDParameter, przaID, ulozenaKolicina, redmodLogID);
        }
    
        /// <summary>
        /// Has the same inputs after the first, and the same four outputs (ulozenoOK, przaID,
        /// ulozenaKolicina, ulozenVisak), as MSWW_P_ZP_PrijemiZadaciLinijeINSERTBypriDobID. It
        /// differs only in taking the string brojIsporukeDob where that method takes the int
        /// priDobID.
        /// </summary>
        public virtual int MSWW_P_ZP_PrijemiZadaciLinijeINSERTByBrIspDob(string brojIsporukeDob, Nullable<int> artID, Nullable<short> stnID, string adrpolice, Nullable<decimal> kolicina, Nullable<bool> uloziVisak, Nullable<short> logActID, ObjectParameter ulozenoOK, ObjectParameter przaID, ObjectParameter ulozenaKolicina, ObjectParameter ulozenVisak)
        {
            // A null brojIsporukeDob becomes a NULL typed as string; any other string is passed as
            // it is.
            var brojIsporukeDobParameter = brojIsporukeDob != null ?
                new ObjectParameter("brojIsporukeDob", brojIsporukeDob) :
                new ObjectParameter("brojIsporukeDob", typeof(string));
    
            var artIDParameter = artID.HasValue ?
                new ObjectParameter("artID", artID) :
                new ObjectParameter("artID", typeof(int));
    
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));
    
            var adrpoliceParameter = adrpolice != null ?
                new ObjectParameter("adrpolice", adrpolice) :
                new ObjectParameter("adrpolice", typeof(string));
    
            var kolicinaParameter = kolicina.HasValue ?
                new ObjectParameter("kolicina", kolicina) :
                new ObjectParameter("kolicina", typeof(decimal));
    
            // uloziVisak null goes out as NULL, distinct from false.
            var uloziVisakParameter = uloziVisak.HasValue ?
                new ObjectParameter("uloziVisak", uloziVisak) :
                new ObjectParameter("uloziVisak", typeof(bool));
    
            var logActIDParameter = logActID.HasValue ?
                new ObjectParameter("logActID", logActID) :
                new ObjectParameter("logActID", typeof(short));
    
            // The four caller outputs come last; ulozenoOK, przaID, ulozenaKolicina and
            // ulozenVisak are filled once the command completes.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("MSWW_P_ZP_PrijemiZadaciLinijeINSERTByBrIspDob", brojIsporukeDobParameter, artIDParameter, stnIDParameter, adrpoliceParameter, kolicinaParameter, uloziVisakParameter, logActIDParameter, ulozenoOK, przaID, ulozenaKolicina, ulozenVisak);
        }
    
        /// <summary>
        /// The priDobID counterpart of MSWW_P_ZP_PrijemiZadaciLinijeINSERTByBrIspDob. It builds the
        /// same six trailing inputs and passes the same four outputs.
        /// </summary>
        public virtual int MSWW_P_ZP_PrijemiZadaciLinijeINSERTBypriDobID(Nullable<int> priDobID, Nullable<int> artID, Nullable<short> stnID, string adrpolice, Nullable<decimal> kolicina, Nullable<bool> uloziVisak, Nullable<short> logActID, ObjectParameter ulozenoOK, ObjectParameter przaID, ObjectParameter ulozenaKolicina, ObjectParameter ulozenVisak)
        {
            var priDobIDParameter = priDobID.HasValue ?
                new ObjectParameter("priDobID", priDobID) :
                new ObjectParameter("priDobID", typeof(int));
    
            var artIDParameter = artID.HasValue ?
                new ObjectParameter("artID", artID) :
                new ObjectParameter("artID", typeof(int));
    
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));
    
            var adrpoliceParameter = adrpolice != null ?
                new ObjectParameter("adrpolice", adrpolice) :
                new ObjectParameter("adrpolice", typeof(string));
    
            var kolicinaParameter = kolicina.HasValue ?
                new ObjectParameter("kolicina", kolicina) :
                new ObjectParameter("kolicina", typeof(decimal));
    
            var uloziVisakParameter = uloziVisak.HasValue ?
                new ObjectParameter("uloziVisak", uloziVisak) :
                new ObjectParameter("uloziVisak", typeof(bool));
    
            var logActIDParameter = logActID.HasValue ?
                new ObjectParameter("logActID", logActID) :
                new ObjectParameter("logActID", typeof(short));
    
            // Returns the reported row count; the results of the procedure are in the four output
            // parameters.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("MSWW_P_ZP_PrijemiZadaciLinijeINSERTBypriDobID", priDobIDParameter, artIDParameter, stnIDParameter, adrpoliceParameter, kolicinaParameter, uloziVisakParameter, logActIDParameter, ulozenoOK, przaID, ulozenaKolicina, ulozenVisak);
        }
    
        /// <summary>
        /// Same inputs as MSWW_P_ZP_IncrementKorpuKolicinu except that the quantity is named
        /// kolicina; korpaLogID is again returned through the caller's ObjectParameter.
        /// </summary>
        public virtual int MSWW_P_ZP_UpdateKorpuKolicinu(Nullable<int> paID, Nullable<short> kpID, Nullable<short> stnID, Nullable<decimal> kolicina, Nullable<short> logActID, Nullable<int> redmodLogID, ObjectParameter korpaLogID)
        {
            var paIDParameter = paID.HasValue ?
                new ObjectParameter("paID", paID) :
                new ObjectParameter("paID", typeof(int));
    
            var kpIDParameter = kpID.HasValue ?
                new ObjectParameter("kpID", kpID) :
                new ObjectParameter("kpID", typeof(short));
    
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));
    
            var kolicinaParameter = kolicina.HasValue ?
                new ObjectParameter("kolicina", kolicina) :
                new ObjectParameter("kolicina", typeof(decimal));
    
            var logActIDParameter = logActID.HasValue ?
                new ObjectParameter("logActID", logActID) :
                new ObjectParameter("logActID", typeof(short));
    
            var redmodLogIDParameter = redmodLogID.HasValue ?
                new ObjectParameter("redmodLogID", redmodLogID) :
                new ObjectParameter("redmodLogID", typeof(int));
    
            // The output korpaLogID follows the six inputs; the int result is the row count, not
            // the id.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("MSWW_P_ZP_UpdateKorpuKolicinu", paIDParameter, kpIDParameter, stnIDParameter, kolicinaParameter, logActIDParameter, redmodLogIDParameter, korpaLogID);
        }
    
        /// <summary>
        /// Sends paID, kolicina, dokLogID and logActID as inputs. redmodLogID is an output here,
        /// written into the caller's ObjectParameter, while the two Korpu quantity methods take
        /// redmodLogID as an input.
        /// </summary>
        public virtual int MSWW_P_ZP_UpdatePikirano(Nullable<int> paID, Nullable<decimal> kolicina, Nullable<int> dokLogID, Nullable<short> logActID, ObjectParameter redmodLogID)
        {
            var paIDParameter = paID.HasValue ?
                new ObjectParameter("paID", paID) :
                new ObjectParameter("paID", typeof(int));
    
            var kolicinaParameter = kolicina.HasValue ?
                new ObjectParameter("kolicina", kolicina) :
                new ObjectParameter("kolicina", typeof(decimal));
    
            var dokLogIDParameter = dokLogID.HasValue ?
                new ObjectParameter("dokLogID", dokLogID) :
                new ObjectParameter("dokLogID", typeof(int));
    
            var logActIDParameter = logActID.HasValue ?
                new ObjectParameter("logActID", logActID) :
                new ObjectParameter("logActID", typeof(short));
    
            // After the call, read redmodLogID.Value from the parameter the caller passed in.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("MSWW_P_ZP_UpdatePikirano", paIDParameter, kolicinaParameter, dokLogIDParameter, logActIDParameter, redmodLogID);
        }
    
        /// <summary>
        /// Takes stnID as a short and zstID as a byte. Because zstID is typed byte, only values
        /// from 0 to 255 can be passed; null sends a NULL typed as Byte.
        /// </summary>
        public virtual int MSWW_P_ZP_UpdateStatusLinijeZadatakaBypIDs(Nullable<short> stnID, Nullable<byte> zstID)
        {
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));
    
            var zstIDParameter = zstID.HasValue ?
                new ObjectParameter("zstID", zstID) :
                new ObjectParameter("zstID", typeof(byte));
    
            // No rows or outputs come back; the result is only the reported row count.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("MSWW_P_ZP_UpdateStatusLinijeZadatakaBypIDs", stnIDParameter, zstIDParameter);
        }

        /// <summary>
        /// Runs pNAV_mp_ARTIKAL_INSERT with a single string no, sent as a NULL typed as string when
        /// it is null.
        /// </summary>
        public virtual int pNAV_mp_ARTIKAL_INSERT(string no)
        {
            var noParameter = no != null ?
                new ObjectParameter("no", no) :
                new ObjectParameter("no", typeof(string));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("pNAV_mp_ARTIKAL_INSERT", noParameter);
        }

        /// <summary>
        /// Has the same single string argument as pNAV_mp_ARTIKAL_INSERT and differs only in the
        /// function name it calls. Passing a value to the wrong one of the two compiles without
        /// complaint.
        /// </summary>
        public virtual int pNAV_mp_ARTIKAL_UPDATE(string no)
        {
            var noParameter = no != null ?
                new ObjectParameter("no", no) :
                new ObjectParameter("no", typeof(string));

            // Returns the row count the provider reports for pNAV_mp_ARTIKAL_UPDATE.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("pNAV_mp_ARTIKAL_UPDATE", noParameter);
        }
    }
}
