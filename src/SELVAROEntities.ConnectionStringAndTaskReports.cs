/*
 * Adds to the SELVAROEntities DbContext three stored-function wrappers that return typed rows, two
 * that return an int, and a constructor that takes a connection string. Each wrapper turns every
 * argument into an ObjectParameter named after the function's parameter and then calls
 * ExecuteFunction on the ObjectContext behind the DbContext. The typed wrappers return an
 * ObjectResult, which can be enumerated only once, so callers that need the rows more than once
 * must copy them first, for example with ToList.
 */
using System;
using System.Data.Entity;
using SolviTec;

namespace SolviTec
{
    public partial class SELVAROEntities : DbContext
    {
        /// <summary>
        /// A null argument still yields a parameter: ObjectParameter(name, typeof(T)) is typed but
        /// has no value, so it is sent as a database null rather than left out. For example,
        /// calling with (true, null, d) sends samoAktivni = true, a null startDate and endDate = d.
        /// </summary>
        public virtual System.Data.Entity.Core.Objects.ObjectResult<SELVARO_REP_zadaci_Pikeri_PopisiStanice_Result> SELVARO_REP_zadaci_Pikeri_PopisiStanice(Nullable<bool> samoAktivni, Nullable<System.DateTime> startDate, Nullable<System.DateTime> endDate)
        {
            // Passing the type in the no-value branch keeps the parameter's type known even though
            // it carries no value.
            var samoAktivniParameter = samoAktivni.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("samoAktivni", samoAktivni) :
                new System.Data.Entity.Core.Objects.ObjectParameter("samoAktivni", typeof(bool));

            var startDateParameter = startDate.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("startDate", startDate) :
                new System.Data.Entity.Core.Objects.ObjectParameter("startDate", typeof(System.DateTime));

            var endDateParameter = endDate.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("endDate", endDate) :
                new System.Data.Entity.Core.Objects.ObjectParameter("endDate", typeof(System.DateTime));

            // The cast to IObjectContextAdapter reaches the ObjectContext that DbContext wraps,
            // and ExecuteFunction finds the function import by the name given here, so the name
            // and the parameter names must match the model exactly.
            return ((System.Data.Entity.Infrastructure.IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SELVARO_REP_zadaci_Pikeri_PopisiStanice_Result>("SELVARO_REP_zadaci_Pikeri_PopisiStanice", samoAktivniParameter, startDateParameter, endDateParameter);
        }

        /// <summary>
        /// Same pattern as the report above, with stnID added as a short; a null stnID is sent as a
        /// typed null short.
        /// </summary>
        public virtual System.Data.Entity.Core.Objects.ObjectResult<SELVARO_REP_zadaci_Pikeri_PorudzbineStanice_Result> SELVARO_REP_zadaci_Pikeri_PorudzbineStanice(Nullable<bool> samoAktivni, Nullable<short> stnID, Nullable<System.DateTime> startDate, Nullable<System.DateTime> endDate)
        {
            var samoAktivniParameter = samoAktivni.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("samoAktivni", samoAktivni) :
                new System.Data.Entity.Core.Objects.ObjectParameter("samoAktivni", typeof(bool));

            var stnIDParameter = stnID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("stnID", stnID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("stnID", typeof(short));

            var startDateParameter = startDate.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("startDate", startDate) :
                new System.Data.Entity.Core.Objects.ObjectParameter("startDate", typeof(System.DateTime));

            var endDateParameter = endDate.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("endDate", endDate) :
                new System.Data.Entity.Core.Objects.ObjectParameter("endDate", typeof(System.DateTime));

            return ((System.Data.Entity.Infrastructure.IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SELVARO_REP_zadaci_Pikeri_PorudzbineStanice_Result>("SELVARO_REP_zadaci_Pikeri_PorudzbineStanice", samoAktivniParameter, stnIDParameter, startDateParameter, endDateParameter);
        }

        /// <summary>
        /// Strings have no HasValue, so the test is against null. The non-generic ExecuteFunction
        /// returns no rows, only the affected-row count that it reports.
        /// </summary>
        public virtual int SELVARO_SyncP_Jezici(string kodJezika)
        {
            var kodJezikaParameter = kodJezika != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("kodJezika", kodJezika) :
                new System.Data.Entity.Core.Objects.ObjectParameter("kodJezika", typeof(string));

            return ((System.Data.Entity.Infrastructure.IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_SyncP_Jezici", kodJezikaParameter);
        }
        /// <summary>
        /// Same as SELVARO_SyncP_Jezici: only a null brojKupca becomes a typed null string, and any
        /// other value is sent as given.
        /// </summary>
        public virtual int SELVARO_SyncP_Kupci(string brojKupca)
        {
            var brojKupcaParameter = brojKupca != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("brojKupca", brojKupca) :
                new System.Data.Entity.Core.Objects.ObjectParameter("brojKupca", typeof(string));
            return ((System.Data.Entity.Infrastructure.IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SELVARO_SyncP_Kupci", brojKupcaParameter);
        }
        /// <summary>
        /// artID goes as an int and kodJID as a short; either one may be null and is then sent as a
        /// typed null.
        /// </summary>
        public virtual System.Data.Entity.Core.Objects.ObjectResult<SELVARO_P_GetDeklaracijaByArtID_Result> SELVARO_P_GetDeklaracijaByArtID(Nullable<int> artID, Nullable<short> kodJID)
        {
            var artIDParameter = artID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("artID", artID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("artID", typeof(int));

            var kodJIDParameter = kodJID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("kodJID", kodJID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("kodJID", typeof(short));

            return ((System.Data.Entity.Infrastructure.IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SELVARO_P_GetDeklaracijaByArtID_Result>("SELVARO_P_GetDeklaracijaByArtID", artIDParameter, kodJIDParameter);
        }
        /// <summary>
        /// The string goes straight to DbContext's base constructor, which treats it as either a
        /// connection name or a connection string, under DbContext's usual rule.
        /// </summary>
        public SELVAROEntities(string connectionString)
            : base(connectionString)
        {
        }
    }
}
