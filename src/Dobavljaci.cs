/*
 * Entity of a supplier row: code, name and optional country id.
 */
namespace SolviTec
{
    using System;

    /// <summary>
    /// Supplier, with its country.
    /// </summary>
    public partial class Dobavljaci
    {
        public int dobavljacID { get; set; }
        public string kod { get; set; }
        public string naziv { get; set; }
        public Nullable<int> drzavaID { get; set; }
    }
}
