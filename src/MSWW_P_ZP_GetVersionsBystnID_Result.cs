/*
 * Two partial data classes, each holding only two byte arrays with no behavior; both have a
 * Pversion property but are separate types that cannot be assigned to each other.
 */
using System.Data.Entity;
namespace SolviTec
{
    public partial class MSWW_P_ZP_GetLinijeZadatakaVersionsBystnID_Result
    {
        public byte[] Pversion { get; set; }
        public byte[] Zversion { get; set; }
    }
    public partial class MSWW_P_ZP_GetPorudzbineVersionsBystnID_Result
    {
        public byte[] Pversion { get; set; }
        public byte[] Hversion { get; set; }
    }
}
