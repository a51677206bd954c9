/*
 * Entity for a customer with number, name, optional declaration type and code references, an
 * update lock flag and version bytes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Collections.ObjectModel;

namespace SolviTec
{
    public class Kupci
    {
        /// <summary>
        /// The direct-separation collection starts empty, so new customers never have it null.
        /// </summary>
        public Kupci()
        {
            DirektnoOdvajanje = new ObservableCollection<DirektnoOdvajanje>();
        }

        public int kupacID { get; set; }
        public string brojKupca { get; set; }
        public string imeKupca { get; set; }
        public Nullable<short> deklTipID { get; set; }
        public Nullable<short> kodJID { get; set; }
        public bool lockUpdates { get; set; }
        public byte[] version { get; set; }

        public virtual DeklaracijeTipovi DeklaracijeTipovi { get; set; }
        public virtual ObservableCollection<DirektnoOdvajanje> DirektnoOdvajanje { get; set; }
    }
}
