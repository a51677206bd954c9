/*
 * Data holder that pairs a popID with a stnID, plus the dodeljen time, the nepAdrese flag and
 * references to Popisi and Stanice.
 */
namespace SolviTec
{
    using System;

    public class PopisiStanice
    {
        public int popID { get; set; }
        public short stnID { get; set; }
        public System.DateTime dodeljen { get; set; }
        public bool nepAdrese { get; set; }
        public byte[] version { get; set; }
    
        public virtual Popisi Popisi { get; set; }
        public virtual Stanice Stanice { get; set; }
    }
}
