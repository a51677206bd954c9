/*
 * Exposes database routines to the rest of the program as typed methods on the SELVARO DbContext,
 * one method per routine. Each method turns its arguments into named ObjectParameter values and
 * passes the routine name and those parameters to ExecuteFunction on the underlying ObjectContext.
 * Methods that change data return the int that ExecuteFunction gives back. Some of them also pass
 * caller-made ObjectParameter objects through unchanged, so the routine can fill them as outputs.
 * Report methods return an ObjectResult, either of a result class or of byte arrays, which the
 * caller enumerates. These methods keep no state of their own beyond the context they run on.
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
        /// Runs PrijemLinija_UPDATE with six input values. artID and jmID are ObjectParameter
        /// objects that the caller creates and passes in as they are. After the call returns, their
        /// Value holds whatever the routine wrote to them.
        /// </summary>
        public virtual int PrijemLinija_UPDATE(Nullable<int> praID, Nullable<int> prID, Nullable<int> line_No_, string no_, Nullable<decimal> qty_to_Receive, string unit_of_Measure_Code, ObjectParameter artID, ObjectParameter jmID)
        {
            // Every nullable argument in this file follows this pattern. A present value becomes a
            // parameter that carries the value. A missing value becomes a parameter that carries
            // only its CLR type, so the routine receives NULL. For example, praID = 7 gives a
            // praID parameter with value 7, while praID = null gives an int-typed parameter with
            // no value.
            var praIDParameter = praID.HasValue ?
                new ObjectParameter("praID", praID) :
                new ObjectParameter("praID", typeof(int));

            // Each argument gets its own check, so any mix of present and missing values is
            // allowed. For example, (7, null, …) sends praID 7 and a NULL prID.
            var prIDParameter = prID.HasValue ?
                new ObjectParameter("prID", prID) :
                new ObjectParameter("prID", typeof(int));

            // The routine binds to the name given to ObjectParameter, here "Line_No_", not to the
            // C# argument name. These strings must keep matching the model's function import.
            var line_No_Parameter = line_No_.HasValue ?
                new ObjectParameter("Line_No_", line_No_) :
                new ObjectParameter("Line_No_", typeof(int));

            // Reference arguments use a null check instead of HasValue. Only null becomes NULL.
            // Any other string, even a blank one, is sent as given.
            var no_Parameter = no_ != null ?
                new ObjectParameter("No_", no_) :
                new ObjectParameter("No_", typeof(string));

            // Qty_to_Receive travels as a decimal. Nothing here rounds it or checks its sign, so
            // the routine's own column precision decides what is stored.
            var qty_to_ReceiveParameter = qty_to_Receive.HasValue ?
                new ObjectParameter("Qty_to_Receive", qty_to_Receive) :
                new ObjectParameter("Qty_to_Receive", typeof(decimal));

            // Unit_of_Measure_Code follows the same null-to-NULL rule as No_.
            var unit_of_Measure_CodeParameter = unit_of_Measure_Code != null ?
                new ObjectParameter("Unit_of_Measure_Code", unit_of_Measure_Code) :
                new ObjectParameter("Unit_of_Measure_Code", typeof(string));

            // The caller's artID and jmID objects go last, untouched. The int returned is what
            // ExecuteFunction reports for a routine with no result set: the affected-row count as
            // the database reports it.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("PrijemLinija_UPDATE", praIDParameter, prIDParameter, line_No_Parameter, no_Parameter, qty_to_ReceiveParameter, unit_of_Measure_CodeParameter, artID, jmID);
        }

        /// <summary>
        /// Takes only prID. A null prID is sent as a typed NULL, so what happens then is up to the
        /// routine.
        /// </summary>
        public virtual int PrijemSignal_DELETE(Nullable<int> prID)
        {
            var prIDParameter = prID.HasValue ?
                new ObjectParameter("prID", prID) :
                new ObjectParameter("prID", typeof(int));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("PrijemSignal_DELETE", prIDParameter);
        }

        /// <summary>
        /// PrijemSignal_START and PrijemSignal_FINISHED have this same shape and differ only in the
        /// routine name string. Both accept one int prID, so a mistyped name would silently call a
        /// different routine.
        /// </summary>
        public virtual int PrijemSignal_FINISHED(Nullable<int> prID)
        {
            var prIDParameter = prID.HasValue ?
                new ObjectParameter("prID", prID) :
                new ObjectParameter("prID", typeof(int));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("PrijemSignal_FINISHED", prIDParameter);
        }

        /// <summary>
        /// brojPrijema is the only input. prID is an output object that the caller creates before
        /// the call and reads after it. It uses the same name, prID, that the SELECT, START,
        /// FINISHED, UPDATE and DELETE methods here take as input.
        /// </summary>
        public virtual int PrijemSignal_INSERT(string brojPrijema, ObjectParameter prID)
        {
            var brojPrijemaParameter = brojPrijema != null ?
                new ObjectParameter("brojPrijema", brojPrijema) :
                new ObjectParameter("brojPrijema", typeof(string));

            // The caller's prID object is passed as is, so the caller decides its name and type.
            // Both must fit the routine's output parameter.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("PrijemSignal_INSERT", brojPrijemaParameter, prID);
        }

        /// <summary>
        /// Returns rows as PrijemSignal_SELECT_Result objects. An ObjectResult can be enumerated
        /// only once, so a caller that needs the rows twice should copy them first, for example
        /// with ToList.
        /// </summary>
        public virtual ObjectResult<PrijemSignal_SELECT_Result> PrijemSignal_SELECT(Nullable<int> prID)
        {
            var prIDParameter = prID.HasValue ?
                new ObjectParameter("prID", prID) :
                new ObjectParameter("prID", typeof(int));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<PrijemSignal_SELECT_Result>("PrijemSignal_SELECT", prIDParameter);
        }

        /// <summary>
        /// Looks rows up by the No string instead of by prID. The parameter name here is "No",
        /// while PrijemLinija_UPDATE sends "No_". Each must match its own routine.
        /// </summary>
        public virtual ObjectResult<PrijemSignal_SELECTbyNo_Result> PrijemSignal_SELECTbyNo(string no)
        {
            var noParameter = no != null ?
                new ObjectParameter("No", no) :
                new ObjectParameter("No", typeof(string));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<PrijemSignal_SELECTbyNo_Result>("PrijemSignal_SELECTbyNo", noParameter);
        }

        /// <summary>
        /// Same single-key shape as PrijemSignal_FINISHED and PrijemSignal_DELETE, calling
        /// PrijemSignal_START.
        /// </summary>
        public virtual int PrijemSignal_START(Nullable<int> prID)
        {
            var prIDParameter = prID.HasValue ?
                new ObjectParameter("prID", prID) :
                new ObjectParameter("prID", typeof(int));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("PrijemSignal_START", prIDParameter);
        }

        /// <summary>
        /// Updates by prID. stID is a byte, so it holds 0 to 255, and any wider value must be
        /// narrowed by the caller before the call.
        /// </summary>
        public virtual int PrijemSignal_UPDATE(Nullable<int> prID, string brojPrijema, Nullable<byte> stID)
        {
            var prIDParameter = prID.HasValue ?
                new ObjectParameter("prID", prID) :
                new ObjectParameter("prID", typeof(int));

            // brojPrijema is checked on its own. With brojPrijema null and stID 2, the routine
            // gets NULL in that slot and 2 for stID.
            var brojPrijemaParameter = brojPrijema != null ?
                new ObjectParameter("brojPrijema", brojPrijema) :
                new ObjectParameter("brojPrijema", typeof(string));

            var stIDParameter = stID.HasValue ?
                new ObjectParameter("stID", stID) :
                new ObjectParameter("stID", typeof(byte));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("PrijemSignal_UPDATE", prIDParameter, brojPrijemaParameter, stIDParameter);
        }

        /// <summary>
        /// Three inputs and no outputs. stnID is a short here and in the report methods that take
        /// it.
        /// </summary>
        public virtual int StationNameChange(Nullable<short> stnID, string computerName, string nazivStanice)
        {
            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));

            // computerName and nazivStanice each become NULL only when null. This method does not
            // trim or compare them.
            var computerNameParameter = computerName != null ?
                new ObjectParameter("computerName", computerName) :
                new ObjectParameter("computerName", typeof(string));

            var nazivStaniceParameter = nazivStanice != null ?
                new ObjectParameter("nazivStanice", nazivStanice) :
                new ObjectParameter("nazivStanice", typeof(string));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("StationNameChange", stnIDParameter, computerNameParameter, nazivStaniceParameter);
        }

        /// <summary>
        /// newlogin, newpass and newime go to the routine exactly as given, with no trimming or
        /// checks here. uID is sent as an int.
        /// </summary>
        public virtual int UserEdit(string newlogin, string newpass, string newime, Nullable<int> uID)
        {
            var newloginParameter = newlogin != null ?
                new ObjectParameter("newlogin", newlogin) :
                new ObjectParameter("newlogin", typeof(string));

            var newpassParameter = newpass != null ?
                new ObjectParameter("newpass", newpass) :
                new ObjectParameter("newpass", typeof(string));

            var newimeParameter = newime != null ?
                new ObjectParameter("newime", newime) :
                new ObjectParameter("newime", typeof(string));

            // A null uID reaches the routine as NULL. The return value is the affected-row count
            // that ExecuteFunction reports.
            var uIDParameter = uID.HasValue ?
                new ObjectParameter("uID", uID) :
                new ObjectParameter("uID", typeof(int));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("UserEdit", newloginParameter, newpassParameter, newimeParameter, uIDParameter);
        }

        /// <summary>
        /// IDSTN is a Guid that the caller supplies; this method does not create one, so null sends
        /// NULL. stnID is an output object that the caller supplies and reads after the call.
        /// StationNameChange takes an input under the same name as a short.
        /// </summary>
        public virtual int ZavediNovuStanicu(Nullable<System.Guid> iDSTN, string computerName, string nazivStanice, Nullable<byte> sttpID, ObjectParameter stnID)
        {
            var iDSTNParameter = iDSTN.HasValue ?
                new ObjectParameter("IDSTN", iDSTN) :
                new ObjectParameter("IDSTN", typeof(System.Guid));

            var computerNameParameter = computerName != null ?
                new ObjectParameter("computerName", computerName) :
                new ObjectParameter("computerName", typeof(string));

            var nazivStaniceParameter = nazivStanice != null ?
                new ObjectParameter("nazivStanice", nazivStanice) :
                new ObjectParameter("nazivStanice", typeof(string));

            // sttpID is a byte here but a short in SELVARO_REP_StaniceStanjeSummary. A value
            // passed to both methods must therefore fit in 0 to 255.
            var sttpIDParameter = sttpID.HasValue ?
                new ObjectParameter("sttpID", sttpID) :
                new ObjectParameter("sttpID", typeof(byte));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("ZavediNovuStanicu", iDSTNParameter, computerNameParameter, nazivStaniceParameter, sttpIDParameter, stnID);
        }

        /// <summary>
        /// The DPD report methods all take logActID as a short and stmodLogID as an int. Either may
        /// be null and is then sent as NULL, leaving the routine to decide how to treat the missing
        /// filter.
        /// </summary>
        public virtual ObjectResult<SELVARO_REP_DPD_Cekeri_SUM_Izdavanje_Result> SELVARO_REP_DPD_Cekeri_SUM_Izdavanje(Nullable<short> logActID, Nullable<int> stmodLogID)
        {
            var logActIDParameter = logActID.HasValue ?
                new ObjectParameter("logActID", logActID) :
                new ObjectParameter("logActID", typeof(short));

            var stmodLogIDParameter = stmodLogID.HasValue ?
                new ObjectParameter("stmodLogID", stmodLogID) :
                new ObjectParameter("stmodLogID", typeof(int));

            // Returns the routine's rows typed as the result class. Reading goes through an open
            // data reader, so the context must stay alive until enumeration ends.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SELVARO_REP_DPD_Cekeri_SUM_Izdavanje_Result>("SELVARO_REP_DPD_Cekeri_SUM_Izdavanje", logActIDParameter, stmodLogIDParameter);
        }

        /// <summary>
        /// Same two parameters and null handling as the Izdavanje method above, with a separate
        /// routine and result type.
        /// </summary>
        public virtual ObjectResult<SELVARO_REP_DPD_Cekeri_SUM_Prijem_Result> SELVARO_REP_DPD_Cekeri_SUM_Prijem(Nullable<short> logActID, Nullable<int> stmodLogID)
        {
            var logActIDParameter = logActID.HasValue ?
                new ObjectParameter("logActID", logActID) :
                new ObjectParameter("logActID", typeof(short));

            var stmodLogIDParameter = stmodLogID.HasValue ?
                new ObjectParameter("stmodLogID", stmodLogID) :
                new ObjectParameter("stmodLogID", typeof(int));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SELVARO_REP_DPD_Cekeri_SUM_Prijem_Result>("SELVARO_REP_DPD_Cekeri_SUM_Prijem", logActIDParameter, stmodLogIDParameter);
        }

        /// <summary>
        /// Returns each row's value as a byte array rather than as a result class. The parameter
        /// name is spelled "stmodlogID" here, unlike "stmodLogID" in the other DPD methods, and
        /// each ObjectParameter name must match the model's own spelling.
        /// </summary>
        public virtual ObjectResult<byte[]> SELVARO_REP_DPD_version_by_stmodlogID(Nullable<int> stmodlogID)
        {
            var stmodlogIDParameter = stmodlogID.HasValue ?
                new ObjectParameter("stmodlogID", stmodlogID) :
                new ObjectParameter("stmodlogID", typeof(int));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<byte[]>("SELVARO_REP_DPD_version_by_stmodlogID", stmodlogIDParameter);
        }

        /// <summary>
        /// Both filters are shorts. With both null, the routine receives two NULLs.
        /// </summary>
        public virtual ObjectResult<SELVARO_REP_StaniceStanjeSummary_Result> SELVARO_REP_StaniceStanjeSummary(Nullable<short> sttpID, Nullable<short> privID)
        {
            var sttpIDParameter = sttpID.HasValue ?
                new ObjectParameter("sttpID", sttpID) :
                new ObjectParameter("sttpID", typeof(short));

            var privIDParameter = privID.HasValue ?
                new ObjectParameter("privID", privID) :
                new ObjectParameter("privID", typeof(short));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SELVARO_REP_StaniceStanjeSummary_Result>("SELVARO_REP_StaniceStanjeSummary", sttpIDParameter, privIDParameter);
        }

        /// <summary>
        /// Both dates pass as DateTime values as they stand. There is no time-zone conversion and
        /// no check that startDate comes before endDate. For example, a startDate later than
        /// endDate reaches the routine unchanged.
        /// </summary>
        public virtual ObjectResult<SELVARO_REP_SUM_Cekeri_Result> SELVARO_REP_SUM_Cekeri(Nullable<short> uID, Nullable<System.DateTime> startDate, Nullable<System.DateTime> endDate, Nullable<short> logApModID)
        {
            var uIDParameter = uID.HasValue ?
                new ObjectParameter("uID", uID) :
                new ObjectParameter("uID", typeof(short));

            var startDateParameter = startDate.HasValue ?
                new ObjectParameter("startDate", startDate) :
                new ObjectParameter("startDate", typeof(System.DateTime));

            var endDateParameter = endDate.HasValue ?
                new ObjectParameter("endDate", endDate) :
                new ObjectParameter("endDate", typeof(System.DateTime));

            // logApModID is a short. When it is null, the routine gets NULL while the user and
            // date filters still apply as sent.
            var logApModIDParameter = logApModID.HasValue ?
                new ObjectParameter("logApModID", logApModID) :
                new ObjectParameter("logApModID", typeof(short));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SELVARO_REP_SUM_Cekeri_Result>("SELVARO_REP_SUM_Cekeri", uIDParameter, startDateParameter, endDateParameter, logApModIDParameter);
        }

        /// <summary>
        /// Picker totals. It has the same parameter shape and null handling as SELVARO_REP_SUM_Cekeri.
        /// </summary>
        public virtual ObjectResult<SELVARO_REP_SUM_Pikeri_Result> SELVARO_REP_SUM_Pikeri(Nullable<short> uID, Nullable<System.DateTime> startDate, Nullable<System.DateTime> endDate, Nullable<short> logApModID)
        {
            // These four parameters are built in place rather than shared with
            // SELVARO_REP_SUM_Cekeri. A change to that method's parameters must be repeated here
            // to keep the two alike.
            var uIDParameter = uID.HasValue ?
                new ObjectParameter("uID", uID) :
                new ObjectParameter("uID", typeof(short));

            var startDateParameter = startDate.HasValue ?
                new ObjectParameter("startDate", startDate) :
                new ObjectParameter("startDate", typeof(System.DateTime));

            var endDateParameter = endDate.HasValue ?
                new ObjectParameter("endDate", endDate) :
                new ObjectParameter("endDate", typeof(System.DateTime));

            var logApModIDParameter = logApModID.HasValue ?
                new ObjectParameter("logApModID", logApModID) :
                new ObjectParameter("logApModID", typeof(short));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SELVARO_REP_SUM_Pikeri_Result>("SELVARO_REP_SUM_Pikeri", uIDParameter, startDateParameter, endDateParameter, logApModIDParameter);
        }

        /// <summary>
        /// dokLogIDs is a single string passed whole. This method does not split or parse it, so
        /// whatever format it carries is read by the routine.
        /// </summary>
        public virtual ObjectResult<SELVARO_REP_DML_Cekeri_SUM_Izdavanje_Result> SELVARO_REP_DML_Cekeri_SUM_Izdavanje(string dokLogIDs)
        {
            var dokLogIDsParameter = dokLogIDs != null ?
                new ObjectParameter("dokLogIDs", dokLogIDs) :
                new ObjectParameter("dokLogIDs", typeof(string));

            // The Izdavanje SUM routine takes only dokLogIDs. The Cekeri Prijem SUM method further
            // down also takes stnID.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SELVARO_REP_DML_Cekeri_SUM_Izdavanje_Result>("SELVARO_REP_DML_Cekeri_SUM_Izdavanje", dokLogIDsParameter);
        }

        public virtual ObjectResult<SELVARO_REP_DML_Cekeri_TOTAL_Prijem_Result> SELVARO_REP_DML_Cekeri_TOTAL_Prijem(string dokLogIDs)
        {
            var dokLogIDsParameter = dokLogIDs != null ?
                new ObjectParameter("dokLogIDs", dokLogIDs) :
                new ObjectParameter("dokLogIDs", typeof(string));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SELVARO_REP_DML_Cekeri_TOTAL_Prijem_Result>("SELVARO_REP_DML_Cekeri_TOTAL_Prijem", dokLogIDsParameter);
        }

        /// <summary>
        /// Takes no arguments, so ExecuteFunction gets only the routine name and the result type.
        /// </summary>
        public virtual ObjectResult<SELVARO_REP_PromeneListeStanica_Result> SELVARO_REP_PromeneListeStanica()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SELVARO_REP_PromeneListeStanica_Result>("SELVARO_REP_PromeneListeStanica");
        }

        /// <summary>
        /// Like SELVARO_REP_DPD_version_by_stmodlogID, each row comes back as a byte array. Here
        /// the filter is the dokLogIDs string instead of an int.
        /// </summary>
        public virtual ObjectResult<byte[]> SELVARO_REP_DML_MAXv(string dokLogIDs)
        {
            var dokLogIDsParameter = dokLogIDs != null ?
                new ObjectParameter("dokLogIDs", dokLogIDs) :
                new ObjectParameter("dokLogIDs", typeof(string));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<byte[]>("SELVARO_REP_DML_MAXv", dokLogIDsParameter);
        }

        /// <summary>
        /// The three DPD Pikeri methods that follow mirror the DPD Cekeri ones. Each calls a
        /// separate routine with logActID as a short and stmodLogID as an int.
        /// </summary>
        public virtual ObjectResult<SELVARO_REP_DPD_Pikeri_SUM_Odvajanje_Result> SELVARO_REP_DPD_Pikeri_SUM_Odvajanje(Nullable<short> logActID, Nullable<int> stmodLogID)
        {
            var logActIDParameter = logActID.HasValue ?
                new ObjectParameter("logActID", logActID) :
                new ObjectParameter("logActID", typeof(short));

            var stmodLogIDParameter = stmodLogID.HasValue ?
                new ObjectParameter("stmodLogID", stmodLogID) :
                new ObjectParameter("stmodLogID", typeof(int));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SELVARO_REP_DPD_Pikeri_SUM_Odvajanje_Result>("SELVARO_REP_DPD_Pikeri_SUM_Odvajanje", logActIDParameter, stmodLogIDParameter);
        }

        public virtual ObjectResult<SELVARO_REP_DPD_Pikeri_SUM_Ulaganje_Result> SELVARO_REP_DPD_Pikeri_SUM_Ulaganje(Nullable<short> logActID, Nullable<int> stmodLogID)
        {
            var logActIDParameter = logActID.HasValue ?
                new ObjectParameter("logActID", logActID) :
                new ObjectParameter("logActID", typeof(short));

            var stmodLogIDParameter = stmodLogID.HasValue ?
                new ObjectParameter("stmodLogID", stmodLogID) :
                new ObjectParameter("stmodLogID", typeof(int));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SELVARO_REP_DPD_Pikeri_SUM_Ulaganje_Result>("SELVARO_REP_DPD_Pikeri_SUM_Ulaganje", logActIDParameter, stmodLogIDParameter);
        }

        public virtual ObjectResult<SELVARO_REP_DPD_Pikeri_SUM_Popis_Result> SELVARO_REP_DPD_Pikeri_SUM_Popis(Nullable<short> logActID, Nullable<int> stmodLogID)
        {
            var logActIDParameter = logActID.HasValue ?
                new ObjectParameter("logActID", logActID) :
                new ObjectParameter("logActID", typeof(short));

            var stmodLogIDParameter = stmodLogID.HasValue ?
                new ObjectParameter("stmodLogID", stmodLogID) :
                new ObjectParameter("stmodLogID", typeof(int));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SELVARO_REP_DPD_Pikeri_SUM_Popis_Result>("SELVARO_REP_DPD_Pikeri_SUM_Popis", logActIDParameter, stmodLogIDParameter);
        }

        /// <summary>
        /// Takes only dokLogIDs, while the Ulaganje and Popis SUM variants below also take stnID.
        /// </summary>
        public virtual ObjectResult<SELVARO_REP_DML_Pikeri_SUM_Odvajanje_Result> SELVARO_REP_DML_Pikeri_SUM_Odvajanje(string dokLogIDs)
        {
            var dokLogIDsParameter = dokLogIDs != null ?
                new ObjectParameter("dokLogIDs", dokLogIDs) :
                new ObjectParameter("dokLogIDs", typeof(string));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SELVARO_REP_DML_Pikeri_SUM_Odvajanje_Result>("SELVARO_REP_DML_Pikeri_SUM_Odvajanje", dokLogIDsParameter);
        }

        /// <summary>
        /// stnID is optional. A null value sends NULL next to the dokLogIDs string, while a value
        /// such as 3 sends stnID 3.
        /// </summary>
        public virtual ObjectResult<SELVARO_REP_DML_Pikeri_SUM_Ulaganje_Result> SELVARO_REP_DML_Pikeri_SUM_Ulaganje(string dokLogIDs, Nullable<short> stnID)
        {
            var dokLogIDsParameter = dokLogIDs != null ?
                new ObjectParameter("dokLogIDs", dokLogIDs) :
                new ObjectParameter("dokLogIDs", typeof(string));

            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SELVARO_REP_DML_Pikeri_SUM_Ulaganje_Result>("SELVARO_REP_DML_Pikeri_SUM_Ulaganje", dokLogIDsParameter, stnIDParameter);
        }

        public virtual ObjectResult<SELVARO_REP_DML_Pikeri_TOTAL_Prijem_Result> SELVARO_REP_DML_Pikeri_TOTAL_Prijem(string dokLogIDs)
        {
            var dokLogIDsParameter = dokLogIDs != null ?
                new ObjectParameter("dokLogIDs", dokLogIDs) :
                new ObjectParameter("dokLogIDs", typeof(string));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SELVARO_REP_DML_Pikeri_TOTAL_Prijem_Result>("SELVARO_REP_DML_Pikeri_TOTAL_Prijem", dokLogIDsParameter);
        }

        /// <summary>
        /// It takes the same dokLogIDs string and optional stnID as
        /// SELVARO_REP_DML_Pikeri_SUM_Ulaganje.
        /// </summary>
        public virtual ObjectResult<SELVARO_REP_DML_Pikeri_SUM_Popis_Result> SELVARO_REP_DML_Pikeri_SUM_Popis(string dokLogIDs, Nullable<short> stnID)
        {
            // A null dokLogIDs and a null stnID each reach the routine as NULL, through their own
            // separate checks.
            var dokLogIDsParameter = dokLogIDs != null ?
                new ObjectParameter("dokLogIDs", dokLogIDs) :
                new ObjectParameter("dokLogIDs", typeof(string));

            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SELVARO_REP_DML_Pikeri_SUM_Popis_Result>("SELVARO_REP_DML_Pikeri_SUM_Popis", dokLogIDsParameter, stnIDParameter);
        }

        /// <summary>
        /// The TOTAL variants take only dokLogIDs, unlike the Ulaganje, Popis and Cekeri Prijem SUM
        /// variants, which add stnID.
        /// </summary>
        public virtual ObjectResult<SELVARO_REP_DML_Pikeri_TOTAL_Popis_Result> SELVARO_REP_DML_Pikeri_TOTAL_Popis(string dokLogIDs)
        {
            var dokLogIDsParameter = dokLogIDs != null ?
                new ObjectParameter("dokLogIDs", dokLogIDs) :
                new ObjectParameter("dokLogIDs", typeof(string));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SELVARO_REP_DML_Pikeri_TOTAL_Popis_Result>("SELVARO_REP_DML_Pikeri_TOTAL_Popis", dokLogIDsParameter);
        }

        /// <summary>
        /// Shares the two-parameter shape of the Pikeri SUM Ulaganje and Popis methods, but calls
        /// the Cekeri Prijem routine and returns its own result type.
        /// </summary>
        public virtual ObjectResult<SELVARO_REP_DML_Cekeri_SUM_Prijem_Result> SELVARO_REP_DML_Cekeri_SUM_Prijem(string dokLogIDs, Nullable<short> stnID)
        {
            var dokLogIDsParameter = dokLogIDs != null ?
                new ObjectParameter("dokLogIDs", dokLogIDs) :
                new ObjectParameter("dokLogIDs", typeof(string));

            var stnIDParameter = stnID.HasValue ?
                new ObjectParameter("stnID", stnID) :
                new ObjectParameter("stnID", typeof(short));

            // As with every report here, the returned ObjectResult can be read once, and only
            // while this context is still open.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SELVARO_REP_DML_Cekeri_SUM_Prijem_Result>("SELVARO_REP_DML_Cekeri_SUM_Prijem", dokLogIDsParameter, stnIDParameter);
        }
    }
}
