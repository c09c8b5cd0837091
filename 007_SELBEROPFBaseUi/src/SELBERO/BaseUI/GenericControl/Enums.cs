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
        NotVisible
    }
}
