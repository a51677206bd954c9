using System;
using System.Collections.Generic;
using System.Threading;

namespace SolviTec
    {
    /// <summary>
    /// Base class that calls runPolls every Interval seconds on a thread-pool thread; subclasses
    /// override runPolls, and exceptions they throw are queued in errors instead of stopping the
    /// timer.
    /// </summary>
    public class DataChangePoller : IDisposable
        {
        /// <summary>
        /// interval in seconds between two data queries
        /// </summary>
        public int Interval { get; set; } //U sekundama, podrazumevano je 60 sekundi

        public DataChangePoller()
            {
            Interval = 60;    //podrazumevano
            this.errors = new Queue<Exception>();
            }

        public DataChangePoller(int interval)
            {
            Interval = interval;
            this.errors = new Queue<Exception>();
            }

        /// <summary>
        /// start or restart the poller
        /// </summary>
        public virtual void startPolling()
            {
            // A second call while polling is already running does nothing.
            if (pollingTimer == null)
                {
                timerCallback = new TimerCallback(this.timertick);
                runtimer = true;
                // One-shot timer (period Infinite): the next tick is scheduled only after the
                // current one finishes, so runs never overlap. The due time is Interval * 1000 ms,
                // so 60 gives 60000 ms; a negative Interval other than -1 makes the Timer
                // constructor throw.
                pollingTimer = new Timer(timerCallback, null, Interval * 1000, Timeout.Infinite);
                }

            }

        /// <summary>
        /// stop polling 
        /// </summary>
        public void stopPolling()
            {
            // Use a temporary variable hold a reference to the timer so
            // that if it's nulled out between the time it's checked and the
            // timer is disposed of, not to get a null reference exception
            //
            // Also, only the timer is disposed of as the timer callback may
            // be executing when this stops the timer and letting the callers
            // thread proceed to the next statement
            if (pollingTimer != null)
                {
                System.Threading.Timer tm = pollingTimer;
                System.Threading.ManualResetEvent mre = new System.Threading.ManualResetEvent(false); // event to signal timer stop
                // Nulling the field first makes a repeat stopPolling call skip this block.
                pollingTimer = null;
                // startPolling sets runtimer back to true, so polling can be restarted after a stop.
                runtimer = false;
                tm.Change(Timeout.Infinite, Timeout.Infinite);    //zauzdaj tajmer
                tm.Dispose(mre);    //zaustavi i ubij ako je potrebno ,ali daj do znanja kada se zaista zaustavio
                // Waits at most 5 seconds for a running callback to finish, then goes on
                // regardless.
                mre.WaitOne(5000);
                mre.Dispose();
                }
            }

        /// <summary>
        /// timer callback function
        /// </summary>
        /// <param name="state"></param>
        private void timertick(object state)
            {
            try
                {
                // Counts every tick, including ticks after a stop is requested, whether or not
                // runPolls runs.
                cycle_count++;
                if (runtimer)
                    {
                    runPolls();
                    }
                }
            catch (Exception ex)
                {
                errors?.Enqueue(ex);
                }

            // A tick that started before stopPolling may still get here; pollingTimer may already
            // be null then, and then no next tick is scheduled.
            if (runtimer)   //podesi sledeci tajmer samo ako je neko nije prekinuo
                {
                //ponovo podesi odlozen nowi starat tajmer
                pollingTimer?.Change(Interval * 1000, Timeout.Infinite);
                }

            }
        /// <summary>
        /// override this function to run your poll things
        /// </summary>
        protected virtual void runPolls()
            {
            }

        public virtual void Dispose()
            {
            if (!disposing)
                {
                // Setting the flag first makes a second Dispose call do nothing.
                disposing = true;  //To detect redundant calls

                runtimer = false;
                this.stopPolling();

                if (errors != null)
                    {
                    errors.Clear();
                    // After Dispose, errors is null, so a tick that is still running and fails
                    // queues nothing.
                    errors = null;
                    }
                }
            }

        System.Threading.Timer pollingTimer;
        System.Threading.TimerCallback timerCallback;
        bool runtimer = true;
        bool disposing = false;

        /// <summary>
        ///detect how many cycles was called timer
        /// </summary>
        protected int cycle_count { get; set; }


        /// <summary>
        /// Defined for subclasses; nothing in this class reads it.
        /// </summary>
        protected const int maxcycles = 100;

        protected Queue<Exception> errors;

        }
    }
