/*
 * Exposes two read-only SecureString passwords; implementers supply only the getters.
 */
using System.Security;

namespace EVTELIN.UIs.Comn
{
    public interface IHavePassword2
    {
        SecureString Password { get; }
        SecureString Password2 { get;  }
    }
}
