/*
 * Exposes one read-only password held as a SecureString, not a plain string.
 */
using System.Security;

namespace EVTELIN.UIs.Comn
{
    public interface IHavePassword
    {
        SecureString Password { get; }
    }
}
