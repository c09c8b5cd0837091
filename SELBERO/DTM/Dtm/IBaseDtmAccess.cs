using System.Runtime.InteropServices;
using Jigfdt.Fdt100;

namespace SELBERO.DTM.Dtm
{
    /// <summary>
    /// Interface for base access to DTM properties.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IBaseDtmAccess
    {
        /// <summary>
        /// Access to FDT container.
        /// </summary>
        IFdtContainer FDTContainer { get; }
    }
}
