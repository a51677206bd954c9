/*
 * Plain data holder bundling a nullable decimal with four object references; no property is
 * initialized, so each starts null until assigned.
 */
using System.Runtime.Serialization.Formatters.Soap;
using System.ComponentModel.DataAnnotations.Schema;

namespace SolviTec.Prijem
{
    public class PrijemKomplet
    {
        public decimal? primljenoDelta { get; set; }

        public PrijemiSignalling prisig { get; set; }
        public PrijemiRazmena prijemRed { get; set; }
        public Artikli art { get; set; }
        public JediniceMere jed { get; set; }
    }
}
