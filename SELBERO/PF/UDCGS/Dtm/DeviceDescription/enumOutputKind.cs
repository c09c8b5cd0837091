/*
 * Lists the kinds of output a device description can declare: none, switching or analog.
 */
namespace SELBERO.PF.UDCGS.Dtm.DeviceDescription
{
    public enum enumOutputKind
    {
        None,
        Switch,
        Analog,
    }
}
