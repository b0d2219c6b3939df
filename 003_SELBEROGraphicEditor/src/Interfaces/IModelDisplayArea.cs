using System.Drawing;

namespace SELBERO.GraphicEditor.Interfaces
{
    /// <summary>
    /// The view of a display area, read by the chart elements that draw into it: the model
    /// origin sits at AreaSize / 2 + CenterOffset (pixels), turned by RotationAngle (degrees) and
    /// scaled by Zoom (pixels per mm, Y up).
    /// </summary>
    public interface IModelDisplayArea
    {
        float Zoom { get; }
        Point CenterOffsetMM { get; }
        Point CenterOffset { get; }
        Size AreaSize { get; }
        int RotationAngle { get; }
        bool RotateCoordinateSystem { get; }
        int RasterWidthMM { get; }
    }
}
