using System;
using System.Threading;
using System.Windows;

namespace EVTELIN.Src
{
    /// <summary>
    /// Keeps one running copy per machine. The first copy holds a named mutex and listens on a
    /// named event; a later copy finds the mutex taken, sets the event and is refused.
    /// </summary>
    public static class SingleInstanceManager
    {
        private static Mutex _mutex;
        private static EventWaitHandle _signal;

        /// <summary>
        /// Raised in the first copy, on its UI thread, when another copy starts.
        /// </summary>
        public static event StartupEventHandler OtherInstanceStarted;

        /// <summary>
        /// True only in the first running copy. It can be called again (a restarted copy waits
        /// for the old one to end): the mutex is taken as soon as the old copy has let it go.
        /// </summary>
        public static bool VerifySingleInstace(Guid guid)
        {
            if (_mutex != null)
                return true;

            bool createdNew;
            Mutex mutex = new Mutex(true, "Global\\" + guid.ToString("B"), out createdNew);
            EventWaitHandle signal = new EventWaitHandle(false, EventResetMode.AutoReset, "Global\\" + guid.ToString("B") + "_started");
            if (!createdNew)
            {
                signal.Set();
                signal.Dispose();
                mutex.Dispose();
                return false;
            }

            _mutex = mutex;
            _signal = signal;
            Thread listener = new Thread(() =>
            {
                while (_signal.WaitOne())
                {
                    Application app = Application.Current;
                    app?.Dispatcher.BeginInvoke((Action)(() => OtherInstanceStarted?.Invoke(app, null)));
                }
            });
            listener.IsBackground = true;
            listener.Start();
            return true;
        }
    }
}
