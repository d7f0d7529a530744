// Stand-in for SharpRaven (Sentry's error-reporting client; not served here).
// Nothing is sent: each captured event is written to the program's log (log4net) instead.
using System;
using System.Reflection;
using SharpRaven.Data;

namespace SharpRaven
{
    public class RavenClient
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The DSN is not kept, because the stand-in sends nothing.
        /// </summary>
        public RavenClient(string dsn)
        {
        }

        public string Environment { get; set; }

        /// <summary>
        /// Logs the event and returns the id it was logged under.
        /// </summary>
        public string Capture(SentryEvent @event)
        {
            string id = Guid.NewGuid().ToString("N");
            if (@event.Exception != null)
            {
                Log.Error($"Sentry event {id} ({Environment}), not sent", @event.Exception);
            }
            else
            {
                Log.Error($"Sentry event {id} ({Environment}), not sent: {@event.Message}");
            }
            return id;
        }
    }
}

namespace SharpRaven.Data
{
    public class SentryEvent
    {
        public SentryEvent(Exception exception)
        {
            Exception = exception;
        }

        public SentryEvent(string message)
        {
            Message = message;
        }

        internal Exception Exception { get; }
        internal string Message { get; }
    }
}
