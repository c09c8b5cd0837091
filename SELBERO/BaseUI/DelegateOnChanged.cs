/*
 * Declares a change-notification callback that takes the sender and a boolean change flag.
 */
namespace SELBERO.BaseUI
{
    public delegate void DelegateOnChanged(object source, bool changeflag);
}
