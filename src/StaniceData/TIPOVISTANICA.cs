/*
 * Lists station kinds as integer-backed enum values, each tagged with a readable Description
 * attribute.
 */
using System.ComponentModel;

namespace SolviTec.StaniceData
{
    public enum TIPOVISTANICA : int
    {
        [Description("Nedefinisan")]
        NEDEFINISAN = 0x0,
        [Description("Računar")]
        RACUNAR = 0x1,
        [Description("Mobilni terminal")]
        MTERMINAL = 0x2,
    }
}
