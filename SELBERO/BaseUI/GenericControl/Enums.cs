/*
 * Defines control orientation and status visibility. Most visibility names are aliases of Visible
 * (0) or NotVisible (2), and WriteAndReadWaitVisible (3) is the only value beyond the first three.
 */
namespace SELBERO.BaseUI.GenericControl
{
    /// <summary>
    /// possible control orientation
    /// </summary>
    public enum enumControlOrientation
    {
        Horizontal,
        Vertical
    }


    /// <summary>
    /// possible status visibility
    /// </summary>
    public enum enumStatusVisibilty
    {
        Visible,
        VisibleNotSupported,
        NotVisible,
        Hidden = NotVisible,
        Never = NotVisible,
        NONE = Visible,
        No = NotVisible,
        Left = Visible,
        OnlyIfAppropriate = Visible,
        DisplayOnly = NotVisible,
        WriteAndReadWaitVisible = 3,
        DifferentWriteAndReadWaitVisible = Visible,
        Validation = Visible
    }
}
