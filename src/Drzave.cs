/*
 * Entity of a country row: id, code and name.
 */
namespace SolviTec
{
    /// <summary>
    /// Country.
    /// </summary>
    public partial class Drzave
    {
        public int drzavaID { get; set; }
        public string kodDrzave { get; set; }
        public string nazivDrzave { get; set; }
    }
}
