/*
 * Checks that the EF model SELVAROEntities reads the SELVARO database: the status and module
 * lookups, plus one query against every DbSet. UseStandIn resets Preferences to defaults and then
 * points them at the SQL Server named by environment variables, with fallback values. The other
 * test classes call it before they open any context.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Linq;
using SolviTec.DataFactories;
using Xunit;

namespace SolviTec.Tests
{
    // The EF model (SELVAROEntities) against the SELVARO database of db/ through the SQL Server stand-in.
    [Collection("Settings")]
    public class SelvaroDbTests
    {
        internal static void UseStandIn()
        {
            // loadDefaults runs first, so the connection fields set after it are not overwritten.
            Preferences.loadDefaults();
            // The host and port are joined with a comma, the form SQL Server connection strings
            // use; without SQLSERVER_PORT the port is 1433.
            Preferences.dBaddr = "127.0.0.1," + (Environment.GetEnvironmentVariable("SQLSERVER_PORT") ?? "1433");
            Preferences.dBname = "SELVARO";
            Preferences.dBuser = Environment.GetEnvironmentVariable("SQLSERVER_USER") ?? "MSWapp";
            Preferences.dBpass = Environment.GetEnvironmentVariable("SQLSERVER_PASSWORD") ?? "Selvaro.1";
        }

        // An output parameter of a context call.
        internal static ObjectParameter Izlaz<T>(string naziv) { return new ObjectParameter(naziv, typeof(T)); }

        /// <summary>
        /// Take(1).ToList forces a real SELECT, so a set whose mapping does not match its table or
        /// view throws here.
        /// </summary>
        private static void First<T>(DbContext ctx) where T : class { ctx.Set<T>().Take(1).ToList(); }

        [Fact]
        public void ModelReadsTheLookupsAndEveryTableAndView()
        {
            UseStandIn();
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                // The status names are compared in stID order.
                Assert.Equal(new[] { "Nepoznat", "Nov", "Aktivan", "Suspendovan", "Zatvoren", "Preuzet", "ZaOdobrenje" },
                    ctx.Statusi.OrderBy(s => s.stID).Select(s => s.status).ToArray());
                Assert.Equal("POPIS", ctx.DnevnikTipoviModula.Single(m => m.logApModID == (short)DnevnikTipoviModula.TIPOVIMODULA.POPIS).nazivModula);
                foreach (var p in typeof(SELVAROEntities).GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>)))
                    ((Action<DbContext>)First<Statusi>).Method.GetGenericMethodDefinition().MakeGenericMethod(p.PropertyType.GetGenericArguments()[0]).Invoke(null, new object[] { ctx });
            }
        }
    }
}
