/*
 * Lists the attributes of a variable that a UI item can observe. The later names are aliases with
 * the same values, so Text and Label, for example, cannot be told apart at run time.
 */
using SELBERO.BaseUI.Interfaces;
using SDKTYPELIBLib;
using SELBERO.BaseUI.General;

namespace SELBERO.BaseUI.Classes
{
    public enum enumVarAttribute
    {
        Value,
        Handling,
        IsVisible,
        Label,
        Unit,
        HasToBeWritten,
        EnumItemList,
        ValidEnumItemList,
        VALUE = Value,
        CheckValue = Value,
        AdditionValue = Value,
        None = Value,
        VISIBLE = IsVisible,
        Visible = IsVisible,
        Invisible = IsVisible,
        Valid = IsVisible,
        Text = Label,
        EnumItems = EnumItemList
    }

}
