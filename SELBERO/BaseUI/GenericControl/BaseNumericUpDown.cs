/*
 * Binds a NumericUpDown to a named variable held by a display manager and keeps the displayed
 * number, the last committed value and the write state in step.
 * IBaseVariableManager.InitializeControl registers data items whose updates arrive through
 * UIDatatItem_Update. User edits are detected by comparing the displayed Value with m_Value,
 * flagged through SetChanged, and then written, validated or discarded according to the mode
 * resolved by ControlWriteValueMode. Assignments to Value made by code are wrapped in
 * m_ChangeBlocked so OnTextChanged does not treat them as edits. InitializeControl must run before
 * WriteValue or ValidateVariable, since both use the display manager it stores.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using SELBERO.BaseUI;
using SELBERO.BaseUI.Classes;
using SELBERO.BaseUI.General;

namespace SELBERO.BaseUI.GenericControl
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class BaseNumericUpDown : NumericUpDown, IBaseVariableManager, IBaseVariable, System.ComponentModel.ISupportInitialize
    {
        /// <summary>
        /// Created in InitializeComponent and disposed in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private enumDataset m_Dataset = enumDataset.Offline;
        private string m_ValidateVariableName = "";
        private string[] m_AdditionalValidateVariables = null;
        private IBaseDisplayManager m_DisplayManager = null;
        private IBaseVariableWriter m_VariableWriter = null;
        private string m_VariableName = "";
        private string m_Scope = "GLOBAL";
        /// <summary>
        /// True while the shown value has not been written; changed only through SetChanged (except
        /// in the update callback), so listeners hear each transition.
        /// </summary>
        private bool m_Changed = false;
        /// <summary>
        /// Set by every unblocked text change and cleared once a validation request is sent or the
        /// edit is discarded, so one edit triggers at most one validation.
        /// </summary>
        private bool m_Validate = false;
        /// <summary>
        /// Read-only and locked are kept apart: Handling and data updates drive this flag,
        /// Lock/Unlock drive m_bLocked, and either one greys the control and blocks keys.
        /// </summary>
        private bool m_bReadOnly = false;
        private bool m_bLocked = false;
        /// <summary>
        /// The three defaults are captured in the constructor, so updateLockStatus and the
        /// to-be-written colouring restore these values, not ones assigned to the properties later.
        /// </summary>
        private Color m_DefBackColor;
        private bool m_DefTabStop;
        private Color m_DefForeColor;
        /// <summary>
        /// Color.Empty means the read-only colour is taken from the parent's BackColor.
        /// </summary>
        private Color m_ReadonlyBackColor = Color.Empty;
        /// <summary>
        /// Last value committed by the user or received from the data bus; DiscardUnsavedChanges
        /// restores the display to it and WriteValue sends it.
        /// </summary>
        private int m_Value;
        /// <summary>
        /// UseContainerSetting defers the choice to the display manager; see ControlWriteValueMode.
        /// </summary>
        private enumWriteValueMode m_WriteValueMode = enumWriteValueMode.UseContainerSetting;
        private bool m_UseValidity = true;
        private bool m_UseHandling = true;
        private bool m_ShowToBeWrittenState = true;
        //Control event handler
        private DelegateOnChanged m_OnChangedEvent = null;

        ////////////////////////////////////////////////////////////////////////////////////////
        //  Constructor / Destructor
        ////////////////////////////////////////////////////////////////////////////////////////
        public BaseNumericUpDown()
            : base()
        {
            this.InitializeComponent();
            m_DefForeColor = this.ForeColor;
            m_DefBackColor = this.BackColor;
            m_DefTabStop = this.TabStop;

            // Seeded from the initial Value; EndInit seeds it again once designer settings have
            // been applied.
            m_Value = (int)this.Value;
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // In AutoWrite mode any pending edit is flushed before the writer reference is
                // cleared below; WriteValue does nothing unless m_Changed is set.
                if ((m_VariableWriter != null) && (this.ControlWriteValueMode == enumWriteValueMode.AutoWrite))
                {
                    //auto writer support OnChange Event chain
                    this.WriteValue();                       
                }
                if (components != null)
                {
                    components.Dispose();
                }
                //at the end, set writer to null - otherwise writevalue does not work
                
            }

            m_VariableWriter = null;
            m_DisplayManager = null;

            base.Dispose(disposing);
        }
   
        //////////////////////////////////////////////////////
        //Internal Members
        //////////////////////////////////////////////////////

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        void IBaseVariableManager.InitializeControl(IBaseDisplayManager displaymanager)
        {

            // Only the first call takes effect; later calls with another manager are ignored.
            if (m_DisplayManager == null)
            {
                m_DisplayManager = displaymanager;
                if (displaymanager  is IBaseVariableWriter)
                {
                    m_VariableWriter = displaymanager as IBaseVariableWriter;
                }
                else
                {
                    // When the manager is not itself a writer, the writer is looked up from
                    // Parent, so the control must already be placed in its container at this
                    // point.
                    m_VariableWriter = BaseControl.GetVariableWriter(this.Parent);
                }
                if (m_VariableName != "")
                {
                    // The main variable subscribes to visibility, handling, value and
                    // to-be-written updates; Label and Unit updates are not requested.
                    List<enumVarAttribute> al = new List<enumVarAttribute>();
                    al.Add(enumVarAttribute.IsVisible);
                    al.Add(enumVarAttribute.Handling);
                    al.Add(enumVarAttribute.Value);
                    al.Add(enumVarAttribute.HasToBeWritten);
                    displaymanager.AddUIDataItem(this.m_Dataset, m_VariableName,
                        new General.Action<UIDataItem,enumVarAttribute>(UIDatatItem_Update), al.ToArray());
                }
                // The validation variable is always registered in the Offline dataset with
                // attribute None; its replies reach the else branch of UIDatatItem_Update as
                // "UPDATE:name=value" text.
                if (m_ValidateVariableName != "")
                    displaymanager.AddUIDataItem(enumDataset.Offline, m_ValidateVariableName,
                        new General.Action<UIDataItem, enumVarAttribute>(UIDatatItem_Update),
                        enumVarAttribute.None);
            }
        }

        void IBaseVariableManager.Lock()
        {
            m_bLocked = true;
            // Recomputes colour and TabStop from both flags, so unlocking leaves the control
            // read-only if Handling still says so.
            this.updateLockStatus();
        }

        void IBaseVariableManager.Unlock()
        {
            m_bLocked = false;
            this.updateLockStatus();
        }

        //////////////////////////////////////////////////////
        // External ( Designer ) Members
        //////////////////////////////////////////////////////
        // IBaseVariableManager
        //////////////////////////////////////////////////////

        [System.ComponentModel.DefaultValue(true)]
        public bool UseHandling
        {
            get
            {
                return m_UseHandling;
            }
            set
            {
                m_UseHandling = value;
            }
        }

        [System.ComponentModel.DefaultValue(enumHandling.ReadWrite)]
        public enumHandling Handling
        {
            get
            {
                // Derived from m_bReadOnly, which the Handling data update can also change, so
                // this reflects the latest of the two.
                if (m_bReadOnly == false)
                    return enumHandling.ReadWrite;
                return enumHandling.ReadOnly;
            }
            set
            {
                if (value == enumHandling.ReadOnly)
                    m_bReadOnly = true;
                else
                    m_bReadOnly = false;
                // Colours and TabStop are applied at once rather than on the next update.
                this.updateLockStatus();
            }
        }

        // IBaseVariable
        event DelegateOnChanged IBaseVariable.OnChanged
        {
            add
            {
                // Subscription changes are serialised on the control instance.
                lock (this)
                    m_OnChangedEvent += value;
            }
            remove
            {
                lock (this)
                    m_OnChangedEvent -= value;
            }
        }

        //IBaseVariableManager
        public bool ValidateVariable()
        {
            bool ret = false;
            // Without a validation variable name nothing is sent and false is returned.
            if (m_ValidateVariableName != "")
            {
                // For VariableName "SPEED" and text "12" the request starts as
                // "VALIDATE:SPEED=12".
                string vv = "VALIDATE:" + m_VariableName + "=" + this.Text;

                if (m_AdditionalValidateVariables != null)
                {
                    object value = null;
                    for (int i = 0; i < m_AdditionalValidateVariables.Length; i++)
                    {
                        // An extra variable is appended only when the manager can supply its
                        // current value, e.g. "VALIDATE:SPEED=12|LIMIT=30"; others are skipped
                        // silently.
                        if (m_DisplayManager.GetCurrentValue(m_AdditionalValidateVariables[i], ref value) == true)
                            vv = vv + "|" + m_AdditionalValidateVariables[i] + "=" + value.ToString();
                    }
                }
                
                // The request goes to the validation variable, not to VariableName, under the
                // manager's WriteMenuName.
                m_VariableWriter.WriteVariable(this.m_Dataset,
                    m_DisplayManager.WriteMenuName, m_ValidateVariableName, vv);
                ret = true;
            }
            return ret;
        }

        [System.ComponentModel.DefaultValue("")]
        public string VariableName
        {
            get
            {
                return m_VariableName;
            }
            set
            {
                m_VariableName = value;
            }
        }

        [System.ComponentModel.DefaultValue(enumDataset.Offline)]
        public enumDataset Dataset
        {
            get
            {
                return m_Dataset;
            }
            set
            {
                m_Dataset = value;
            }
        }

        [System.ComponentModel.DefaultValue(true)]
        public bool ShowToBeWrittenState
        {
            get
            {
                return m_ShowToBeWrittenState;
            }
            set
            {
                m_ShowToBeWrittenState = value;
            }
        }

        [System.ComponentModel.DefaultValue(enumLabelUsage.Text)]
        public enumLabelUsage LabelUsage
        {
            get
            {
                // Always reports Text; the setter ignores its value.
                return enumLabelUsage.Text;
            }
            set
            {
            }
        }

        [System.ComponentModel.DefaultValue(enumWriteValueMode.UseContainerSetting)]
        public enumWriteValueMode WriteValueMode
        {
            get
            {
                return m_WriteValueMode;
            }
            set
            {
                m_WriteValueMode = value;
            }
        }

        public bool WriteValue()
        {
            bool ret = false;

            // Writes m_Value only when an edit is pending and a writer exists; with nothing
            // pending it returns true as if the write succeeded.
            if ((m_Changed == true) && (m_VariableWriter != null))
            {
                ret = m_VariableWriter.WriteVariable(m_Dataset, m_DisplayManager.WriteMenuName,
                    m_VariableName, m_Value);
                // Removes the bold highlight that OnTextChanged applied on the first edit.
                this.Font = new Font(this.Font, FontStyle.Regular );
                this.SetChanged(false);
            }
            else
            {
                ret = true;
            }
            return ret;
        }

        [System.ComponentModel.DefaultValue(true)]
        public bool UseValidity
        {
            get
            {
                return m_UseValidity;
            }
            set
            {
                m_UseValidity = value;
            }
        }

        public bool DiscardUnsavedChanges()
        {
            bool ret = false;
            // AutoWrite never discards, since its edits are written immediately; otherwise only a
            // pending edit is rolled back.
            if ((this.ControlWriteValueMode != enumWriteValueMode.AutoWrite) && (m_Changed == true))
            {
                //discard changes and display current value
                this.Value = (decimal)m_Value;
                this.Font = new Font(this.Font, FontStyle.Regular);
                this.SetChanged(false);
                // Cleared after the Value assignment above, because OnTextChanged sets it again
                // whenever it runs unblocked.
                m_Validate = false;
                ret = true;
            }
            return ret;
        }

        public bool GetValue(ref object value)
        {
            bool ret = false;
            // The type of the incoming value selects the case: passing a boxed int such as
            // (object)0 returns m_Value, any other type leaves value untouched and returns false.
            if (value is int)
            {
                value = m_Value;
                ret = true;
            }
            return ret;
        }
        public bool SetValue(object value)
        {
            // The argument must convert to an int and lie within Minimum..Maximum; Convert.ToInt32
            // and the Value setter throw otherwise, and no exception is caught here.
            m_Value = Convert.ToInt32(value);
            // Blocking change tracking keeps this programmatic set from being treated as a user
            // edit; m_Changed itself is not reset.
            m_ChangeBlocked = true;
            this.Value = (decimal)m_Value;
            m_ChangeBlocked = false;
            return true;
        }

        //
        //Member oriented by MSDN architecture Design Rules  
        //Raising an Event on property Change
        //

        public event EventHandler DataChanged;

        protected virtual void OnDataChanged()
        {

            // Copied to a local so a handler removed between the check and the call cannot cause a
            // null invocation.
            EventHandler handler = DataChanged;

            if (handler != null)
            {

                handler(this, new EventArgs()); 
            }
        }

        [System.ComponentModel.DefaultValue("GLOBAL")]
        public string Scope
        {
            get
            {
                return m_Scope;
            }
            set
            {
                m_Scope = value;
            }
        }

        [System.ComponentModel.DefaultValue(typeof(Color), "Empty")]
        public System.Drawing.Color ReadOnlyBackColor
        {
            get
            {
                return m_ReadonlyBackColor;
            }
            set
            {
                m_ReadonlyBackColor = value;
            }
        }

        [System.ComponentModel.DefaultValue("")]
        public string ValidationVariableName
        {
            get
            {
                return m_ValidateVariableName;
            }
            set
            {
                m_ValidateVariableName = value;
            }
        }
        // Event-Methoden

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // A click on the spin buttons commits the new number to m_Value first, so in
            // EnterKeyTrigger mode the discard in ValidateAndWriteValue keeps the clicked value
            // instead of reverting it.
            if (m_Value != (int)this.Value)
            {
                m_Changed = true;
                m_Value = (int)this.Value;
                this.ValidateAndWriteValue(false);
                OnDataChanged();
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            if (m_Value != (int)this.Value)
            {
                m_Changed = true;
                // In EnterKeyTrigger mode m_Value is left as is, so ValidateAndWriteValue(false)
                // discards the edit: with m_Value 5 and display 8, leaving the control shows 5
                // again.
                if (this.ControlWriteValueMode != enumWriteValueMode.EnterKeyTrigger)
                    m_Value = (int)this.Value;
                this.ValidateAndWriteValue(false);
                OnDataChanged();
            }
            base.OnLostFocus(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // Blocked during programmatic sets and until EndInit, because the flag starts true.
            if ((m_ChangeBlocked == false))
            {
                if (m_Changed == false)
                {
                    // The first edit marks the control changed, then highlights by mode: a
                    // key-enter tooltip in EnterKeyTrigger, no highlight in
                    // ExplicitTriggerNoHighlight, bold font otherwise.
                    this.SetChanged(true);
                    if (this.ControlWriteValueMode == enumWriteValueMode.EnterKeyTrigger)
                    {
                        //show keyenter-tooltip
                        if ((m_DisplayManager != null) && (m_DisplayManager.ToolTip != null))
                            m_DisplayManager.ToolTip.SetToolTip(this, m_DisplayManager.KeyEnterTooltip);
                    }
                    else if (this.ControlWriteValueMode != enumWriteValueMode.ExplicitTriggerNoHighlight)
                        this.Font = new Font(this.Font, FontStyle.Bold);
                }
                else if ((decimal)m_Value == this.Value)
                {
                    //reset to original value
                    this.DiscardUnsavedChanges();
                }
                // Set even when the edit was just discarded above, so a later trigger may still
                // send a validation request.
                m_Validate = true;
            }
            base.OnTextChanged(e);
        }
        // override OnTextChanged-Event

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char ch = e.KeyChar;
            switch (ch)
            {
                // Enter commits the displayed number and forces validation and writing even in
                // EnterKeyTrigger mode.
                case (char)(Keys.Enter):
                    // We´ll assume that the value has been chanded.
                    m_Value = (int)this.Value;
                    this.ValidateAndWriteValue(true);
                    enumWriteValueMode mode = this.ControlWriteValueMode;
                    // In AutoWrite and EnterKeyTrigger the Enter key is marked handled once it has
                    // been acted on.
                    if ((mode == enumWriteValueMode.AutoWrite) || (mode == enumWriteValueMode.EnterKeyTrigger))
                        e.Handled = true;
                    break;
                case (char)(Keys.Escape):
                    // Escape rolls back only in EnterKeyTrigger mode; in other modes it passes
                    // through unchanged.
                    if (this.ControlWriteValueMode == enumWriteValueMode.EnterKeyTrigger)
                    {
                        DiscardUnsavedChanges();
                        e.Handled = true;
                    }
                    break;
            }
            base.OnKeyPress(e);
        }
        // override OnKeyPress-Event

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Key input is swallowed while either read-only or locked.
            if ((m_bReadOnly == true) || (m_bLocked == true))
            {
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }


        //
        //Class internal functions
        //
        private void ValidateAndWriteValue(bool enterkeyflag)
        {
            enumWriteValueMode mode = this.ControlWriteValueMode;

            //validate value and write it if necessary
            if ((m_Validate == true) && (m_VariableWriter != null))
            {
                // Validation needs a pending edit and a writer; in EnterKeyTrigger mode it waits
                // for the Enter key.
                if ((mode != enumWriteValueMode.EnterKeyTrigger) ||
                    ((mode == enumWriteValueMode.EnterKeyTrigger) && (enterkeyflag == true)))
                {
                    m_Validate = false;
                    //validate value
                    this.ValidateVariable();
                }
            }
            //write value according to mode
            switch (mode)
            {
                // Modes not listed here leave the edit pending until WriteValue or
                // DiscardUnsavedChanges is called from outside.
                case enumWriteValueMode.AutoWrite:
                    WriteValue();
                    break;
                case enumWriteValueMode.EnterKeyTrigger:
                    if (enterkeyflag == true)
                    {
                        //write value
                        WriteValue();
                    }
                    else
                    {
                        //reset to original value
                        this.DiscardUnsavedChanges();
                    }
                    break;
            }
        }
        

        private void SetChanged(bool changed)
        {
            // Notifies only on a real transition, first the control's own subscribers, then the
            // writer.
            if (m_Changed != changed)
            {
                m_Changed = changed;
                //chain control event
                if (m_OnChangedEvent != null)
                {
                    m_OnChangedEvent(this, m_Changed);
                }
                //chain manager event
                if (m_VariableWriter != null)
                    m_VariableWriter.OnChanged(this, m_Changed);
            }

        }

        private enumWriteValueMode ControlWriteValueMode
        {
            get
            {
                enumWriteValueMode mode = m_WriteValueMode;
                // An explicit mode wins; UseContainerSetting takes the manager's default, or
                // AutoWrite while no manager is attached.
                if (m_WriteValueMode == enumWriteValueMode.UseContainerSetting)
                {
                    if (m_DisplayManager != null)
                    {
                        mode = m_DisplayManager.DefaultWriteValueMode;
                    }
                    else
                    {
                        mode = enumWriteValueMode.AutoWrite;
                    }
                }
                return mode;
            }
        }

        private void updateLockStatus()
        {
            if ((m_bReadOnly == true) || (m_bLocked == true))
            {
                // With no read-only colour the parent's colour is borrowed so the box blends in;
                // without a parent the back colour is left unchanged.
                if (m_ReadonlyBackColor == System.Drawing.Color.Empty)
                {
                    if (this.Parent != null)
                        this.BackColor = this.Parent.BackColor;
                }
                else
                    this.BackColor = m_ReadonlyBackColor;
                // Read-only or locked controls are also taken out of the tab order; unlocking
                // restores the captured TabStop.
                this.TabStop = false;
            }
            else
            {
                this.BackColor = m_DefBackColor;
                this.TabStop = m_DefTabStop;
            }
        }

        public void SetAdditionalValidationVariables(string[] variables)
        {
            // Stored as given and read by ValidateVariable; null means no extra variables.
            m_AdditionalValidateVariables = variables;
        }

        #region ISupportInitialize Members

        /// <summary>
        /// Starts true so property values set by the designer before EndInit are not counted as
        /// edits.
        /// </summary>
        private bool m_ChangeBlocked = true;

        void System.ComponentModel.ISupportInitialize.BeginInit()
        {
            m_ChangeBlocked = true;
            this.BeginInit();
        }

        void System.ComponentModel.ISupportInitialize.EndInit()
        {
            this.EndInit();
            // Reseeds m_Value from the designer-set Value before change tracking is enabled.
            m_Value = (int)this.Value;
            m_ChangeBlocked = false;
        }
        #endregion

        #region "Databus Callback handling"

        private void UIDatatItem_Update(UIDataItem item, enumVarAttribute attribute)
        {
            // Late updates after disposal are dropped.
            if (this.IsDisposed == true)
                return;

            // Updates may arrive on another thread; they are re-posted to the UI thread and
            // handled there.
            if (this.InvokeRequired == true)
            {
                this.BeginInvoke(new General.Action<UIDataItem, enumVarAttribute>(UIDatatItem_Update), new object[] { item, attribute });
                return;
            }

            if (item.VariableName == m_VariableName)           
            {
                switch (attribute)
                {
                    case enumVarAttribute.Label:
                    case enumVarAttribute.Unit :
                        break;
                    case enumVarAttribute.Value:
                        int newval = 0;
                        // A value that cannot be converted is shown as 0, then clamped: with
                        // Minimum 0 and Maximum 100, 150 becomes 100 and -5 becomes 0.
                        try
                        {
                            newval = Convert.ToInt32(item.Value);
                        }
                        catch
                        {
                            newval = 0;
                        }
                        if ((decimal)newval < this.Minimum)
                            newval = (int)this.Minimum;
                        else if ((decimal)newval > this.Maximum)
                            newval = (int)this.Maximum;                        
                        // A pending user edit is thrown away before the new value is shown with
                        // change tracking blocked, so the bus value wins.
                        if (newval != m_Value)
                        {
                            //if value was changed before then reset to original value
                            this.DiscardUnsavedChanges();

                            m_ChangeBlocked = true;
                            m_Value = newval;
                            this.Value = (decimal)newval;
                            m_ChangeBlocked = false;
                        }

                        break;
                    case enumVarAttribute.IsVisible :
                        // Visibility follows the item only when UseValidity is on.
                        if (m_UseValidity == false)
                            break;
                        this.Visible = item.IsVisible;
                        break;
                    case enumVarAttribute.Handling :
                        if (m_UseHandling == false)
                            break;
                        // Writes the same flag as the Handling property, so the latest of the two
                        // applies.
                        m_bReadOnly = (item.Handling == enumHandling.ReadOnly );
                        this.updateLockStatus();
                        break;
                    case enumVarAttribute.HasToBeWritten :
                        // EnterKeyTrigger mode ignores the to-be-written state and keeps its
                        // colour.
                        if (this.ControlWriteValueMode == enumWriteValueMode.EnterKeyTrigger)
                            break;
                        if ((m_ShowToBeWrittenState == true) && (item.HasToBeWritten == true))
                        {
                            this.ForeColor = Consts.CCOLOR_TOBEWRITTEN;
                        }
                        else
                        {
                            this.ForeColor = m_DefForeColor;
                        }
                        break;
                }
            }
            else if (attribute == enumVarAttribute.None)
            {
                // A reply "UPDATE:SPEED=42" yields "UPDATE", then "SPEED" with val "42"; a match
                // shows 42 clamped to the range.
                string val = item.Value.ToString();
                if (CToolFunctions.NextString(ref val, ":") == "UPDATE")
                {
                    if (CToolFunctions.NextString(ref val, "=") == m_VariableName)
                    {
                        m_ChangeBlocked = true;
                        m_Value = (int)Math.Max(this.Minimum, Math.Min(this.Maximum, (decimal)CToolFunctions.ToInt(val)));
                        this.Value = (decimal)m_Value;
                        m_ChangeBlocked = false;
                        // In AutoWrite and EnterKeyTrigger modes the validated value is marked
                        // changed and written back at once; other modes only display it.
                        if ((this.ControlWriteValueMode == enumWriteValueMode.AutoWrite) ||
                            (this.ControlWriteValueMode == enumWriteValueMode.EnterKeyTrigger))
                        {
                            m_Changed = true;
                            this.WriteValue();
                        }
                    }
                }
            }
        }
#endregion

    }
}
