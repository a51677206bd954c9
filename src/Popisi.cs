/*
 * Data holder for a Popisi record with a Statusi reference beside its stID field. The constructor
 * creates its PopisiStanice and PopisiLinijeZadaci collections empty, so callers can add to them
 * without a null check.
 */
namespace SolviTec
{
    using System;

    public class Popisi
    {
        public Popisi()
        {
            this.PopisiStanice = new System.Collections.ObjectModel.ObservableCollection<PopisiStanice>();
            this.PopisiLinijeZadaci = new System.Collections.ObjectModel.ObservableCollection<PopisiLinijeZadaci>();
        }
    
        public int popID { get; set; }
        public string naziv { get; set; }
        public string lokacija { get; set; }
        public byte stID { get; set; }
        public System.DateTime tzapoceto { get; set; }
        /// <summary>
        /// Null until it is assigned; tzapoceto, in contrast, is not nullable and reads
        /// DateTime.MinValue on a new instance.
        /// </summary>
        public Nullable<System.DateTime> tzavrseno { get; set; }
        public byte[] version { get; set; }
    
        public virtual System.Collections.ObjectModel.ObservableCollection<PopisiStanice> PopisiStanice { get; set; }
        public virtual Statusi Statusi { get; set; }
        public virtual System.Collections.ObjectModel.ObservableCollection<PopisiLinijeZadaci> PopisiLinijeZadaci { get; set; }
    }
}
