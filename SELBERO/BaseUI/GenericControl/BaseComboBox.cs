/*
 * A combo box bound to a named variable through a display manager. InitializeControl registers
 * UIDatatItem_Update for the variable's value, visibility, handling, to-be-written state and item
 * list, and those callbacks fill the items, select the entry matching the received value, and
 * colour or lock the control. A user selection marks the control changed (bold font and OnChanged
 * notifications). Depending on the effective write mode, it is then either written at once through
 * the variable writer or held until WriteValue or DiscardUnsavedChanges. Item texts map to numeric
 * values through m_ItemDataList, and without that list the index itself is the value. Programmatic
 * selections run with m_ChangeBlocked set, so they are neither marked changed nor written.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SELBERO.BaseUI.General;
using SELBERO.BaseUI.Classes;
using System.Drawing;
using System.ComponentModel;

namespace SELBERO.BaseUI.GenericControl
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class BaseComboBox : ComboBox, IBaseVariableManager, IBaseVariable
    {
        /// <summary>
        /// Captures the starting colours after setup, so that UpdateLockStatus can restore the back
        /// colour on unlock and the to-be-written handling can restore the fore colour.
        /// </summary>
        public BaseComboBox()
        {
            InitializeComponent();
            m_DefForeColor = this.ForeColor;
            m_DefBackColor = this.BackColor;
            m_DefTabStop = this.TabStop;
        }

        /// <summary>
        /// In AutoWrite mode a pending selection is written before the control goes away;
        /// WriteValue writes nothing if m_Changed is false. The manager and writer references are
        /// cleared on both the disposing and the finalizing path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_VariableWriter != null)
                {
                    if (ControlWriteValueMode == enumWriteValueMode.AutoWrite)
                    {
                        WriteValue();
                    }
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            m_VariableWriter = null;
            m_DisplayManager = null;
            
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #region IBaseVariableManager Members

        /// <summary>
        /// Only the first call has any effect, because m_DisplayManager is set here and later calls
        /// are skipped. The display manager doubles as the writer when it implements
        /// IBaseVariableWriter; otherwise a writer is looked up from the parent. With an empty
        /// VariableName, nothing is registered.
        /// </summary>
        void IBaseVariableManager.InitializeControl(IBaseDisplayManager displaymanager)
        {
            if (m_DisplayManager == null)
            {
                m_DisplayManager = displaymanager;
                if (displaymanager is IBaseVariableWriter)
                    m_VariableWriter = displaymanager as IBaseVariableWriter;
                else
                    m_VariableWriter = BaseControl.GetVariableWriter(Parent);
                if (m_VariableName != "")
                {                    
                    List<enumVarAttribute> attributes = new List<enumVarAttribute>();

                    attributes.Add(enumVarAttribute.IsVisible);
                    attributes.Add(enumVarAttribute.Handling);
                    attributes.Add(enumVarAttribute.Value);
                    attributes.Add(enumVarAttribute.HasToBeWritten);
                    
                    // Picks the item source. ValidItems subscribes to the valid-item list,
                    // AllItems to the full list, and UseItemVariable subscribes separately below.
                    // Any other setting gets no list, so the selected index is used as the value.
                    switch (m_ShowEnumItems)
                    {
                        case enumSDKShowEnumItems.ValidItems:
                            attributes.Add(enumVarAttribute.ValidEnumItemList);
                            break;
                        case enumSDKShowEnumItems.AllItems:
                            attributes.Add(enumVarAttribute.EnumItemList);
                            break;
                        default:
                            break;
                    }
                    
                    displaymanager.AddUIDataItem(m_Dataset, m_VariableName,
                        new General.Action<UIDataItem, enumVarAttribute>(UIDatatItem_Update), attributes.ToArray());
                    // Callbacks for this second item carry the item variable's name, not
                    // m_VariableName. They are therefore handled by the else branch of
                    // UIDatatItem_Update, which builds the items from item.Value.
                    if (m_ShowEnumItems == enumSDKShowEnumItems.UseItemVariable && m_ItemVariableName!="")
                    {
                        displaymanager.AddUIDataItem(m_Dataset, m_ItemVariableName,
                            new General.Action<UIDataItem, enumVarAttribute>(UIDatatItem_Update),
                            new enumVarAttribute[] { enumVarAttribute.EnumItemList });
                    }
                }
                
            }
        }

        /// <summary>
        /// Lock and read-only are separate flags, and UpdateLockStatus disables the control while
        /// either of them is set.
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

        [DefaultValue(true)]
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
        
        [DefaultValue(enumHandling.ReadWrite)]
        public enumHandling Handling
        {
            get
            {
                if (m_bReadOnly)
                    return enumHandling.ReadOnly;
                return enumHandling.ReadWrite;
            }
            // ReadOnly sets the read-only flag and any other value clears it; the change is
            // applied to the control at once.
            set
            {
            	if(value==enumHandling.ReadOnly)
                    m_bReadOnly = true;
                else
                    m_bReadOnly = false;
                UpdateLockStatus();
            }
        }
        
        public event DelegateOnChanged OnChanged;
        #endregion
        #region IBaseVariable Members

        public bool ValidateVariable()
        {
            return false;
        }
        
        [DefaultValue("")]
        public string VariableName
        {
            get { return m_VariableName; }
            set { m_VariableName = value; }
        }

        [DefaultValue(enumDataset.Offline)]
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

        [DefaultValue(true)]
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

        [DefaultValue(enumLabelUsage.Text)]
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

        [DefaultValue(enumWriteValueMode.UseContainerSetting)]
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
        /// Sends the item data of the current selection under the display manager's write menu
        /// name. The font and changed state are reset whatever the writer returns. For example,
        /// with item data {10,20,30} and index 2 selected, 30 is written. When nothing is pending
        /// or there is no writer, this returns true without writing, and m_Value stays as it was
        /// until a new value arrives.
        /// </summary>
        public bool WriteValue()
        {
            bool bOK = false;
            if (m_Changed && m_VariableWriter != null)
            {
                bOK = m_VariableWriter.WriteVariable(m_Dataset, m_DisplayManager.WriteMenuName, m_VariableName, GetItemData());
                this.Font = new Font(this.Font, FontStyle.Regular);
                SetChanged(false);
            }
            else
                bOK = true;
            return bOK;
        }
        
        [DefaultValue(true)]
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
        #endregion

        /// <summary>
        /// Nothing is ever held in AutoWrite mode, so there is nothing to revert there. Otherwise
        /// the selection goes back to m_Value, the last value received or set. Returns true only
        /// when a pending change was actually reverted.
        /// </summary>
        public bool DiscardUnsavedChanges()
        {
            bool bOK = false;
            if (ControlWriteValueMode != enumWriteValueMode.AutoWrite && m_Changed)
            {
                SetItem(m_Value, false);
                this.Font = new Font(this.Font, FontStyle.Regular);
                SetChanged(false);
                bOK = true;
            }
            return bOK;
        }

        /// <summary>
        /// Only a caller that passes a boxed long gets the value; it is replaced with the current
        /// selection's item data. Any other input is left untouched and the method returns false.
        /// </summary>
        public bool GetValue(ref object value)
        {
            bool bOK = false;
            if (value is long)
            {
                value = GetItemData(SelectedIndex);
                bOK = true;
            }
                
            return bOK;
        }

        /// <summary>
        /// Convert.ToInt64 throws for input that cannot be converted. The converted value becomes
        /// the baseline used by DiscardUnsavedChanges, and the selection is made with changes
        /// blocked so it is not flagged as an edit.
        /// </summary>
        public bool SetValue(object value)
        {
            m_Value = Convert.ToInt64(value);

            m_ChangeBlocked = true;
            SetItem(m_Value, false);
            m_ChangeBlocked = false;
            
            return true;
        }

        [DefaultValue(enumSDKShowEnumItems.None)]
        public enumSDKShowEnumItems ShowEnumItems
        {
            get
            {
                return m_ShowEnumItems;
            }
            set
            {
                m_ShowEnumItems = value;
            }
        }

        [DefaultValue("")]
        public string ItemVariable
        {
            get
            {
                return m_ItemVariableName;
            }
            set
            {
                m_ItemVariableName = value;
            }
        }

        [DefaultValue("GLOBAL")]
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

        [DefaultValue(typeof(Color), "Empty")]
        public Color ReadOnlyBackColor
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

        public event EventHandler DataChanged;
        protected virtual void OnDataChanged()
        {
            // Raise event.
            EventHandler handler = DataChanged;
            if (handler != null)
                handler(this, new EventArgs());


        }

        /// <summary>
        /// The parent's fore colour becomes the new default too, so clearing the to-be-written
        /// highlight restores it rather than the original colour.
        /// </summary>
        protected override void OnParentForeColorChanged(EventArgs e)
        {
            base.OnParentForeColorChanged(e);
            if (this.Parent != null)
            {

                m_DefForeColor = this.Parent.ForeColor;
                this.ForeColor = this.Parent.ForeColor;
            }
        }

        /// <summary>
        /// While the control is read-only or locked, the previously accepted index is put back.
        /// DataChanged fires for every accepted change, including blocked programmatic ones, but
        /// the base SelectedIndexChanged event fires only for user changes.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (m_bReadOnly || m_bLocked)
                this.SelectedIndex = m_SelectedIndex;
            else
            {

                OnDataChanged();

                if (!m_ChangeBlocked)
                {
                    // In ExplicitTriggerNoHighlight mode the change is tracked but not shown in
                    // bold.
                    if (ControlWriteValueMode != enumWriteValueMode.ExplicitTriggerNoHighlight)
                    {
                        this.Font = new Font(this.Font, FontStyle.Bold);
                    }
                    SetChanged(true);
                    m_SelectedIndex = this.SelectedIndex;
                    m_SelectedValue = GetItemData(m_SelectedIndex);
                        
                    
                    // Example: with baseline 20, picking 30 makes the control bold and changed;
                    // picking 20 again matches m_Value, so the pending change is discarded and the
                    // control returns to regular and unchanged.
                    if (ControlWriteValueMode == enumWriteValueMode.AutoWrite)
                    {
                        WriteValue();
                    }
                    else
                    {
                        //handel the case when the value has been changed to the original value and the button was not clicked
                        if (m_Value == GetItemData(m_SelectedIndex))
                            DiscardUnsavedChanges();
                    }

                    base.OnSelectedIndexChanged(e);
                }
            }

            
           
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Keystrokes are swallowed while read-only or locked, so the keyboard cannot move the
            // selection.
            if (m_bReadOnly || m_bLocked)
            {
                e.Handled = true;
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Notifies only on a real transition, and tells both subscribers of OnChanged and the
        /// variable writer.
        /// </summary>
        private void SetChanged(bool changed)
        {
            if (m_Changed != changed)
            {
                m_Changed = changed;
                if (OnChanged != null)
                    OnChanged(this, m_Changed);

                if (m_VariableWriter != null)
                    m_VariableWriter.OnChanged(this, m_Changed);
            }
        }

        /// <summary>
        /// An explicit mode wins. UseContainerSetting defers to the display manager's default, or
        /// to AutoWrite when no manager has been assigned yet.
        /// </summary>
        private enumWriteValueMode ControlWriteValueMode
        {
            get
            {
                enumWriteValueMode mode = m_WriteValueMode;
                if (m_WriteValueMode == enumWriteValueMode.UseContainerSetting)
                {
                    if (m_DisplayManager != null)
                        mode = m_DisplayManager.DefaultWriteValueMode;
                    else
                        mode = enumWriteValueMode.AutoWrite;
                }
                return mode;
            }
        }

        /// <summary>
        /// Without an item list the value is the index, so 3 selects index 3. With list {10,20,30},
        /// 20 selects index 1. An unknown or out-of-range value gives -1, which clears the
        /// selection. m_SelectedValue keeps the requested value even when it is not found, so a
        /// later list rebuild can still select it. Pass force when the control's index may differ
        /// from m_SelectedIndex.
        /// </summary>
        private void SetItem(long itemdata, bool force)
        {

            
            int selectedIndex = -1;
            if (m_ItemDataList == null)
                selectedIndex = (int)itemdata;
            else
            {
                for (int i = 0; i < m_ItemDataList.Length; i++)
                {
                    if (m_ItemDataList[i] == itemdata)
                    {
                        selectedIndex = i;
                        break;
                    }
                }
            }
            m_SelectedValue = itemdata;
            if (selectedIndex<0 || selectedIndex>=this.Items.Count)
            {
                selectedIndex = -1;
            }
 
            //don't change the index if it is the same index!
            if (m_SelectedIndex != selectedIndex || force)
            {
                m_SelectedIndex = selectedIndex;
                this.SelectedIndex = selectedIndex;
            }
        }

        private long GetItemData()
        {
            return GetItemData(this.SelectedIndex);
        }

        /// <summary>
        /// Without a list the index is returned as-is, including -1. With list {10,20,30}, index 1
        /// gives 20, and index -1 or 3 gives -1.
        /// </summary>
        private long GetItemData(int selectedindex)
        {
            long value = selectedindex;
            if (m_ItemDataList != null)
            {
                if (value >= 0 && value < m_ItemDataList.Length)
                    value = m_ItemDataList[value];
                else
                    value = -1;
            }

            return value;
        }

        /// <summary>
        /// An empty ReadOnlyBackColor means the parent's back colour is borrowed; without a parent,
        /// the colour is left as it is. Disabling the control blocks mouse interaction as well.
        /// </summary>
        private void UpdateLockStatus()
        {
            if (m_bReadOnly || m_bLocked)
            {
                if (m_ReadonlyBackColor == Color.Empty)
                {
                    if (this.Parent != null)
                        this.BackColor = this.Parent.BackColor;
                }
                else
                    this.BackColor = m_ReadonlyBackColor;
                this.Enabled = false;
            }
            else
            {
                this.BackColor = m_DefBackColor;
                this.Enabled = true;
            }

        }

        /// <summary>
        /// Entries are separated by "|". Within each entry, the part taken before "=" is parsed as
        /// the item data and what remains becomes the item text. The first pass only counts entries
        /// to size the array, and the second fills the array and the items. Convert.ToInt32 throws
        /// on a non-numeric data part.
        /// </summary>
        private void setComboItems(string newItems)
        {
            int count = 0;
            string strTmp1 = newItems;
            string strTmp2;
            
            while (strTmp1 != "")
            {
                count++;
                CToolFunctions.NextString(ref strTmp1, "|");
            }
            
            // Clearing and reselecting move SelectedIndex, and this flag keeps those moves from
            // being treated as user edits.
            m_ChangeBlocked = true;
            
            Items.Clear();
            m_ItemDataList = new long[count];
            
            count = 0;
            strTmp1 = newItems;
            while (strTmp1 != "")
            {
                strTmp2 = CToolFunctions.NextString(ref strTmp1, "|");
                m_ItemDataList[count] = Convert.ToInt32(CToolFunctions.NextString(ref strTmp2, "="));
                Items.Add(strTmp2);
                count++;
            }
            // Items.Clear reset the control's index while m_SelectedIndex still holds the old one,
            // so the last requested value is reselected with force.
            SetItem(m_SelectedValue, true);
            m_ChangeBlocked = false;
        }

        /// <summary>
        /// Callbacks may arrive on another thread, so they are re-posted to the UI thread with
        /// BeginInvoke. Callbacks that arrive after disposal are ignored.
        /// </summary>
        void UIDatatItem_Update(UIDataItem item, enumVarAttribute attribute)
        {
            if (!IsDisposed)
            {
                if (InvokeRequired == true)
                    BeginInvoke(new General.Action<UIDataItem,enumVarAttribute>(UIDatatItem_Update),item,attribute);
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

                                // A value that cannot be converted becomes -1, which clears the
                                // selection. Pending edits are discarded against the old baseline
                                // first, then the new value is selected unflagged and stored as
                                // the new baseline.
                                long tmpvalue = -1;
                                try
                                {
                                    tmpvalue = Convert.ToInt64(item.Value);
                                }
                                catch
                                {
                                    tmpvalue = -1;
                                }
                                DiscardUnsavedChanges();
                                m_ChangeBlocked = true;
                                SetItem(tmpvalue, false);
                                m_ChangeBlocked = false;
                                m_Value = tmpvalue;
                                break;
                            case enumVarAttribute.IsVisible:
                                // Visibility follows the variable only while UseValidity is on.
                                if (m_UseValidity)
                                    Visible = item.IsVisible;
                                break;
                            case enumVarAttribute.Handling:

                                // Only the read-only flag comes from the variable, and a Lock
                                // stays in force independently.
                                if (m_UseHandling)
                                {
                                    m_bReadOnly = (item.Handling == enumHandling.ReadOnly);
                                    UpdateLockStatus();
                                }
                                break;
                            case enumVarAttribute.HasToBeWritten:

                                // The to-be-written colour is skipped in EnterKeyTrigger mode, and
                                // the fore colour is then left unchanged.
                                if (ControlWriteValueMode != enumWriteValueMode.EnterKeyTrigger)
                                {
                                    if (m_ShowToBeWrittenState && item.HasToBeWritten)
                                        ForeColor = Consts.CCOLOR_TOBEWRITTEN;
                                    else
                                        ForeColor = m_DefForeColor;
                                }
                                break;
                            case enumVarAttribute.EnumItemList:

                                setComboItems(item.EnumItems);

                                break;
                            case enumVarAttribute.ValidEnumItemList:

                                setComboItems(item.ValidEnumItems);

                                break;
                        }

                    }
                    else
                    {
                        // This branch handles the item-variable registration, whose item list
                        // arrives in Value.
                        if (attribute == enumVarAttribute.EnumItemList)
                        {
                            setComboItems(item.Value.ToString());
                        }
                    }

                }

            }
        }

        private System.ComponentModel.Container components = null;
        
        private enumDataset m_Dataset = enumDataset.Offline;
        private string m_VariableName = "";

        private enumSDKShowEnumItems m_ShowEnumItems = enumSDKShowEnumItems.None;
        private string m_ItemVariableName = "";
        private string m_Scope = "GLOBAL";

        private IBaseDisplayManager m_DisplayManager = null;
        
        private enumWriteValueMode m_WriteValueMode = enumWriteValueMode.UseContainerSetting;
        private IBaseVariableWriter m_VariableWriter = null;
        
        /// <summary>
        /// Index last accepted from the user or from SetItem; it is reinstated while the control is
        /// locked or read-only.
        /// </summary>
        private int m_SelectedIndex = -1;
        /// <summary>
        /// Value most recently requested for selection, kept so it can be reselected after the item
        /// list is rebuilt.
        /// </summary>
        private long m_SelectedValue = -1;
        /// <summary>
        /// Null means no item list has arrived, and indexes are then used as values.
        /// </summary>
        private long[] m_ItemDataList = null;
        private Color m_ReadonlyBackColor = Color.Empty;
        private bool m_Changed = false;
        /// <summary>
        /// Set around programmatic selections so that OnSelectedIndexChanged neither flags nor
        /// writes them.
        /// </summary>
        private bool m_ChangeBlocked = false;
        private bool m_bReadOnly = false;
        private bool m_bLocked = false;
        private Color m_DefBackColor;
        private bool m_DefTabStop;
        private Color m_DefForeColor;
        private bool m_UseValidity = true;
        /// <summary>
        /// Baseline value from the last data callback or SetValue, used to detect a return to the
        /// original value and to revert pending changes.
        /// </summary>
        private long m_Value = -1;

        private bool m_UseHandling = true;
        private bool m_ShowToBeWrittenState = true;

    }
}
