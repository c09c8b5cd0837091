/*
 * Enums in which several alias names share a few underlying values, so code comparing them sees
 * only the value and not which alias was written.
 */
namespace SELBERO.BaseUI.GenericControl
{
    #region DataLabel_Set_WrntXyZ_AlrmSrcFlt_enums
    public enum EnumEllipsisMode
    {
        None = 0,
        /// <summary>
        /// Seven sets the same bits as EllipsisFormat FilePath, Begin and End combined.
        /// </summary>
        Path = 7,//4+2+1
        /// <summary>
        /// Ten matches EllipsisFormat NeverBreakWord with Begin, and WordEnd and WordMiddle pair it
        /// with End and Middle in the same way.
        /// </summary>
        WordStart = 8+2,//8+2
        WordEnd = 8+1,//8+1
        WordMiddle = 8+3//8+3
    }
    #endregion

    public enum enumSDKShowEnumItems
    { 
        None,
        ValidItems,
        AllItems,
        UseItemVariable,
        /// <summary>
        /// Every alias from here down equals AllItems, value 2, so none can be told apart from it
        /// at runtime.
        /// </summary>
        Variable = AllItems,
        ALL = AllItems,
        HideEnumValues = AllItems,
        OnlyValues = AllItems,
        Integer = AllItems,
        NameOnly = AllItems,
        EnumValueOnly = AllItems
    }

    public enum EnumBaseLabelType
    {
        Label,
        Value,
        Unit,
        ValueEnum,
        /// <summary>
        /// The aliases fold onto the four values 0 to 3, while Gray and Normal take 4 and 5
        /// explicitly and so stay distinct.
        /// </summary>
        LABEL = Label,
        TextLabel = ValueEnum,
        TEXTBOXLABEL = Value,
        ValueLabel = Value,
        Standard = Value,
        ABSOLUTE = Value,
        LabelNoHelp = Value,
        LabelValueRange = Value,
        LabelBitArray = Value,
        lblRead = Value,
        ID = Value,
        UNITLABEL = Unit,
        COMBOBOXLABEL = ValueEnum,
        Boolean = ValueEnum,
        DynamicNomenclatureLarge = ValueEnum,
        StateLabel = ValueEnum,
        Gray = 4,
        Normal = 5
    }
}
