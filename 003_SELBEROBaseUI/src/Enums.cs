namespace SELBERO.BaseUI
{
    public enum enumWriteValueMode
    {
        UseContainerSetting = -1,
        AutoWrite = 0,
        ExplicitTrigger = 1,
        EnterKeyTrigger = 2,
        ExplicitTriggerNoHighlight = 3
    }

    public enum enumDataset
    {
        Offline = 0,
        Online = 1
    }

    public enum enumHandling
    {
        ReadWrite = 0,
        ReadOnly = 1
    }

   
    public enum enumReadonlyHandlingMode
    {
        Readonly,
        Disabled,
        Invisible
    }

    public enum enumLabelUsage
    {
        Text,
        Tooltip,
        TextAndTooltip,
        None = -1
    }

}
