/*
 * Three orientation choices for image dimensions; Unrestricted has value zero and is the default.
 */
using System;

namespace CALRIBEX.LANVARO.Model.Attribute
{
    public enum ImageDimensionsMode
    {
        Unrestricted,
        Portait,
        Landscape
    }


}
