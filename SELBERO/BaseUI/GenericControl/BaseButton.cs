/*
 * A Windows Forms button bound to one named variable through a display manager. It shows the
 * variable's label as text or tooltip, follows its visibility and read-only handling, and writes
 * the value 1 when clicked. InitializeControl must run once, with the control already parented,
 * before anything is written: it stores the manager, picks the variable writer and registers
 * UIDatatItem_Update for the chosen attributes. Updates can arrive on any thread and are moved to
 * the UI thread before they touch the control. Read-only handling and locking both feed
 * UpdateLockStatus, which sets Enabled and then the background color.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SELBERO.BaseUI.Classes;
using SELBERO.BaseUI.General;

namespace SELBERO.BaseUI.GenericControl
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class BaseButton : Button, IBaseVariableManager, IBaseVariable, SELBERO.BaseUI.Interfaces.IBaseHelp
    {
        /// <summary>
        /// While this is empty, InitializeControl registers no data item.
        /// </summary>
        private string m_VariableName = "";
        /// <summary>
        /// Scope passed with the variable name when the data item is registered.
        /// </summary>
        private string m_Scope = "GLOBAL";
        private enumLabelUsage m_LabelUsage;
        private enumDataset m_Dataset;
        private System.ComponentModel.Container components;
        private IBaseDisplayManager m_DisplayManager;
        private IBaseVariableWriter  m_VariableWriter;
        /// <summary>
        /// UseContainerSetting and AutoWrite both make a click write the value; see OnClick.
        /// </summary>
        private enumWriteValueMode m_WriteValueMode = enumWriteValueMode.UseContainerSetting;
        /// <summary>
        /// m_bReadonly comes from the Handling property or the data item's handling, and m_bLocked
        /// from Lock/Unlock. Either one disables the button.
        /// </summary>
        private bool m_bReadonly;
        private bool m_bLocked;
        private bool m_OnlyLabelObserver;
        /// <summary>
        /// Background restored when neither the value color nor the read-only color applies.
        /// </summary>
        private Color m_DefColor = Color.Empty;
        private Color m_ValueColor = Color.Empty;
        private Color m_ReadonlyColor = Color.Empty;
        private bool m_UseValueColor;
        /// <summary>
        /// Last value received from the data item, true for any nonzero int or short; it drives the
        /// value color.
        /// </summary>
        private bool m_Value;
        private bool m_UseValidity = true;
        private bool m_UseHandling = true;
        private string m_HelpContextId;
        private string m_HelpAnchor;

        public BaseButton()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Taken before any value or read-only color is applied, so it is the color that
            // UpdateButtonColor falls back to.
            this.m_DefColor = this.BackColor;
            // Matches the DefaultValue on the FlatStyle property below, so the designer does not
            // store Flat as a change.
            this.FlatStyle = FlatStyle.Flat;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            m_VariableWriter = null;
            m_DisplayManager = null;
            base.Dispose( disposing );
        }
		#region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
         private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
		#endregion
		#region Public Properties
        /// <summary>
        /// Redeclared to give the designer a Flat default that matches the constructor; get and set
        /// pass straight to the base property.
        /// </summary>
        [System.ComponentModel.DefaultValue(FlatStyle.Flat)]
        public new FlatStyle FlatStyle {
            get
            {
                return base.FlatStyle;
            }
            set
            {
                base.FlatStyle = value;
            }
        }
        [System.ComponentModel.DefaultValue("GLOBAL")]
        public string Scope 
        {
            get { return m_Scope;}
            set { m_Scope = value;}
        }

        [System.ComponentModel.DefaultValue(false)]
        public bool OnlyLabelObserver 
        {
            get { return m_OnlyLabelObserver;}
            set { m_OnlyLabelObserver = value;}
        }
        #endregion
        #region IBaseVariableManager Members
        /// <summary>
        /// Only the first call has effect, because m_DisplayManager is set here and checked first;
        /// later calls with another manager are ignored.
        /// </summary>
        void IBaseVariableManager.InitializeControl(IBaseDisplayManager displaymanager)
        {
            if (m_DisplayManager == null)
            {
                m_DisplayManager = displaymanager;
                // A display manager that can also write variables serves as the writer. Otherwise
                // the writer is looked up from the parent, so Parent must already be set when this
                // runs.
                if (displaymanager is IBaseVariableWriter)
                {
                    m_VariableWriter = displaymanager as IBaseVariableWriter;
                }
                else {
                    m_VariableWriter = BaseControl.GetVariableWriter(this.Parent);
                }
                if (m_VariableName != "")
                {
                    System.Collections.Generic.List<enumVarAttribute> attlist = new List<enumVarAttribute>();
                    // A label observer subscribes only to Label, so the data item never changes
                    // its visibility, enabled state or value color.
                    if (!m_OnlyLabelObserver)
                    {
                        attlist.Add(enumVarAttribute.IsVisible);
                        attlist.Add(enumVarAttribute.Handling);
                        attlist.Add(enumVarAttribute.Value);
                    }
                    attlist.Add(enumVarAttribute.Label);
                    // From here on, UIDatatItem_Update is called for each listed attribute,
                    // possibly from a non-UI thread.
                    displaymanager.AddUIDataItem(this.m_Dataset, this.m_VariableName, this.m_Scope, new SELBERO.BaseUI.General.Action<UIDataItem,enumVarAttribute>(this.UIDatatItem_Update),attlist.ToArray());
                }
            }
        }
        /// <summary>
        /// Lock and Unlock only toggle m_bLocked; read-only handling still keeps the button
        /// disabled after Unlock.
        /// </summary>
        void IBaseVariableManager.Lock()
        {
            this.m_bLocked = true;
            this.UpdateLockStatus();
        }
        void IBaseVariableManager.Unlock()
        {
            this.m_bLocked = false;
            this.UpdateLockStatus();
        }
        [System.ComponentModel.DefaultValue(true)]
        public bool UseHandling
        {
            get {return m_UseHandling;}
            set { m_UseHandling = value;}
        }
        [System.ComponentModel.DefaultValue(enumHandling.ReadWrite)]
        public enumHandling Handling
        {
            get { if (m_bReadonly)return enumHandling.ReadOnly; else return enumHandling.ReadWrite; }

            set
            {
                // Any value other than ReadOnly counts as read-write.
                if (value == enumHandling.ReadOnly)
                    m_bReadonly = true;
                else
                    m_bReadonly = false;
                this.UpdateLockStatus();
            }
        }
        #endregion
        #region IBaseVariable Members

        event DelegateOnChanged IBaseVariable.OnChanged
        {
            add
            {

            }
            remove
            {

            }
        }
        [System.ComponentModel.DefaultValue("")]
        public string VariableName
        {
            get
            {
                return this.m_VariableName;
            }
            set
            {
                this.m_VariableName = value;
            }
        }
        [System.ComponentModel.DefaultValue(enumDataset.Offline)]
        public enumDataset Dataset
        {
            get { return this.m_Dataset; }
            set { this.m_Dataset = value; }
        }
        [System.ComponentModel.DefaultValue(enumWriteValueMode.UseContainerSetting)]
        public enumWriteValueMode WriteValueMode
        {
            get { return this.m_WriteValueMode; }
            set { this.m_WriteValueMode = value; }
        }
        /// <summary>
        /// Reads false and ignores writes; this button keeps no pending-write state.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool ShowToBeWrittenState
        {
            get { return false; }
            set { }
        }
        [System.ComponentModel.DefaultValue(enumLabelUsage.Text)]
        public  enumLabelUsage LabelUsage
        {
            get { return this.m_LabelUsage; }
            set { this.m_LabelUsage = value; }
        }
        /// <summary>
        /// Writes the constant 1 to the variable under the display manager's write menu and returns
        /// the writer's result. It returns true without writing when the control is a label
        /// observer or has no writer.
        /// </summary>
        public bool WriteValue()
        {
            bool flag = false;
            if (this.m_OnlyLabelObserver == false && this.m_VariableWriter != null)
            {
                // A non-null writer means InitializeControl has run, so m_DisplayManager is set
                // here.
                flag = (m_VariableWriter.WriteVariable(m_Dataset, m_DisplayManager.WriteMenuName, m_VariableName, 1));
            }
            else
            {
                flag = true;
            }
            return flag;
        }
        [System.ComponentModel.DefaultValue(typeof(Color),"Empty")]
        public Color ReadOnlyColor
        {
            get
            {
                return m_ReadonlyColor;
            }
            set
            {
                m_ReadonlyColor = value;
            }
        }
        [System.ComponentModel.DefaultValue(typeof(Color), "Empty")]
        public Color ValueColor
        {
            get
            {
                return m_ValueColor;
            }
            set
            {
                m_ValueColor = value;
            }
        }
        [System.ComponentModel.DefaultValue(false)]
        public bool UseValueColor
        {
            get
            {
                return m_UseValueColor;
            }
            set
            {
                m_UseValueColor = value;
            }
        }

        [System.ComponentModel.DefaultValue(true)]
        public bool UseValidity
        {
            get { return this.m_UseValidity; }
            set { this.m_UseValidity = value; }

        }
        /// <summary>
        /// This and the three members after it return false without doing anything; the button
        /// holds no editable value to read, set, validate or discard.
        /// </summary>
        public bool DiscardUnsavedChanges()
        {
            return false;
        }
        public bool GetValue(ref object value)
        {
            return false;
        }
        public bool SetValue(object value)
        {
            return false;
        }
        public bool ValidateVariable()
        {
            return false;
        }
        #endregion
        [System.ComponentModel.DefaultValue(null)]
        public string HelpContextId
        {
            get
            {
                return m_HelpContextId;
            }
            set
            {
                m_HelpContextId = value;
            }
        }
        [System.ComponentModel.DefaultValue(null)]
        public string HelpAnchor
        {
            get
            {
                return m_HelpAnchor;
            }
            set
            {
                m_HelpAnchor = value;
            }
        }
        #region Overrides
        /// <summary>
        /// The base handler runs first, so Click subscribers see the event before the variable is
        /// written.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Any other write mode skips the write; the result of WriteValue is not checked.
            if (m_WriteValueMode == enumWriteValueMode.UseContainerSetting || m_WriteValueMode == enumWriteValueMode.AutoWrite )
            {
                this.WriteValue();
            }
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Called from Lock, Unlock, the Handling setter and handling updates. The button is
        /// enabled only when it is neither read-only nor locked.
        /// </summary>
        private void UpdateLockStatus()
        {
            if (this.m_bReadonly || this.m_bLocked)
            {
                this.Enabled = false;
            }
            else
            {
                this.Enabled = true;
            }
            this.UpdateButtonColor();
        }

        /// <summary>
        /// Chooses the background from the enabled state. Example: with ReadOnlyColor Gray and no
        /// ValueColor, locking sets Gray; unlocking finds BackColor equal to Gray and restores
        /// m_DefColor.
        /// </summary>
        private void UpdateButtonColor()
        {
            if (this.Enabled)
            {
                if (!this.m_ValueColor.IsEmpty)
                {
                    // The value color shows only when the value is true and UseValueColor is on;
                    // otherwise the default color replaces it.
                    if (m_Value == true && m_UseValueColor)
                    {
                        this.BackColor = this.m_ValueColor;
                    }
                    else
                    {
                        this.BackColor = this.m_DefColor;
                    }
                }
                else if (this.BackColor == this.m_ReadonlyColor)
                {
                    // Removes a read-only color left over from the disabled state; any other color
                    // set from outside is kept.
                    this.BackColor = this.m_DefColor;
                }
            }
            else
            {
                // Without a read-only color, the background keeps whatever it had when the button
                // was disabled.
                if (!this.m_ReadonlyColor.IsEmpty)
                {
                    this.BackColor = this.m_ReadonlyColor;
                }
            }
        }
        /// <summary>
        /// Callback registered in InitializeControl; each call applies one attribute of the data
        /// item.
        /// </summary>
        private void UIDatatItem_Update(UIDataItem item, enumVarAttribute attribute)
        {
            if (this.IsDisposed == false)
            {
                // Queues the same call on the UI thread and returns; the queued call checks
                // IsDisposed again.
                if (this.InvokeRequired == true)
                {
                    this.BeginInvoke(new SELBERO.BaseUI.General.Action<UIDataItem, enumVarAttribute>(this.UIDatatItem_Update), new object[] { item, attribute });
                    return;
                }
                switch (attribute)
                {
                    case enumVarAttribute.Value:
                        // Values of other types are ignored and m_Value keeps its last state. For
                        // int or short, zero gives false and any other number gives true.
                        if (item.Value is int || item.Value is short)
                        {
                            try
                            {
                                m_Value = Convert.ToBoolean(item.Value);
                            }
                            catch
                            {
                                ;
                            }
                            // The color is refreshed only when a distinct value color is in use;
                            // otherwise the current background stays.
                            if ((m_ValueColor != m_DefColor) && m_UseValueColor)
                            {
                                UpdateButtonColor();
                            }
                        }
                        break;
                    case enumVarAttribute.Label:
                        switch (this.m_LabelUsage)
                        {
                            case enumLabelUsage.Text:
                                this.Text = item.Label;;
                                break;
                            case enumLabelUsage.Tooltip:
                                if (m_DisplayManager != null)
                                m_DisplayManager.SetTooltip(this, item.Label);
                                break;
                            case enumLabelUsage.TextAndTooltip:
                                this.Text = item.Label;
                                if (m_DisplayManager != null)
                                m_DisplayManager.SetTooltip(this, item.Label);
                                break;
                        }
                        break;
                    case enumVarAttribute.IsVisible:
                        // With UseValidity off, visibility updates from the data item are ignored.
                        if(this.m_UseValidity)
                        {
                            this.Visible = item.IsVisible;
                        }
                        break;
                    case enumVarAttribute.Handling:
                        if (m_UseHandling)
                        {
                            // With UseHandling off, the data item's handling is ignored, and only
                            // the Handling property and locking decide the enabled state.
                            m_bReadonly = (item.Handling == enumHandling.ReadOnly);
                            UpdateLockStatus();
                        }
                        break;
                }
            }
        }
        #endregion
	}
}
