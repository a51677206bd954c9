/*
 * A signalled master-data record: time signalled, optional processing time, success flag and
 * message.
 */
using System;

namespace SolviTec
{
    public class MaticniPodaciSignalling
    {
        public int artSIG { get; set; }
        public string no { get; set; }
        public DateTime tsignalled { get; set; }
        public Nullable<DateTime> tprocessed { get; set; }
        public bool processedOK { get; set; }
        public string procmsg { get; set; }
    }
}
