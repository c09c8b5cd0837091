/*
 * A Windows Forms check box bound to one named variable through a display manager: the variable's
 * value sets the check state, and a user change is written back as 1 or 0. InitializeControl
 * stores the manager and writer and registers UIDatatItem_Update for attributes chosen by
 * LabelType. Depending on that type, the text can show the label, the unit, or an enumerated label
 * for the current value. A user change turns the text bold as pending. Depending on the resolved
 * write mode, it is written at once or waits for WriteValue or DiscardUnsavedChanges.
 * m_ChangeBlocked tells updates from the data item apart from user edits.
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
    public class BaseCheckBox : CheckBox, IBaseVariableManager, IBaseVariable
    {
        #region Private Fields
        private string m_VariableName = "";
        private string m_Scope = "GLOBAL";
        private enumDataset m_Dataset;
        private enumLabelUsage m_LabelUsage;  
        private enumWriteValueMode m_WriteValueMode = enumWriteValueMode.UseContainerSetting;
        /// <summary>
        /// Selects which attributes InitializeControl subscribes to and what the text shows;
        /// ValueEnum maps the value to a label from the enum item list.
        /// </summary>
        private EnumBaseLabelType m_LabelType;
        private Image m_CheckedImage;
        private Image m_UncheckedImage;
        private System.ComponentModel.Container components;
        private IBaseDisplayManager m_DisplayManager;
        private IBaseVariableWriter m_VariableWriter;
        /// <summary>
        /// Set by a user change in OnCheckedChanged and cleared by WriteValue or
        /// DiscardUnsavedChanges; true means a value is waiting to be written.
        /// </summary>
        private bool m_Changed;
        private Color m_CheckedBackColor = Color.Empty;
        private Color m_UncheckedBackColor = Color.Empty;
        /// <summary>
        /// Captured in the constructor and restored when the data item no longer reports a pending
        /// write.
        /// </summary>
        private Color m_DefForeColor;
        /// <summary>
        /// m_bReadonly comes from Enabled, Handling or the data item's handling, and m_bLocked from
        /// Lock/Unlock. Either one disables the box.
        /// </summary>
        private bool m_bReadonly;
        private bool m_bLocked;
        /// <summary>
        /// Last value from the data item. DiscardUnsavedChanges uses it to restore the check state,
        /// and the enum label lookup uses it as its key.
        /// </summary>
        private bool m_Value;
        private bool m_OnlyLabelObserver;
        /// <summary>
        /// Parallel arrays built from the enum item list: the entry at index i in the data list
        /// maps to the label at index i.
        /// </summary>
        private string[] m_ItemDataList;
        private string[] m_ItemLabelList;
        /// <summary>
        /// Set while the code itself changes Checked, so OnCheckedChanged does not treat that
        /// change as a user edit.
        /// </summary>
        private bool m_ChangeBlocked;
        private bool m_ShowToBeWrittenState = true;
        private bool m_UseValidity = true;
        private bool m_UseHandling = true;
        /// <summary>
        /// The font created by SetFontStyle, kept so it can be disposed when replaced.
        /// </summary>
        private Font m_StyledFont;

        #endregion
        #region Constructor/Destructor
        public BaseCheckBox()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            m_DefForeColor = this.ForeColor;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A pending change is written before disposal when the resolved mode is AutoWrite.
                // With no display manager the mode resolves to AutoWrite, but WriteValue writes
                // only when a writer exists.
                if (this.ControlWriteValueMode == enumWriteValueMode.AutoWrite)
                    this.WriteValue();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            m_VariableWriter = null;
            m_DisplayManager = null;
            m_ItemDataList = null;
            m_ItemLabelList = null;
            base.Dispose(disposing);
        }
        #endregion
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
        /// Setting either color applies the color for the current check state at once.
        /// </summary>
        [System.ComponentModel.DefaultValue(typeof(Color), "Empty")]
        public Color CheckedBackColor
        {
            get { return this.m_CheckedBackColor; }
            set 
            { 
                this.m_CheckedBackColor = value;
                this.UpdateBackColor();
            }
        }
        [System.ComponentModel.DefaultValue(typeof(Color), "Empty")]
        public Color UncheckedBackColor
        {
            get { return this.m_UncheckedBackColor; }
            set 
            { 
                this.m_UncheckedBackColor = value;
                this.UpdateBackColor();
            }
        }
        [System.ComponentModel.DefaultValue(EnumBaseLabelType.Label)]
        public EnumBaseLabelType LabelType
        {
            get
            {
                return m_LabelType;
            }
            set
            {
                m_LabelType = value;
            }
        }
        [System.ComponentModel.DefaultValue(null)]
        public System.Drawing.Image CheckedImage
        {
            get { return m_CheckedImage; }
            set
            {
                m_CheckedImage = value;
                UpdateImage();
            }
        }
        [System.ComponentModel.DefaultValue(null)]
        public System.Drawing.Image UncheckedImage
        {
            get { return m_UncheckedImage; }
            set
            {
                m_UncheckedImage = value;
                UpdateImage();
            }
        }
        /// <summary>
        /// Hides the base Enabled, so setting it marks the box read-only instead. The getter
        /// reports the inverse of read-only even while the box is locked; the real base Enabled is
        /// set in updateLockStatus.
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public new bool Enabled
        {
            get { return !m_bReadonly; }
            set
            {
                m_bReadonly = !value;
                this.updateLockStatus();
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
        void IBaseVariableManager.InitializeControl(IBaseDisplayManager displaymanager)
        {
            // Only the first call has effect, because m_DisplayManager is set here and blocks
            // later calls.
            if (m_DisplayManager == null)
            {
                m_DisplayManager = displaymanager;
                if (displaymanager is IBaseVariableWriter)
                {
                    m_VariableWriter = displaymanager as IBaseVariableWriter;
                }
                else
                {
                    // Parent must be set by now, because the writer is looked up from it when the
                    // manager cannot write.
                    m_VariableWriter = BaseControl.GetVariableWriter(this.Parent);
                }
                if (m_VariableName != "")
                {
                    List<SELBERO.BaseUI.Classes.enumVarAttribute> attlist = new List<enumVarAttribute>();
                    // Value is subscribed in every case, even for a label observer, so the check
                    // state always follows the variable.
                    attlist.Add(SELBERO.BaseUI.Classes.enumVarAttribute.Value);
                    // The label type decides the extra attribute: Unit adds the unit text,
                    // ValueEnum the enum item list, Value nothing more, and any other type the
                    // label. Label observers skip the visibility, handling and pending-write
                    // attributes.
                    switch (m_LabelType)
                    {
                        case EnumBaseLabelType.Unit:
                            if (!m_OnlyLabelObserver)
                            {
                                attlist.Add(enumVarAttribute.IsVisible);
                                attlist.Add(enumVarAttribute.Handling);
                                attlist.Add(enumVarAttribute.HasToBeWritten);
                                attlist.Add(enumVarAttribute.Unit);
                            }
                            break;
                        case EnumBaseLabelType.Value:
                            if (!m_OnlyLabelObserver)
                            {
                                attlist.Add(enumVarAttribute.IsVisible);
                                attlist.Add(enumVarAttribute.Handling);
                                attlist.Add(enumVarAttribute.HasToBeWritten);
                            }
                            break;
                        case EnumBaseLabelType.ValueEnum:
                            if (!m_OnlyLabelObserver)
                            {
                                attlist.Add(enumVarAttribute.IsVisible);
                                attlist.Add(enumVarAttribute.Handling);
                                attlist.Add(enumVarAttribute.HasToBeWritten);
                                attlist.Add(enumVarAttribute.EnumItemList);
                            }
                            break;
                        default:
                            attlist.Add(enumVarAttribute.Label);
                            if (!m_OnlyLabelObserver)
                            {
                                attlist.Add(enumVarAttribute.IsVisible);
                                attlist.Add(enumVarAttribute.Handling);
                                attlist.Add(enumVarAttribute.HasToBeWritten);
                            }
                            break;
                    }
                    if (attlist.Count > 0)
                    {
                        displaymanager.AddUIDataItem(this.m_Dataset, this.m_VariableName, this.m_Scope, new SELBERO.BaseUI.General.Action<UIDataItem, enumVarAttribute>(this.UIDatatItem_Update), attlist.ToArray());
                    }
                }
            }
        }
        /// <summary>
        /// Lock and Unlock only toggle m_bLocked; read-only handling still keeps the box disabled
        /// after Unlock.
        /// </summary>
        void IBaseVariableManager.Lock()
        {
            this.m_bLocked = true;
            this.updateLockStatus();
        }
        void IBaseVariableManager.Unlock()
        {
            this.m_bLocked = false;
            this.updateLockStatus();

        }
        [System.ComponentModel.DefaultValue(true)]
        public bool UseHandling
        {
            get { return m_UseHandling; }
            set { m_UseHandling = value; }
        }

        [System.ComponentModel.DefaultValue(enumHandling.ReadWrite)]
        public enumHandling Handling
        {
            get
            {    if (m_bReadonly) 
                    return  enumHandling.ReadOnly; 
                 else 
                    return enumHandling.ReadWrite; }

            set
            {
                // Any value other than ReadOnly counts as read-write; this shares m_bReadonly with
                // Enabled.
                if (value == enumHandling.ReadOnly)
                    m_bReadonly = true;
                else
                    m_bReadonly = false;
                this.updateLockStatus();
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

        /// <summary>
        /// Returns false without validating anything.
        /// </summary>
        public bool ValidateVariable()
        {
            return false;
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

        [System.ComponentModel.DefaultValue(true)]
        public bool ShowToBeWrittenState
        {
            get { return this.m_ShowToBeWrittenState; }
            set { this.m_ShowToBeWrittenState = value; }
        }
        [System.ComponentModel.DefaultValue(enumLabelUsage.Text)]
        public enumLabelUsage LabelUsage
        {
            get { return this.m_LabelUsage; }
            set { this.m_LabelUsage = value; }
        }
        [System.ComponentModel.DefaultValue(enumWriteValueMode.UseContainerSetting)]
        public enumWriteValueMode WriteValueMode
        {
            get { return this.m_WriteValueMode; }
            set { this.m_WriteValueMode = value; }
        }
        /// <summary>
        /// Writes the check state as 1 or 0 only when a user change is pending and a writer exists;
        /// otherwise it returns true without writing. The writer's result is returned, but the
        /// pending flag is cleared and the font reset to regular either way.
        /// </summary>
        public bool WriteValue()
        {
            bool flag = false;
            if (this.m_Changed == true && m_VariableWriter != null)
            {
                SetFontStyle(System.Drawing.FontStyle.Regular);
                // A non-null writer means InitializeControl has run, so m_DisplayManager is set
                // here.
                flag = (m_VariableWriter.WriteVariable(m_Dataset, m_DisplayManager.WriteMenuName, m_VariableName, this.Checked?1:0));
                m_Changed = false;
            }
            else
            {
                flag = true;
            }
            return flag;
        }
        [System.ComponentModel.DefaultValue(true)]
        public bool UseValidity
        {
            get { return this.m_UseValidity; }
            set { this.m_UseValidity = value; }
        }
        /// <summary>
        /// Reverts a pending user change to the last value from the data item, except in AutoWrite
        /// mode, where changes are written as they happen. Returns true only when something was
        /// reverted.
        /// </summary>
        public bool DiscardUnsavedChanges()
        {
            bool flag = false;
            if (this.ControlWriteValueMode != enumWriteValueMode.AutoWrite && m_Changed == true)
            {
                // Blocking stops OnCheckedChanged from marking the restored state as a new edit or
                // writing it.
                m_ChangeBlocked = true;
                this.Checked = m_Value;
                m_ChangeBlocked = false;
                SetFontStyle(System.Drawing.FontStyle.Regular);
                m_Changed = false;
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// GetValue and SetValue return false and leave the value untouched.
        /// </summary>
        public bool GetValue(ref object value)
        {
            return false;
        }
        public bool SetValue(object value)
        {
            return false;
        }
        #endregion
        #region Private  Methods
        /// <summary>
        /// Resolves the effective mode: an explicit setting wins, and UseContainerSetting takes the
        /// display manager's default, or AutoWrite when no manager is set yet. Example:
        /// UseContainerSetting with a manager whose default is not AutoWrite yields that default,
        /// so a click only marks the change as pending.
        /// </summary>
        private enumWriteValueMode ControlWriteValueMode
        {
            get
            {
                enumWriteValueMode retval = m_WriteValueMode;
                if (m_WriteValueMode == enumWriteValueMode.UseContainerSetting)
                {
                    if (m_DisplayManager != null)
                        retval = m_DisplayManager.DefaultWriteValueMode;
                    else
                        retval = enumWriteValueMode.AutoWrite;
                }
                return retval;
            }
        }

        /// <summary>
        /// Replaces the font with a copy in the given style. It returns early when the style
        /// already matches, so repeated calls create no new fonts.
        /// </summary>
        private void SetFontStyle(System.Drawing.FontStyle style)
        {
            if (this.Font.Style == style)
                return;
            // Only fonts created here are disposed, and only after the control holds the new one;
            // the font the control started with is never disposed here.
            Font old = m_StyledFont;
            m_StyledFont = new System.Drawing.Font(this.Font, style);
            this.Font = m_StyledFont;
            if (old != null)
                old.Dispose();
        }

        /// <summary>
        /// Uses base.Enabled because this class hides Enabled behind the read-only flag. The box is
        /// enabled only when it is neither read-only nor locked.
        /// </summary>
        private void updateLockStatus()
        {
            if (m_bReadonly || m_bLocked)
            {
                base.Enabled = false;
            }
            else
            {
                base.Enabled = true;
            }
        }
        /// <summary>
        /// For ValueEnum, the value text is replaced by the label at the matching index. With no
        /// match, or for other label types, the text is shown as given.
        /// </summary>
        private void SetLabelValue (string data)
        {

            if (m_LabelType == EnumBaseLabelType.ValueEnum && m_ItemDataList != null)
            {
                for (int i = 0; i < m_ItemDataList.Length; i++)
                {
                    if (m_ItemDataList[i] == data)
                    {
                        data = m_ItemLabelList[i];
                        break;
                    }
                }
            }
            this.Text = data;
        }

        #endregion
        #region Events
        public event System.EventHandler DataChanged;
        
        protected virtual void OnDataChanged()
        {
            if (this.DataChanged != null) 
                DataChanged(this, new System.EventArgs());      
        }
        #endregion
        #region Overrides
        /// <summary>
        /// A change counts as a user edit only when it is not blocked and a writer exists. The text
        /// then turns bold as pending; in AutoWrite mode the value is written at once, which resets
        /// the font to regular.
        /// </summary>
        protected override void OnCheckedChanged (EventArgs e)
        {
            if (m_ChangeBlocked == false && m_VariableWriter != null)
            {
                SetFontStyle(System.Drawing.FontStyle.Bold);
                m_Changed = true;
                if (this.ControlWriteValueMode == enumWriteValueMode.AutoWrite)
                    this.WriteValue();
            }
            // These run for every change, including updates from the data item, so the image,
            // background and DataChanged always follow the check state.
            this.UpdateImage();
            this.UpdateBackColor();
            this.OnDataChanged();
            base.OnCheckedChanged(e);
        }

        #endregion
        #region Imagehandling

        /// <summary>
        /// Does nothing unless at least one of the two colors is set; when only one is set, the
        /// other state gets Color.Empty.
        /// </summary>
        private void UpdateBackColor()
        {
            if (this.m_UncheckedBackColor != Color.Empty || m_CheckedBackColor != Color.Empty)
            {

                if (this.Checked == true)
                    this.BackColor = m_CheckedBackColor;
                else
                    this.BackColor = m_UncheckedBackColor;
            }
        }
        /// <summary>
        /// Images follow the same rule: with only one set, the other state shows no image.
        /// </summary>
        private void UpdateImage()
        {
            if (this.m_CheckedImage != null || m_UncheckedImage != null)
            {

                if (this.Checked == true)
                    this.Image = m_CheckedImage;
                else
                    this.Image = m_UncheckedImage;
            }
        }


        /// <summary>
        /// The parent's color is copied first, then the checked or unchecked color, if any, is laid
        /// over it.
        /// </summary>
        protected override void OnParentBackColorChanged(EventArgs e)
        {
            base.OnParentBackColorChanged(e);
            if (this.Parent != null)
            {
                this.BackColor = this.Parent.BackColor;
                this.UpdateBackColor();
            }
        }
        #endregion
        /// <summary>
        /// Callback registered in InitializeControl; each call applies one attribute. Calls from
        /// other threads are queued on the UI thread and checked again for disposal there.
        /// </summary>
        private void UIDatatItem_Update(UIDataItem item, enumVarAttribute attribute)
        {
            if (this.IsDisposed== false)
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new SELBERO.BaseUI.General.Action<UIDataItem, enumVarAttribute>(this.UIDatatItem_Update), new object[] { item, attribute });
                    return;
                }
                switch (attribute)
                {
                    // Unit is only subscribed for LabelType Unit; it is shown the same way as a
                    // label, according to LabelUsage.
                    case enumVarAttribute.Unit:
                        switch (this.m_LabelUsage)
                        {
                            case enumLabelUsage.Text:
                                this.Text = item.Unit; ;
                                break;
                            case enumLabelUsage.Tooltip:
                                if (m_DisplayManager != null)
                                    m_DisplayManager.SetTooltip(this, item.Unit);
                                break;
                            case enumLabelUsage.TextAndTooltip:
                                this.Text = item.Unit; 
                                if (m_DisplayManager != null)
                                    m_DisplayManager.SetTooltip(this, item.Unit);
                                break;
                        }
                        break;
                    case enumVarAttribute.Value:
                        // Blocked so that the data item's value is not taken as a user edit or
                        // written back. Convert.ToBoolean turns any nonzero number into true.
                        this.m_ChangeBlocked = true;
                        this.Checked  = Convert.ToBoolean (item.Value);
                        m_Value = this.Checked;
                        this.m_ChangeBlocked = false;
                        if (m_LabelType == EnumBaseLabelType.ValueEnum)
                        {
                            // For ValueEnum, "1" or "0" is the key into the enum item list.
                            SetLabelValue((m_Value == true) ? "1" : "0");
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
                        if(this.m_UseValidity)
                        {
                            this.Visible = item.IsVisible;
                        }
                        break;
                    case enumVarAttribute.Handling:
                        // With UseHandling off, the data item's handling is ignored, and only
                        // Enabled, Handling and locking decide the enabled state.
                        if (m_UseHandling)
                        {
                            m_bReadonly = (item.Handling == enumHandling.ReadOnly);
                            updateLockStatus();
                        }
                        break;
                    case enumVarAttribute.HasToBeWritten:
                        // With ShowToBeWrittenState off, the fore color is left as it is.
                        if (this.m_ShowToBeWrittenState)
                        {
                            if (item.HasToBeWritten == true)
                            {
                                this.ForeColor = Consts.CCOLOR_TOBEWRITTEN;
                            }
                            else
                            {
                                this.ForeColor = this.m_DefForeColor;
                            }
                        }
                        break;
                    case enumVarAttribute.EnumItemList:
                        // Makes two passes over the same text: the first counts entries split at
                        // "|" to size both arrays, and the second fills them. Both loops end only
                        // once NextString has reduced s to an empty string.
                        int i = 0;
                        string s = item.EnumItems;
                        string s1;
                        while (s != "")
                        {
                            i++;
                            CToolFunctions.NextString(ref s, "|");
                        }
                        m_ItemLabelList = new string[i];
                        m_ItemDataList = new string[i];
                        i = 0;
                        s = item.EnumItems;
                        while (s != "")
                        {
                            s1 = CToolFunctions.NextString(ref s, "|");
                            // The part returned for "=" becomes the data key, and what remains of
                            // s1 becomes the label.
                            m_ItemDataList[i] = CToolFunctions.NextString(ref s1, "=");
                            m_ItemLabelList[i] = s1;
                            i++;
                        }
                        // Applies the label for the current value again, because the list may
                        // arrive after the value.
                        SetLabelValue((m_Value == true) ? "1" : "0");
                        break;
                }
            }
        }

    }
}
