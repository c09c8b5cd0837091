/*
 * Defines shared enums for write mode, dataset, handling, read-only display and label use. Many
 * names are aliases of one value, so code cannot tell them apart; AfterLostFocus and Single, for
 * example, are both AutoWrite (0).
 */
namespace SELBERO.BaseUI
{
    public enum enumWriteValueMode
    {
        UseContainerSetting = -1,
        AutoWrite = 0,
        ExplicitTrigger = 1,
        EnterKeyTrigger = 2,
        ExplicitTriggerNoHighlight = 3,
        AfterLostFocus = AutoWrite,
        WRITE_OVER_DD = AutoWrite,
        NoMessage = AutoWrite,
        Single = AutoWrite,
        WriteSingle = AutoWrite,
        DirectVariable = AutoWrite,
        wmAfterSelectedSubitem = AutoWrite,
        Signal = 4,
        Secure = 5,
        None = -2,
        NONE = None,
        Undefined = None,
        UNKNOWN = None,
        nodirectionusage = None,
        NO_WRITE = None,
        NoWriteMode = None
    }

    /// <summary>
    /// UIDataItem picks online access only for Online (1) and its aliases. Offline and the separate
    /// values from 6 to 12 use offline access.
    /// </summary>
    public enum enumDataset
    {
        Offline = 0,
        Online = 1,
        dsLocal = Offline,
        dsOnline = Online,
        Monitor = Online,
        Device = Online,
        RangeValue = Online,
        ReadOnly = Online,
        Display = Online,
        ToBeWritten = Online,
        VARIABLE_DYNAMIC = Online,
        Observer = 6,
        UserProgram = 7,
        SingleValue = 8,
        Currentvalue = 9,
        inputmaps = 10,
        SYSTEM = 11,
        Input = 12,
        BaseDataSet = Offline
    }

    /// <summary>
    /// The handling observer in UIDataItem only yields ReadWrite (0) and ReadOnly (1).
    /// </summary>
    public enum enumHandling
    {
        ReadWrite = 0,
        ReadOnly = 1,
        None = 2,
        Undefined = 3,
        ALWAYS = 4,
        UseSelfHandling = 5
    }

   
    public enum enumReadonlyHandlingMode
    {
        Readonly,
        Disabled,
        Invisible,
        Visible
    }

    public enum enumLabelUsage
    {
        Text,
        Tooltip,
        TextAndTooltip,
        None = -1,
        NoLabel = None,
        NotDefined = None,
        Unknown = None,
        useOSDCAD = 3,
        Property = 4,
        WRITE_ONLY = 5
    }

}
