/*
 * Holds image limits as a mapping attribute: minimum width and height, an orientation mode and a
 * maximum size. Nothing here checks or enforces them.
 */
using System;

namespace CALRIBEX.ASF.Model.Attribute
{
    public class EntityImageRestrictionsAttribute
        : MappingAttribute
    {
        public int MinWidth { get; set; }
        public int MinHeight { get; set; }
        public ImageDimensionsMode Mode { get; set; }
        public int MaxSize { get; set; }
    }

    public enum ImageDimensionsMode
    {
        Unrestricted,
        Portait,
        Landscape
    }
}
