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
        ValidEnumItemList
    }

}
