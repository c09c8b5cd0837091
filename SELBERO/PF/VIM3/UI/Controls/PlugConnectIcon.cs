/*
 * Defines plug gender and pin counts; each pin member's value equals its number of pins.
 */
using System.Windows.Forms;
using SELBERO.DTM.General;

namespace SELBERO.PF.VIM3.UI.Controls
{
    public enum enumPlugType
    {
        Male,
        Female,
    }

    public enum enumPlugPins
    {
        Eight = 8,
        Five = 5,
        Four = 4,
    }
}
