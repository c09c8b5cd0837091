/*
 * Extra settings for read-only handling and label format of a variable.
 */
namespace SELBERO.BaseUI
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IBaseVariable2
    {
        enumReadonlyHandlingMode ReadonlyHandlingMode{get;set;}
        string LabelFormat { get; set; }
    }
}
