/*
 * A WebClient whose requests time out after a settable number of milliseconds, 60000 (one minute)
 * by default.
 */
using System;
using System.Net;

namespace EVTELIN.Src.Comn
{
    class PaitenceWebClient : WebClient
    {
        public int Timeout { get; set; }
        public PaitenceWebClient() : this(60000) { }

        public PaitenceWebClient(int timeout)
        {
            this.Timeout = timeout;
        }

        /// <summary>
        /// The timeout is copied onto each request as it is created, so changing Timeout affects
        /// only requests made afterwards.
        /// </summary>
        protected override WebRequest GetWebRequest(Uri address)
        {
            var result = base.GetWebRequest(address);
            if (result != null)
            {
                result.Timeout = this.Timeout;
            }
            return result;
        }
        
    }
}
