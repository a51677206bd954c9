/*
 * Checks the embedded EF model without touching a database. It builds a metadata workspace from
 * the model's three resources, generates the mapping views and checks that each complex type has a
 * CLR class. It then creates the context and renders each DbSet as SQL text instead of running it.
 * The counts 86 and 158 fix the number of sets and function imports, so adding or removing one
 * fails the test until the number is updated.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Linq;
using SolviTec;
using SolviTec.DataFactories;
using Xunit;

namespace SolviTec.Tests
{
    // The EF model embedded in SolviTec.dll: it loads, its mapping views generate, its classes map,
    // and every DbSet of SELVAROEntities gives its SQL, all without a database.
    [Collection("Settings")]
    public class ModelTests
    {
        [Fact]
        public void ModelLoadsAndEveryDbSetGivesItsSql()
        {
            var ws = new MetadataWorkspace(new[] { "res://*/SELVAROEntities.csdl", "res://*/SELVAROEntities.ssdl", "res://*/SELVAROEntities.msl" }, new[] { typeof(SELVAROEntities).Assembly });
            var errors = new List<EdmSchemaError>();
            ((StorageMappingItemCollection)ws.GetItemCollection(DataSpace.CSSpace)).GenerateViews(errors);
            Assert.Empty(errors);
            ws.LoadFromAssembly(typeof(SELVAROEntities).Assembly);
            foreach (var ct in ws.GetItems<ComplexType>(DataSpace.CSpace)) Assert.NotNull(ws.GetObjectSpaceType(ct));

            Preferences.loadDefaults();
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                var sets = typeof(SELVAROEntities).GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>)).ToList();
                Assert.Equal(86, sets.Count);
                // ToString on a set gives its SELECT without running it; each DbSet property must
                // map to a dbo table of the same name.
                foreach (var p in sets) Assert.Contains("FROM [dbo].[" + p.Name + "]", ctx.Set(p.PropertyType.GetGenericArguments()[0]).ToString());
                // A navigation count must join the DnevnikPristupaSistemu table, which proves that
                // the relationship is mapped.
                Assert.Contains("[dbo].[DnevnikPristupaSistemu]", ctx.Korisnici.Select(k => k.DnevnikPristupaSistemu.Count).ToString());
                Assert.Equal(158, ((IObjectContextAdapter)ctx).ObjectContext.MetadataWorkspace.GetEntityContainer("SELVAROEntities", DataSpace.CSpace).FunctionImports.Count);
            }
        }
    }
}
