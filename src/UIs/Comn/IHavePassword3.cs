/*
 * Exposes three read-only SecureString passwords, each available only through a getter.
 */
using System.Security;

namespace EVTELIN.UIs.Comn
{
    public interface IHavePassword3
    {
        SecureString Password { get; }
        SecureString Password2 { get; }
        SecureString Password3 { get; }
    }
}
