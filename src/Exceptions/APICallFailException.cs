/*
 * Exception type with no members of its own, deriving directly from Exception.
 */
using System;

namespace EVTELIN.Src.Exceptions
{
    class APICallFailException:Exception
    {
    }
}
