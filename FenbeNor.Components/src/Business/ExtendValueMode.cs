/*
 * Input modes numbered 0 to 3; default(ExtendValueMode) is Input.
 */
using System;

namespace FenbeNor.Components.Business
{
    public enum ExtendValueMode
    {
        Input = 0,
        Single = 1,
        MultiSelect = 2,
        Date = 3
    }

}
