namespace SolviTec.Zadaci
{
    using System;
    using System.Data.Entity.Infrastructure;

    /// <summary>
    /// Event data for a detected change: the kinds of entity that changed, the affected ids, and
    /// the line counts read after the change.
    /// </summary>
    public class ZadaciChangeArgs : EventArgs
    {
        /// <summary>
        /// As per available change inidicators 
        /// </summary>
        public ZadaciChangePoller.CHANGED_ENTITY changeFlags { get; set; }

        
        /// <summary>
        /// Id of PS where change happened.
        /// </summary>
        public int[] pIDs { get; set; }

        /// <summary>
        /// Id of knjizice where change happened.
        /// </summary>
        public int[] hpIDs { get; set; }

        /// <summary>
        /// Lista artikala u zadacima gde je došlo do promene.
        /// </summary>
        public int[] paIDs { get; set; }

        /// <summary>
        /// Id der PZLinije gde je došlo do promene.
        /// </summary>
        public int[] zpaIDs { get; set; }

        /// <summary>
        /// Broj stavki svih porudžbina nakon poslednje promene u bazi.
        /// </summary>
        public int? Plinecount { get; set; }

        /// <summary>
        /// Broja knjižica na svim porudžbinama nakon poslednje promene u bazi.
        /// </summary>
        public int? PHlinecount { get; set; }

        /// <summary>
        /// Broj odabranih zadataka nakon poslednje promene u bazi - stavka porudžbine.
        /// </summary>
        public int? PZlinecount { get; set; }

        /// <summary>
        /// Broj odabranih zadataka nakon poslednje promene u bazi - porudžbinski zadatak koji nema stavki.
        /// </summary>
        public int? PLlinecount { get; set; }

        /// <summary>
        /// Defaults to true, so handlers treat a change as processed unless the sender clears it
        /// after a connection or read failure.
        /// </summary>
        private bool changesOk = true;
        /// <summary>
        /// Ako false, ukazuje da novi record postoji, ali je cela akcija promene u poslužbini zamrznuta 
        /// Jer problem sa povezivanjem/čitanjem
        /// </summary>
        public bool ChangesProcessed { get { return changesOk; } set { changesOk = value; } }
    }
}
