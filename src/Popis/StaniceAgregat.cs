/*
 * Holds one station's summary: its ID and name, two flags named dodeljena and nepoznateAdrese, and
 * nullable totals named dokumenata, linija and artikala. It prints the name, or "BEZ NAZIVA" when
 * the name is null.
 */
namespace SolviTec.Popis
{
    public class StaniceAgregat
    {
        public short? stnID { get; set; }
        public string nazivStanice { get; set; }
        public bool dodeljena { get; set; }
        public bool nepoznateAdrese { get; set; }
        public int? dokumenata { get; set; }
        public int? linija { get; set; }
        public int? artikala { get; set; }

        public override string ToString()
        {
            return nazivStanice == null ? "BEZ NAZIVA" : nazivStanice;
        }
    }
}
