/*
 * Tests user administration through KorisniciData against the database, then the field and
 * password validators. Users are added with unique logins through a helper. Deletion is checked in
 * two cases: it removes a user's order locks when nothing else refers to the user, and it is
 * refused once the access log names them. Each validator piles up messages from failing calls, one
 * per call.
 */
using System;
using System.Linq;
using SolviTec.DataFactories;
using Xunit;

namespace SolviTec.Tests
{
    // User admin (KorisniciData) against the stand-in, and KorisniciValidation.
    [Collection("Settings")]
    public class KorisniciTests
    {
        /// <summary>
        /// xUnit builds a new instance per test, so every test starts from this database setting.
        /// </summary>
        public KorisniciTests() { SelvaroDbTests.UseStandIn(); }

        /// <summary>
        /// Adds and saves a user whose login is the prefix plus eight hex characters of a new Guid,
        /// so repeated runs never reuse a login.
        /// </summary>
        private static Korisnici Dodaj(string login)
        {
            var k = new Korisnici { login = login + Guid.NewGuid().ToString("N").Substring(0, 8), pass = "digest", ime = "Test " + login };
            using (var kd = new KorisniciData()) { kd.DodajKorisnika(k); kd.SaveData(); }
            return k;
        }

        [Fact]
        public void AddedUserGetsItsIdAndVersionAndIsLoadedSortedByLogin()
        {
            var b = Dodaj("b"); var a = Dodaj("a");
            // After SaveData the object holds the generated uID and an eight-byte version.
            Assert.True(a.uID > 0 && b.uID != a.uID);
            Assert.Equal(8, a.version.Length);
            using (var kd = new KorisniciData())
            {
                kd.LoadKorisnici();
                var logins = kd.Lista.Select(k => k.login).ToList();
                // Logins come back in ordinal order, so the "a" user precedes the "b" user;
                // GetKorisnikByUID returns null for an unknown ID.
                Assert.True(logins.IndexOf(a.login) >= 0 && logins.IndexOf(a.login) < logins.IndexOf(b.login));
                Assert.Equal(logins.OrderBy(l => l, StringComparer.Ordinal), logins);
                Assert.Equal("Test b", kd.GetKorisnikByUID(b.uID).ime);
                Assert.Null(kd.GetKorisnikByUID(-1));
                // Exactly privileges 1 and 2 are offered.
                Assert.Equal(new byte[] { 1, 2 }, kd.LoadDostupnePrivilegije().Select(p => p.privID).OrderBy(p => p));
            }
        }

        [Fact]
        public void UserWithoutActivityIsDeletedWithItsLocks()
        {
            var k = Dodaj("brisi");
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                // Station, order signal and lock go in together; the lock ties the new user to the
                // order.
                var s = ctx.Stanice.Add(new Stanice { nazivStanice = "T", aktivna = true });
                var p = ctx.PorudzbineSignalling.Add(new PorudzbineSignalling { brojPorudzbine = "P-" + k.uID, tzapoceto = DateTime.Now, stID = 1 });
                ctx.PorudzbineLocks.Add(new PorudzbineLocks { PorudzbineSignalling = p, Stanice = s, uID = k.uID, time = DateTime.Now });
                ctx.SaveChanges();
            }
            // Deleting a user with only a lock removes the user and every lock carrying its uID.
            using (var kd = new KorisniciData())
            {
                kd.ObrisiKorisnika(k);
                Assert.Null(kd.GetKorisnikByUID(k.uID));
            }
            using (var ctx = ModelFactory.getSELVAROModel())
                Assert.False(ctx.PorudzbineLocks.Any(l => l.uID == k.uID));
        }

        [Fact]
        public void UserWithLoggedActivityIsNotDeleted()
        {
            var k = Dodaj("aktivan");
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                var das = ctx.DnevnikAktivacijeStanica.Add(new DnevnikAktivacijeStanica { Stanice = new Stanice { nazivStanice = "T", aktivna = true }, logActID = 1, vreme = DateTime.Now });
                // The first save generates stnACTlogID, which the access-log row needs as its
                // reference.
                ctx.SaveChanges();
                ctx.DnevnikPristupaSistemu.Add(new DnevnikPristupaSistemu { uID = k.uID, privID = 1, stnACTlogID = das.stnACTlogID, logActID = 2, vreme = DateTime.Now });
                ctx.SaveChanges();
            }
            using (var kd = new KorisniciData())
            {
                // A user named in the access log is refused with an Exception whose message
                // contains the login, and the user stays.
                var ex = Assert.Throws<Exception>(() => kd.ObrisiKorisnika(k));
                Assert.Contains(k.login, ex.Message);
                Assert.NotNull(kd.GetKorisnikByUID(k.uID));
            }
        }

        [Fact]
        public void ValidatorsRefuseBadEntriesWithTheirErrors()
        {
            var g = new KorisniciValidation.GeneralValidator { NazivPolja = "Ime" };
            Assert.False(g.Validate("  "));
            Assert.True(g.Validate("Pera"));
            // A passing call doesn't clear Errors; whitespace only counts as empty.
            Assert.Equal(new[] { "Polje Ime nije popunjeno." }, g.Errors);

            var p = new KorisniciValidation.PasswordValidator();
            // Each failing call adds one message, checked in order: empty fields, then mismatch,
            // then length under 8, so the 9-character password passes.
            Assert.False(p.Validate("", "x"));
            Assert.False(p.Validate("lozinka1", "lozinka2"));
            Assert.False(p.Validate("kratka", "kratka"));
            Assert.True(p.Validate("dovoljno8", "dovoljno8"));
            Assert.Equal(new[] { "Nisu popunjene lozinke.", "Lozinke se ne slažu.", "Lozinka mora biti duža od 7 karaktera." }, p.Errors);
        }
    }
}
