/*
 * Checks the score arithmetic of SkupPodataka, PTuple, PKorisnik and Koeficijent on values built
 * in memory. No database or session is used, so the class is not in the Settings collection.
 */
using SolviTec.Performanse;
using Xunit;

namespace SolviTec.Tests
{
    // Scores computed from the data sets given.
    public class PerformanseTests
    {
        [Fact]
        public void TotalPointsAddTheSetsOfAUser()
        {
            var ulaz = new SkupPodataka
            {
                BrojPikova = new PTuple { ispunjeno = 10, koef_i = 2 },
                Masa = new PTuple { ispunjeno = 3, koef_i = 0.5m },
                BrojLinija = new PTuple { ispunjeno = 4 }
            };
            var izlaz = new SkupPodataka { BrojDokumenata = new PTuple { ispunjeno = 2, koef_i = 5 } };
            var korisnik = new PKorisnik { UlazStanica = ulaz, IzlazTerminal = izlaz };

            // The expected values fit ispunjeno times koef_i summed over a set: 10×2 + 3×0.5 =
            // 21.5, with BrojLinija adding nothing since its koef_i is unset; the output set's 2×5
            // = 10 makes 31.5 for the user.
            Assert.Equal(21.5m, ulaz.zbirPoena);
            Assert.Equal(31.5m, korisnik.totalPoints);
        }

        [Fact]
        public void ShareAndHourlyRateGuardAgainstZero()
        {
            var t = new PTuple { zadato = 8, ispunjeno = 6, koef_i_p = 10, vreme = 5400 };
            // 6 of 8 is 0.75, times koef_i_p 10 gives 7.5, and vreme 5400 seconds is 1.5 hours.
            Assert.Equal(0.75m, t.ispunjeno_p);
            Assert.Equal(7.5m, t.poen_p);
            Assert.Equal(3m, t.isp_po_satu);
            Assert.Equal(1.5m, t.vremeH);

            var prazno = new PTuple { zadato = 0, ispunjeno = 6, koef_i_p = 10, vreme = 0 };
            // With zadato and vreme at 0, the share, the points and the hourly rate come out as 0
            // instead of a division by zero.
            Assert.Equal(0m, prazno.ispunjeno_p);
            Assert.Equal(0m, prazno.poen_p);
            Assert.Equal(0m, prazno.isp_po_satu);
        }

        [Fact]
        public void CoefficientIsClamped()
        {
            // Values are clamped to ±1,000,000. ToString gives K followed by the index, or - for a
            // coefficient left at its defaults.
            Assert.Equal(1000000m, new Koeficijent { index = 1, value = 5000000m }.value);
            Assert.Equal(-1000000m, new Koeficijent { index = 1, value = -5000000m }.value);
            Assert.Equal("K3", new Koeficijent { index = 3 }.ToString());
            Assert.Equal("-", new Koeficijent().ToString());
        }
    }
}
