/*
 * Tracks one variable in both the offline and the online dataset and reports whether the two
 * values match. Initialize registers the variable with the display manager for the offline value
 * and visibility and for the online value. Each update that changes a stored value or the validity
 * flag raises ValueUpdated, which clsDeviceValueStateList uses to recount its differences.
 */
using System;
using SELBERO.BaseUI;
using SELBERO.BaseUI.Classes;

namespace SELBERO.PF.BaseUi.Classes
{
    internal class clsValue
    {
        #region Fields (5)

        public readonly string VariableName = "";
        private object m_OfflineValue;
        private object m_OnlineValue;
        /// <summary>
        /// Set from the offline visibility attribute; while it is false, Equal reports the values
        /// as matching.
        /// </summary>
        private bool m_Validity;
        private bool m_Initialized = false;

        #endregion Fields

        #region Constructors (1)

        public clsValue(string variablename)
        {
            this.VariableName = variablename;
        }

        #endregion Constructors

        #region Properties (3)

        public object OfflineValue
        {
            get
            {
                return this.m_OfflineValue;
            }
            set
            {
                this.m_OfflineValue = value;
            }
        }

        public object OnlineValue
        {
            get
            {
                return this.m_OnlineValue;
            }
            set
            {
                this.m_OnlineValue = value;
            }
        }

        public bool Equal
        {
            get
            {
                // Values count as equal when validity is off, when both are null, or when their
                // string forms match, so an int 5 and a string "5" are equal; one null and one
                // non-null value count as different.
                bool result = false;
                if (!this.m_Validity)
                {
                    result = true;
                }
                else if (this.m_OfflineValue != null && this.m_OnlineValue != null)
                {
                    result = (this.m_OfflineValue.ToString() == this.m_OnlineValue.ToString());
                }
                else if (this.m_OfflineValue == null && this.m_OnlineValue == null)
                {
                    result = true;
                }
                
                return result;
            }
        }

        #endregion Properties

        #region Events (1)

        public event System.EventHandler ValueUpdated;

        protected void OnValueUpdated(System.EventArgs e)
        {
            if (this.ValueUpdated != null)
            {
                this.ValueUpdated(this, e);
            }
        }

        #endregion Events

        #region Methods (2)

        // Public Methods (1)

        public void Initialize(IBaseDisplayManager displaymanager)
        {
            if (!this.m_Initialized)
            {
                this.m_Initialized = true;
                // Validity comes from offline visibility only; the online registration asks for
                // the value alone.
                displaymanager.AddUIDataItem(enumDataset.Offline, VariableName, "GLOBAL", UIDatatItem_Update, enumVarAttribute.Value, enumVarAttribute.IsVisible);
                displaymanager.AddUIDataItem(enumDataset.Online, VariableName, "GLOBAL", UIDatatItem_Update, enumVarAttribute.Value);
            }
        }

        // Private Methods (1)

        private void UIDatatItem_Update(UIDataItem item, enumVarAttribute attribute)
        {
            switch (attribute)
            {
                case enumVarAttribute.Value:
                    if (item.Dataset == enumDataset.Offline)
                    {
                        // The first value is always stored because the field starts null; later
                        // values are stored only when the string form changes, so repeated
                        // identical updates raise no event.
                        if (this.m_OfflineValue == null || this.m_OfflineValue.ToString() != item.Value.ToString())
                        {
                            this.m_OfflineValue = item.Value;
                            OnValueUpdated(new System.EventArgs());
                        }
                    }
                    else
                    {
                        // Any dataset other than Offline lands here and updates the online value.
                        if (this.m_OnlineValue == null || this.m_OnlineValue.ToString() != item.Value.ToString())
                        {
                            this.m_OnlineValue = item.Value;
                            OnValueUpdated(new System.EventArgs());
                        }
                    }
                    break;
                case enumVarAttribute.IsVisible:
                    // Raises the event only when the flag flips, since Equal depends on it.
                    if (this.m_Validity != item.IsVisible)
                    {
                        this.m_Validity = item.IsVisible;
                        OnValueUpdated(new System.EventArgs());
                    }
                    break;
            }
        }

        #endregion Methods
    }
}
