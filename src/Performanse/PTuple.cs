/*
 * Holds one measured quantity: its target (zadato), its achieved amount (ispunjeno), a time in
 * seconds and two coefficients. From these it derives a fill ratio, output per started hour and
 * two point values. Every derived property is computed on each read. Each returns 0 rather than
 * null when an input is missing or when the divisor is zero or negative, and each swallows any
 * exception.
 */
using System;

namespace SolviTec.Performanse
{
    public class PTuple
    {
        decimal? _zadato;
        decimal? _ispunjeno;
        decimal? _ispunjenoP;
        /// <summary>
        /// Held in seconds, since vremeH and isp_po_satu both divide it by 3600.
        /// </summary>
        long? _vreme;
        decimal? _koefI;
        decimal? _koefIP;
        string _naziv;
        string _opis;
        decimal? _ispPoSatu;

        public decimal? zadato
        {
            get { return _zadato; }
            set { _zadato = value; }
        }
        public decimal? ispunjeno
        {
            get { return _ispunjeno; }
            set { _ispunjeno = value; }
        }
        public decimal? ispunjeno_p
        {
            get { return calcIspunjeno_P(); }
        }
        public long? vreme
        {
            get { return _vreme; }
            set { _vreme = value; }
        }
        public decimal? vremeH
        {
            // Stays null when vreme is null and is not rounded, so 5400 seconds gives 1.5.
            get { return _vreme / 3600m; }
        }
        public decimal? isp_po_satu
        {
            get { return calcIspunjenoPoSatu(); }
        }
        public decimal? koef_i
        {
            get { return _koefI; }
            set { _koefI = value; }
        }
        public decimal? koef_i_p
        {
            get { return _koefIP; }
            set { _koefIP = value; }
        }
        public decimal poen
        {
            get { return calcPoen(); }
        }
        public decimal poen_p
        {
            get { return calcPoen_P(); }
        }
        public string Naziv
        {
            get { return _naziv; }
            set { _naziv = value; }
        }
        public string Opis
        {
            get { return _opis; }
            set { _opis = value; }
        }

        /// <summary>
        /// Achieved amount times koef_i, with no target involved. For example, 40 × 0.5 = 20. If
        /// either input is null, the result is 0.
        /// </summary>
        private decimal calcPoen()
        {
            decimal retVal = 0;

            try
            {
                if (ispunjeno != null && koef_i != null) retVal = (decimal)ispunjeno * (decimal)koef_i;
            }
            catch (Exception) { }
            return retVal;
        }

        private decimal calcPoen_P()
        {
            decimal retVal = 0;

            try
            {
                // Fill ratio times koef_i_p. For example, ispunjeno 30, zadato 40 and koef_i_p 2
                // give 0.75 × 2 = 1.5. A target of 0 or below gives 0 instead of dividing.
                if (ispunjeno != null && zadato != null && koef_i_p != null) retVal = (decimal)zadato > 0 ? (decimal)ispunjeno / (decimal)zadato * (decimal)koef_i_p : 0;
            }
            catch (Exception) { }
            return retVal;
        }

        private decimal calcIspunjeno_P()
        {
            decimal retVal = 0;

            try
            {
                // Same ratio as poen_p without the coefficient: 30 of 40 gives 0.75.
                if (ispunjeno != null && zadato != null) retVal = (decimal)zadato > 0 ? (decimal)ispunjeno / (decimal)zadato : 0;
            }
            catch (Exception) { }
            return retVal;
        }

        private decimal calcIspunjenoPoSatu()
        {
            decimal retVal = 0;

            try
            {
                // Hours are rounded up before dividing. For example, 5400 seconds gives
                // ceiling(1.5) = 2 hours, so 30 achieved gives 15 per hour. Any positive time
                // under an hour counts as one full hour.
                if (vreme != null && ispunjeno != null) retVal = (decimal)vreme > 0 ? (decimal)ispunjeno / Math.Ceiling((decimal)vreme / 3600) : 0;
            }
            catch (Exception) { }
            return retVal;
        }
    }
}
