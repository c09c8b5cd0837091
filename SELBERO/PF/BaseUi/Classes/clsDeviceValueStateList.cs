/*
 * Groups several clsValue objects, one per variable name, and counts how many of them currently
 * report differing offline and online values. Each clsValue is subscribed in the constructor, but
 * it only starts receiving data once Initialize passes the display manager on to it. Every later
 * value change recomputes the count, and DifferentValueCountChanged is raised only when the count
 * actually changes.
 */
using System.Collections.Generic;
using SELBERO.BaseUI;

namespace SELBERO.PF.BaseUi.Classes
{
    internal class clsDeviceValueStateList
    {
        #region Fields (4)

        public readonly string DisplayName = "";
        private List<clsValue> m_VariableList;
        private int m_DifferentValueCount = 0;
        private bool m_Initialized = false;

        #endregion Fields

        #region Constructors (1)

        public clsDeviceValueStateList(string displayname, params string[] variables)
        {
            this.DisplayName = displayname;
            this.m_VariableList = new List<clsValue>();
            
            foreach (string v in variables)
            {
                clsValue val = new clsValue(v);
                val.ValueUpdated += Value_ValueUpdated;
                this.m_VariableList.Add(val);
            }
        }

        #endregion Constructors

        #region Properties (1)

        public int DifferentValueCount
        {
            get { return this.m_DifferentValueCount; }
        }

        #endregion Properties

        #region Events (1)

        public event System.EventHandler DifferentValueCountChanged;

        protected void OnDifferentValueCountChanged(System.EventArgs e)
        {
            if (this.DifferentValueCountChanged != null)
            {
                this.DifferentValueCountChanged(this, e);
            }
        }

        #endregion Events

        #region Methods (2)

        // Public Methods (1)

        public void Initialize(IBaseDisplayManager displaymanager)
        {
            // The guard makes repeated calls harmless, so each variable is registered with the
            // display manager at most once.
            if (!this.m_Initialized)
            {
                this.m_Initialized = true;
                foreach (clsValue v in this.m_VariableList)
                {
                    v.Initialize(displaymanager);
                }
            }
        }
        
        // Private Methods (1)

        void Value_ValueUpdated(object sender, System.EventArgs e)
        {
            // Recounts all values from scratch instead of adjusting by one, so the result is
            // correct whichever value raised the event; with three values of which two differ, the
            // count becomes 2.
            int diffcount = 0;
            foreach (clsValue v in this.m_VariableList)
            {
                if (!v.Equal)
                {
                    diffcount++;
                }
            }
            if (this.m_DifferentValueCount != diffcount)
            {
                this.m_DifferentValueCount = diffcount;
                OnDifferentValueCountChanged(new System.EventArgs());
            }
        }

        #endregion Methods
    }
}
