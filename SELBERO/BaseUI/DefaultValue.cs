namespace SELBERO.BaseUI
{
    /// <summary>
    /// Default values of the control properties.
    /// </summary>
    public static class DefaultValue
    {
        public const enumWriteValueMode WriteValueModeDefault = enumWriteValueMode.None;
    }
}
