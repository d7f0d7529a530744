/*
 * Marker attribute whose presence makes ValidationUtil.checkValidate reject a blank string
 * property; fields carrying it are not checked there.
 */
using System;

namespace EVTELIN.Src.Comn
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    internal class Required : Attribute {    }
}
