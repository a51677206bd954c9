/*
 * Entity of a module session entry: the module (logApModID, see TIPOVIMODULA), the time and
 * optional activity, the user session stkLogID, and an optional parent.
 */
namespace SolviTec
{
    using System;

    /// <summary>
    /// Module session log, under a user session.
    /// </summary>
    public partial class DnevnikPristupaModulima
    {
        public int stmodLogID { get; set; }
        public int stkLogID { get; set; }
        public short logApModID { get; set; }
        public Nullable<short> logActID { get; set; }
        public System.DateTime vreme { get; set; }
        public byte[] version { get; set; }
        public Nullable<int> parentID { get; set; }
    }
}
