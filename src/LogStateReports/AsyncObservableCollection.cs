using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Threading;

namespace SolviTec.LogStateReports
{
    /// <summary>
    /// An ObservableCollection that the refresh timer may change from its own thread: change events
    /// are raised on the synchronization context that created the collection (the UI thread of a
    /// bound view), or directly where there is none.
    /// </summary>
    public class AsyncObservableCollection<T> : ObservableCollection<T>
    {
        private readonly SynchronizationContext _context = SynchronizationContext.Current;

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (_context == null || SynchronizationContext.Current == _context)
                base.OnCollectionChanged(e);
            else
                _context.Send(_ => base.OnCollectionChanged(e), null);
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (_context == null || SynchronizationContext.Current == _context)
                base.OnPropertyChanged(e);
            else
                _context.Send(_ => base.OnPropertyChanged(e), null);
        }
    }
}
