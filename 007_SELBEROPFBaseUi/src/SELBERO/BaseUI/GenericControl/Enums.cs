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
        NONE = NotVisible,
        No = NotVisible,
        Left = Visible,
        OnlyIfAppropriate = Visible,
        DisplayOnly = NotVisible,
        WriteAndReadWaitVisible = 3,
        DifferentWriteAndReadWaitVisible = 4,
        Validation = Visible
    }
}
