/*
 * Binds a WinForms text box to a named variable held by a display manager, and writes the user's
 * edits back through a variable writer. InitializeControl registers UIDatatItem_Update for the
 * variable's visibility, handling, value and to-be-written state, and optionally for a validation
 * variable. OnTextChanged turns user edits into a changed state, shown as bold text or as an
 * Enter-key tooltip. The effective write mode then decides whether the text is written on leaving,
 * on Enter or only on an explicit WriteValue call, and whether it is reverted instead.
 * Programmatic Text assignments are wrapped in m_ChangeBlocked so they never count as edits.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using SELBERO.BaseUI.Interfaces;
using SELBERO.BaseUI.Classes;
using System.Threading;
using SELBERO.BaseUI.General;

namespace SELBERO.BaseUI.GenericControl
{
    /// <summary>
    /// The display manager must call InitializeControl before any value, handling or write traffic
    /// can flow, because the writer and manager references stay null until then.
    /// </summary>
    [ComVisibleAttribute(false)]
    public class BaseTextBox : TextBox, IBaseVariableManager, IBaseVariable, IBaseVariable2, SELBERO.BaseUI.Interfaces.IBaseHelp
    {
        /// <summary>
        /// An empty name means InitializeControl registers no variable callbacks.
        /// </summary>
        private string m_VariableName = "";
        /// <summary>
        /// Extra variable names whose current values are appended to the validation message.
        /// </summary>
        private string[] m_AdditionalValidateVariables;
        /// <summary>
        /// An empty name disables ValidateVariable, which then sends nothing and returns false.
        /// </summary>
        private string m_ValidateVariableName = "";
        private enumDataset m_Dataset;
        private IBaseDisplayManager m_DisplayManager;
        private IBaseVariableWriter m_VariableWriter;
        /// <summary>
        /// UseContainerSetting is resolved through ControlWriteValueMode each time it is read.
        /// </summary>
        private enumWriteValueMode m_WriteValueMode = enumWriteValueMode.UseContainerSetting;

        /// <summary>
        /// True from the first accepted user edit until WriteValue or DiscardUnsavedChanges resets
        /// it through SetChanged.
        /// </summary>
        private bool m_Changed;
        /// <summary>
        /// Set by each accepted edit and cleared once a validation message is sent or the edit is
        /// discarded, so a message goes out once per edit burst.
        /// </summary>
        private bool m_Validate;
        /// <summary>
        /// While true, OnTextChanged ignores Text changes, so programmatic assignments do not mark
        /// the control as edited.
        /// </summary>
        private bool m_ChangeBlocked;
        /// <summary>
        /// Captured in the constructor and restored by UpdateLockStatus when the control leaves the
        /// read-only or locked state.
        /// </summary>
        private Color m_DefBackColor;
        private bool m_DefTabStop;
        private Color m_DefForeColor;
        /// <summary>
        /// Read-only comes from Handling or the variable's handling attribute, while locked comes
        /// from Lock and Unlock. Either one triggers the read-only appearance.
        /// </summary>
        private bool m_bReadonly;
        private bool m_bLocked;
        private enumReadonlyHandlingMode m_ReadonlyHandlingMode;
        /// <summary>
        /// Color.Empty means a read-only control takes its parent's back color instead.
        /// </summary>
        private Color m_ReadonlyBackColor = Color.Empty;
        private string m_ValidCharacters = "";
        private bool m_UseValidity = true;
        /// <summary>
        /// Baseline text from the last value update or SetValue. Discarding reverts to it, and
        /// typing back to it cancels the changed state.
        /// </summary>
        private string m_Value = "";
        private string m_HelpContextId;
        private bool m_UseHandling = true;
        private bool m_ShowToBeWrittenState = true;
        private string m_LabelFormat = "";
        private string m_HelpAnchor;
        /// <summary>
        /// Raw value from the data item, kept so UpdateValue can reformat it whenever LabelFormat
        /// changes. It starts as "" so GetType works before the first update.
        /// </summary>
        private object m_ObjectValue = "";

        public BaseTextBox()
            : base()
        {
            m_DefForeColor = ForeColor;
            m_DefBackColor = BackColor;
            m_DefTabStop = TabStop;
        }

        /// <summary>
        /// In AutoWrite mode a pending edit is written before the writer and manager references are
        /// dropped. WriteValue does nothing if no edit is pending.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && m_VariableWriter != null)
            {
                if (ControlWriteValueMode == enumWriteValueMode.AutoWrite)
                {
                    WriteValue();
                }
            }
            m_VariableWriter = null;
            m_DisplayManager = null;
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the displayed text from m_ObjectValue, then stores the result as the new revert
        /// baseline m_Value.
        /// </summary>
        private void UpdateValue()
        {
            string val = "";
            m_ChangeBlocked = true;
            // Format specifiers are skipped for strings. For example, LabelFormat "0.00" with the
            // double 3.14159 gives "3.14", with the decimal separator of the current culture.
            if (m_LabelFormat!="" && m_ObjectValue.GetType()!=typeof(string))
            {
                val = string.Format("{0:"+m_LabelFormat+"}",m_ObjectValue);
            }
            else
            {
                val = m_ObjectValue.ToString();
            }
            // Blocking the change keeps this assignment from marking the control as edited.
            Text = TranslateReadValue(val);
            m_ChangeBlocked = false;
            m_Value = Text;                
        }
        /// <summary>
        /// Notifies subscribers and the writer only when the flag actually flips, so repeated calls
        /// with the same value are silent.
        /// </summary>
        private void SetChanged(bool changed)
        {
            if (m_Changed!=changed)
            {
                m_Changed = changed;
                if (OnChanged!=null)
                    OnChanged(this, m_Changed);
                if (m_VariableWriter!=null)
                    m_VariableWriter.OnChanged(this, m_Changed);
            }
        }

        /// <summary>
        /// Only the first call takes effect. The writer is the display manager itself when it
        /// implements IBaseVariableWriter; otherwise it is looked up from Parent, so Parent should
        /// already be set.
        /// </summary>
        void IBaseVariableManager.InitializeControl(IBaseDisplayManager displaymanager)
        {
            if (m_DisplayManager == null)
            {
                m_DisplayManager = displaymanager;
                if (displaymanager is IBaseVariableWriter)
                {
                    m_VariableWriter = displaymanager as IBaseVariableWriter;
                }
                else
                {
                    m_VariableWriter = BaseControl.GetVariableWriter(Parent);
                }
                if (m_VariableName != "")
                {
                    List<enumVarAttribute> variablelist = new List<enumVarAttribute>();
                    variablelist.Add(enumVarAttribute.IsVisible);
                    variablelist.Add(enumVarAttribute.Handling);
                    variablelist.Add(enumVarAttribute.Value);
                    variablelist.Add(enumVarAttribute.HasToBeWritten);
                    displaymanager.AddUIDataItem(m_Dataset, m_VariableName, new SELBERO.BaseUI.General.Action<UIDataItem, enumVarAttribute>(UIDatatItem_Update), variablelist.ToArray());
                }
                // The validation variable is always registered in the Offline dataset and listens
                // only for AdditionValue, which carries the UPDATE replies handled in
                // UIDatatItem_Update.
                if (m_ValidateVariableName != "")
                {
                    displaymanager.AddUIDataItem(enumDataset.Offline, m_ValidateVariableName, new SELBERO.BaseUI.General.Action<UIDataItem, enumVarAttribute>(UIDatatItem_Update), new enumVarAttribute[] { enumVarAttribute.AdditionValue });
                }
            }
        }
        /// <summary>
        /// Lock state is kept apart from m_bReadonly, so unlocking leaves a read-only handling in
        /// place.
        /// </summary>
        void IBaseVariableManager.Lock()
        {
            m_bLocked = true;
            UpdateLockStatus();
        }
        void IBaseVariableManager.Unlock()
        {
            m_bLocked = false;
            UpdateLockStatus();
        }

        [System.ComponentModel.DefaultValue(true)]
        public bool UseHandling
        {
            get
            {
                return m_UseHandling;
            }
            set
            {
                this.m_UseHandling = value;
            }
        }
        /// <summary>
        /// The getter reflects only m_bReadonly, not Lock. The setter treats every value other than
        /// ReadOnly as read-write.
        /// </summary>
        [System.ComponentModel.DefaultValue(enumHandling.ReadWrite)]
        public enumHandling Handling
        {
            get
            {
                if (m_bReadonly)
                {
                    return enumHandling.ReadOnly;
                }
                else
                {
                    return enumHandling.ReadWrite;
                }
            }
            set
            {
                if (value == enumHandling.ReadOnly)
                {
                    m_bReadonly = true;
                }
                else
                {
                    m_bReadonly = false;
                }
                UpdateLockStatus();
            }
        }
        public event DelegateOnChanged OnChanged;
        /// <summary>
        /// Sends a validation request and returns true whenever a validation variable is set,
        /// without checking the write result. For example, VariableName "Speed", Text "12" and an
        /// additional variable "Mode" whose current value is 3 give "VALIDATE:Speed=12|Mode=3".
        /// Additional variables whose current value cannot be read are left out.
        /// </summary>
        public bool ValidateVariable()
        {
            bool retval = false;
            if (m_ValidateVariableName!="")
            {
                string msg = "VALIDATE:" + m_VariableName + "=" + Text;
                if (m_AdditionalValidateVariables!=null)
                {
                    object currentvalue = null;
                    for (int index = 0; index < m_AdditionalValidateVariables.Length; index++) 
                    {
                        if (m_DisplayManager.GetCurrentValue(m_AdditionalValidateVariables[index], ref currentvalue))
                        {
                            msg = msg + "|" + m_AdditionalValidateVariables[index] + "=" + currentvalue.ToString();
                        }
                    }
                }
                // Requires m_VariableWriter and m_DisplayManager to be set, as they are after
                // InitializeControl.
                m_VariableWriter.WriteVariable(m_Dataset, m_DisplayManager.WriteMenuName, m_ValidateVariableName, msg);
                retval = true;
            }
            return retval;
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
        /// <summary>
        /// Always reports Text, and the setter discards the value given to it.
        /// </summary>
        [System.ComponentModel.DefaultValue(enumLabelUsage.Text)]
        public enumLabelUsage LabelUsage
        {
            get
            {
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

        /// <summary>
        /// Writes the translated text only when an edit is pending and a writer exists. Otherwise
        /// it returns true, so "nothing to write" counts as success. m_Value is not updated here;
        /// it changes only through SetValue or a value update.
        /// </summary>
        public bool WriteValue()
        {
            bool retval = false;
            if (m_Changed && m_VariableWriter != null)
            {
                retval = m_VariableWriter.WriteVariable(m_Dataset, m_DisplayManager.WriteMenuName, m_VariableName, TranslateWriteValue(Text));
                // Undoes whichever marker OnTextChanged set: the Enter tooltip in EnterKeyTrigger
                // mode, otherwise the bold font.
                if (this.ControlWriteValueMode == enumWriteValueMode.EnterKeyTrigger)
                {
                    if (m_DisplayManager != null && m_DisplayManager.ToolTip!=null)
                    {
                        m_DisplayManager.ToolTip.SetToolTip(this, "");
                    }
                }
                else
                {
                    Font = new Font(Font, FontStyle.Regular);
                }
                SetChanged(false);
            }
            else
            {
                retval = true;
            }
            return retval;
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

        /// <summary>
        /// Reverts an edit except in AutoWrite mode. It returns true only when an edit was actually
        /// pending and has been discarded.
        /// </summary>
        public bool DiscardUnsavedChanges()
        {
            bool retval = false;
            if (ControlWriteValueMode != enumWriteValueMode.AutoWrite && m_Changed)
            {
                if (Text != m_Value)
                {
                    // Blocked so the revert itself is not treated as a new edit.
                    m_ChangeBlocked = true;
                    Text = m_Value;
                    m_ChangeBlocked = false;
                }
                if (ControlWriteValueMode==enumWriteValueMode.EnterKeyTrigger)
                {
                    if (m_DisplayManager != null && m_DisplayManager.ToolTip!=null)
                    {
                        m_DisplayManager.ToolTip.SetToolTip(this, "");
                    }
                }
                else
                {
                    Font = new Font(Font, FontStyle.Regular);
                }
                SetChanged(false);
                m_Validate = false;
                retval = true;
            }
            return retval;
        }
        /// <summary>
        /// Returns the displayed text as it stands, without TranslateWriteValue.
        /// </summary>
        public bool GetValue(ref object value)
        {
            value = Text;
            return true;
        }
        /// <summary>
        /// Sets both the baseline and the text without marking an edit. m_ObjectValue is left
        /// untouched, so a later LabelFormat change redisplays the last data-item value.
        /// </summary>
        public bool SetValue(object value)
        {
            m_Value = value.ToString();
            m_ChangeBlocked = true;
            Text=m_Value;            
            m_ChangeBlocked = false;
            return true;
        }
        /// <summary>
        /// The Readonly mode makes the box read-only and out of the tab order, while other modes
        /// disable the control. The setter reapplies the current state at once.
        /// </summary>
        [System.ComponentModel.DefaultValue(enumReadonlyHandlingMode.Readonly)]
        public enumReadonlyHandlingMode ReadonlyHandlingMode
        {
            get
            {
                return m_ReadonlyHandlingMode;
            }
            set
            {
                m_ReadonlyHandlingMode = value;
                UpdateLockStatus();
            }
        }

        /// <summary>
        /// A changed format is applied immediately by reformatting the stored object value.
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        public string LabelFormat
        {
            get
            {
                return this.m_LabelFormat;
            }
            set
            {
                if (this.m_LabelFormat != value)
                {
                    this.m_LabelFormat = value;
                    UpdateValue();
                }
            }
        }

        public string HelpContextId
        {
            get
            {
                return this.m_HelpContextId;
            }
            set
            {
                this.m_HelpContextId = value;
            }
        }
        [System.ComponentModel.DefaultValue((string)null)]
        public string HelpAnchor
        {
            get
            {
                return this.m_HelpAnchor;
            }
            set
            {
                this.m_HelpAnchor = value;
            }
        }

        /// <summary>
        /// Non-empty values enable the character check in OnTextChanged.
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        public string ValidCharacters
        {
            get
            {
                return m_ValidCharacters;
            }
            set
            {
                m_ValidCharacters = value;
            }
        }
        /// <summary>
        /// Only used in the Readonly handling mode.
        /// </summary>
        [System.ComponentModel.DefaultValue(typeof(Color), "")]
        public Color ReadOnlyBackColor
        {
            get
            {
                return this.m_ReadonlyBackColor;
            }
            set
            {
                this.m_ReadonlyBackColor = value;
            }
        }

        [System.ComponentModel.DefaultValue("")]
        public string ValidationVariableName
        {
            get
            {
                return this.m_ValidateVariableName;
            }
            set
            {
                this.m_ValidateVariableName = value;
            }
        }
        /// <summary>
        /// The array is stored as given and read each time ValidateVariable runs.
        /// </summary>
        public void SetAdditionalValidationVariables(string[] variables)
        {
            m_AdditionalValidateVariables = variables;
        }
        /// <summary>
        /// Leave and WM_KILLFOCUS can both fire for one focus loss. The second call finds m_Changed
        /// and m_Validate already cleared, so it writes or validates nothing.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            this.ValidateAndWriteValue(false);
            base.OnLeave(e);
        }

        /// <summary>
        /// Kill-focus also arrives when focus moves to another window, where Leave is not raised.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // WM_KILLFOCUS
            if (m.Msg == 0x0008)
            {
                this.ValidateAndWriteValue(false);
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// The default fore color follows the parent, so the to-be-written color reset uses the
        /// parent's current color.
        /// </summary>
        protected override void OnParentForeColorChanged(EventArgs e)
        {
            base.OnParentForeColorChanged(e);
            if (Parent!=null)
            {
                this.m_DefForeColor = this.Parent.ForeColor;
                ForeColor = this.Parent.ForeColor;
            }
        }

        /// <summary>
        /// Only unblocked changes are handled. The first accepted edit marks the control as
        /// changed, and editing back to the baseline text discards the change again.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            if (!m_ChangeBlocked)
            {
                bool validChange = true;
                if (m_ValidCharacters!="")
                {
                    // Blocked so any Text change made while checking characters is not treated as
                    // a further edit. When the text is rejected, the caret is moved to the end.
                    m_ChangeBlocked = true;
                    validChange = CToolFunctions.ValidateControlText(this, m_ValidCharacters);
                    if (!validChange)
                    {
                        SelectionStart = Text.Length;
                    }
                    m_ChangeBlocked = false;
                }
                if (validChange)
                {
                    if (!m_Changed)
                    {
                        this.SetChanged(true);
                        if (ControlWriteValueMode==enumWriteValueMode.EnterKeyTrigger)
                        {
                            if (m_DisplayManager != null && m_DisplayManager.ToolTip != null)
                            {
                                m_DisplayManager.ToolTip.SetToolTip(this, m_DisplayManager.KeyEnterTooltip);
                            }
                        }
                        else if (ControlWriteValueMode != enumWriteValueMode.ExplicitTriggerNoHighlight)
                        {
                            Font = new Font(Font, FontStyle.Bold);
                        }
                    }
                    else if (m_Value == Text)
                    {
                        this.DiscardUnsavedChanges();
                    }
                    m_Validate = true;
                }
                // DataChanged is raised for every unblocked change, including rejected ones.
                OnDataChanged();
            }
            base.OnTextChanged(e);
        }

        /// <summary>
        /// Enter validates and writes with the Enter flag. In the AutoWrite and EnterKeyTrigger
        /// modes the key is marked handled. Escape reverts only in EnterKeyTrigger mode.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char key = e.KeyChar;
            switch (key)
            {
                case (char)(Keys.Return):
                    this.ValidateAndWriteValue(true);
                    enumWriteValueMode mode = this.ControlWriteValueMode;
                    if (mode == enumWriteValueMode.AutoWrite || mode == enumWriteValueMode.EnterKeyTrigger)
                    {
                        e.Handled = true;
                    }
                    break;
                case (char)(Keys.Escape):
                    if (ControlWriteValueMode == enumWriteValueMode.EnterKeyTrigger)
                    {
                        this.DiscardUnsavedChanges();
                        e.Handled = true;
                    }
                    break;
            }
            base.OnKeyPress(e);
        }
        /// <summary>
        /// Reapplies the lock state so a read-only box without its own color keeps matching the
        /// parent's back color.
        /// </summary>
        protected override void OnParentBackColorChanged(EventArgs e)
        {
            base.OnParentBackColorChanged(e);
            UpdateLockStatus();
        }

        /// <summary>
        /// Resolves UseContainerSetting to the display manager's default mode, or to AutoWrite
        /// before InitializeControl has run.
        /// </summary>
        private enumWriteValueMode ControlWriteValueMode
        {
            get
            {
                enumWriteValueMode retmode = m_WriteValueMode;
                if (m_WriteValueMode == enumWriteValueMode.UseContainerSetting)
                {
                    if (m_DisplayManager != null)
                    {
                        retmode = m_DisplayManager.DefaultWriteValueMode;
                    }
                    else
                    {
                        retmode = enumWriteValueMode.AutoWrite;
                    }
                }
                return retmode;
            }
        }
        /// <summary>
        /// Validation runs before any write, and only if an edit happened since the last
        /// validation. In EnterKeyTrigger mode it runs only when Enter triggered it.
        /// </summary>
        private void ValidateAndWriteValue(bool enterkeyflag)
        {
            enumWriteValueMode mode = ControlWriteValueMode;
            if (m_Validate)
            {
                if (m_VariableWriter != null)
                {
                    if (mode != enumWriteValueMode.EnterKeyTrigger || ((mode == enumWriteValueMode.EnterKeyTrigger) & enterkeyflag))
                    {
                        m_Validate = false;
                        this.ValidateVariable();
                    }
                }
            }
            // AutoWrite writes on any trigger. EnterKeyTrigger writes on Enter but discards the
            // edit on focus loss. Other modes wait for an explicit WriteValue call.
            switch(mode)
            {
                case enumWriteValueMode.AutoWrite:
                    WriteValue();
                    break;
                case enumWriteValueMode.EnterKeyTrigger:
                    if (enterkeyflag)
                    {
                        WriteValue();
                        
                    }
                    else
                    {
                        DiscardUnsavedChanges();
                    }
                    break;
            }
        }
        /// <summary>
        /// Read-only or locked gives either a read-only, non-tab-stop box or a disabled one,
        /// depending on the handling mode. With Color.Empty and no parent, BackColor is left
        /// unchanged.
        /// </summary>
        private void UpdateLockStatus()
        {
            if (m_bReadonly || m_bLocked)
            {
                if (this.m_ReadonlyHandlingMode == enumReadonlyHandlingMode.Readonly)
                {
                    if (this.m_ReadonlyBackColor == Color.Empty)
                    {
                        if (Parent!=null)
                        {
                            BackColor = Parent.BackColor;
                        }
                    }
                    else
                    {
                        BackColor = this.m_ReadonlyBackColor;
                    }
                    TabStop = false;
                    ReadOnly = true;
                }
                else
                {
                    Enabled = false;
                }
            }
            else 
            {
                if (m_ReadonlyHandlingMode == enumReadonlyHandlingMode.Readonly)
                {
                    BackColor = m_DefBackColor;
                    TabStop = m_DefTabStop;
                    ReadOnly = false;
                }
                else
                {
                    Enabled = true;
                }
            }
        }
        /// <summary>
        /// Subclass hook applied to the text just before it is written. It is the identity here.
        /// </summary>
        protected virtual string TranslateWriteValue(string text)
        {
            return text;
        }
        /// <summary>
        /// Subclass hook applied to the formatted value before it is shown. It is the identity
        /// here.
        /// </summary>
        protected virtual string TranslateReadValue(string text)
        {
            return text;
        }
        public event EventHandler DataChanged;
        protected virtual void OnDataChanged()
        {
            EventHandler handler = DataChanged;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }
        /// <summary>
        /// Callbacks from other threads are re-posted to the UI thread with BeginInvoke, and
        /// updates that arrive after disposal are ignored.
        /// </summary>
        private void UIDatatItem_Update(UIDataItem item, enumVarAttribute attribute)
        {
            if (!this.IsDisposed)
            {
                if (this.InvokeRequired)
                {
                    BeginInvoke(new SELBERO.BaseUI.General.Action<UIDataItem, enumVarAttribute>(UIDatatItem_Update), new object[]{item, attribute});
                }
                else
                {
                    
                    if (item.VariableName == m_VariableName)
                    {
                        switch (attribute)
                        {
                            case enumVarAttribute.Label:
                            case enumVarAttribute.Unit:
                                break;
                            case enumVarAttribute.Value:
                                {
                                    // A new value first throws away any unsaved edit, except in
                                    // AutoWrite mode where discarding does nothing, and then
                                    // reformats and replaces the baseline.
                                    this.m_ChangeBlocked = true;
                                    this.DiscardUnsavedChanges();
                                    this.m_ChangeBlocked = false;
                                    m_ObjectValue = item.Value;
                                    UpdateValue();
                                }
                                break;
                            case enumVarAttribute.IsVisible:
                                if (m_UseValidity)
                                {
                                    this.Visible = item.IsVisible;
                                }
                                break;
                            case enumVarAttribute.Handling:
                                if (m_UseHandling)
                                {
                                    // Sets m_bReadonly directly, bypassing the Handling setter,
                                    // and then reapplies the lock state.
                                    m_bReadonly = item.Handling == enumHandling.ReadOnly;
                                    UpdateLockStatus();
                                }
                                break;
                            // In EnterKeyTrigger mode the to-be-written color is not applied, and
                            // the current fore color is left as it is.
                            case enumVarAttribute.HasToBeWritten:
                                if (this.ControlWriteValueMode != enumWriteValueMode.EnterKeyTrigger)
                                {
                                    if (m_ShowToBeWrittenState && item.HasToBeWritten)
                                    {
                                        this.ForeColor = Consts.CCOLOR_TOBEWRITTEN;                                    
                                    }
                                    else
                                    {
                                        this.ForeColor = m_DefForeColor;
                                    }
                                }
                                break;
                        }
                    }
                    else if (attribute == enumVarAttribute.AdditionValue)
                    {
                        // Expects text of the form "UPDATE:name=value" for this control's
                        // variable. After the two NextString checks, the rest left in val becomes
                        // the text.
                        string val = item.Value.ToString();
                        if (CToolFunctions.NextString(ref val, ":")=="UPDATE")
                        {
                            if (CToolFunctions.NextString(ref val, "=")==m_VariableName)
                            {
                                m_ChangeBlocked = true;
                                Text = val;
                                m_ChangeBlocked = false;
                                // Forcing m_Changed makes WriteValue send the replaced value
                                // straight back. m_Value is not updated.
                                if (ControlWriteValueMode == enumWriteValueMode.AutoWrite ||
                                    ControlWriteValueMode == enumWriteValueMode.EnterKeyTrigger)
                                {
                                    m_Changed = true;
                                    WriteValue();
                                }
                            }
                        } 
                    }
                }
            }
        }
    }
}
