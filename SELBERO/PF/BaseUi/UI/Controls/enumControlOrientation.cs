/*
 * Names where an arrow sits on a control and by how many degrees it is turned, with the center and
 * down names as aliases.
 */
namespace SELBERO.PF.BaseUi.UI.Controls
{
    /// <summary>
    /// Position of the arrow
    /// </summary>
    public enum enumArrowPoint
    {
        /// <summary>
        /// Bottom is 0, so it is the default value of this enum.
        /// </summary>
        Bottom = 0,
        Top = 1,
        TopRight = 2,
        Left = 3,
        TopLeft = 4,
        BottomLeft = 5,
        Right = 6,
        BottomRight = 7,
        TopCenter = Top,
        BottomCenter = Bottom
    }

    /// <summary>
    /// Rotation angle
    /// </summary>
    public enum enumArrowRotation
    {
        Rotate0 = 0,
        Rotate90 = 90,
        Rotate180 = 180,
        Rotate270 = 270,
        down = Rotate180
    }
}
