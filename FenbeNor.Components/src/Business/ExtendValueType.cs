/*
 * Value kinds for extended fields; default(ExtendValueType) is DateTime, value 0.
 */
using System;

namespace FenbeNor.Components.Business
{
    public enum ExtendValueType
    {
        DateTime = 0,
        Text = 1,
        Float = 2
    }

}
