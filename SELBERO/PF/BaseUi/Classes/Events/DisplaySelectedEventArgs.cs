using System;

namespace SELBERO.PF.BaseUi.Classes.Events
{
    /// <summary>
    /// Provides informations about the chosen element in the tree view
    /// </summary>
    public class DisplaySelectedEventArgs : EventArgs
    {
        #region Constructors (1)

        public DisplaySelectedEventArgs(clsDisplayItem item)
        {
            this.DisplayItem = item;
        }

        #endregion Constructors

        #region Properties (1)

        public clsDisplayItem DisplayItem
        {
            get;private set;
        }

        #endregion Properties
    }
}
