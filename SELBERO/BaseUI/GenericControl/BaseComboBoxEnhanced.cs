/*
 * Binds a drop-down to one variable of a display manager. InitializeControl registers callbacks
 * for the variable, an optional item-list variable and an optional validation variable.
 * UIDatatItem_Update then applies incoming values, visibility, handling, to-be-written state and
 * item lists on the UI thread. A user selection passes through OnSelectedIndexChanged, which marks
 * the control changed with a bold font, then either sends a VALIDATE request, writes at once in
 * AutoWrite mode, or drops the change when it equals the last received value. Programmatic
 * selections set m_ChangeBlocked around SetItem so they are not treated as user edits, while
 * read-only or locked state reverts any selection and disables the control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using SELBERO.BaseUI.Classes;
using SELBERO.BaseUI.Interfaces;
using SELBERO.Language;

namespace SELBERO.BaseUI.GenericControl
{
    using SELBERO.BaseUI.General;

    [ComVisible(false)]
    public class BaseComboBoxEnhanced : ComboBox, IBaseVariableManager2, IBaseVariableManager, IBaseVariable, IBaseHelp
    {
        /// <summary>
        /// When this is empty, InitializeControl registers nothing for the control's own variable.
        /// </summary>
        private string m_VariableName = "";
        /// <summary>
        /// Variable whose value supplies the item list; it is registered only when ShowEnumItems is
        /// UseItemVariable and this name is not empty.
        /// </summary>
        private string m_ItemVariableName = "";

        private enumDataset m_Dataset = enumDataset.Offline;

        /// <summary>
        /// Scope passed with the variable name when localized enum items are looked up.
        /// </summary>
        private string m_Scope = "GLOBAL";

        private enumWriteValueMode m_WriteValueMode = enumWriteValueMode.UseContainerSetting;

        private enumSDKShowEnumItems m_ShowEnumItems = enumSDKShowEnumItems.None;

        private IBaseDisplayManager m_DisplayManager = null;
        private IBaseVariableWriter m_VariableWriter = null;

        /// <summary>
        /// Index of the last accepted selection. OnSelectedIndexChanged restores it while the
        /// control is read-only or locked, and SetItem compares against it to skip selecting an
        /// index that is already selected.
        /// </summary>
        private int m_SelectedIndex = -1;
        /// <summary>
        /// Item value that should be selected. It is kept even when no item matches, so that a
        /// later SetComboItems call can select it once a matching list arrives.
        /// </summary>
        private string m_SelectedValue = "";
        /// <summary>
        /// True from a user selection until it is written or discarded. Only SetChanged modifies
        /// it, so listeners are told about each transition.
        /// </summary>
        private bool m_Changed = false;

        /// <summary>
        /// Set around programmatic selections so that OnSelectedIndexChanged skips the changed,
        /// validate and write path for them.
        /// </summary>
        private bool m_ChangeBlocked = false;

        private bool m_bReadOnly = false;

        private bool m_bLocked = false;

        /// <summary>
        /// Color.Empty means a read-only or locked control takes its parent's background instead.
        /// </summary>
        private Color m_ReadonlyBackColor = Color.Empty;

        /// <summary>
        /// Captured in the constructor; UpdateLockStatus restores this background when the control
        /// is unlocked and writable again.
        /// </summary>
        private Color m_DefBackColor;
        private bool m_DefTabStop;

        private bool m_UseValidity = true;

        /// <summary>
        /// Fore color restored when the to-be-written highlight clears, and also the color of the
        /// border drawn in WndProc. It follows the parent's fore color when that changes.
        /// </summary>
        private Color m_DefForeColor;
        /// <summary>
        /// Last value received from the data source or from SetValue; DiscardUnsavedChanges
        /// reselects it.
        /// </summary>
        private string m_Value = "";

        private bool m_DisableScrollWheel = false;

        private bool m_UseHandling = true;

        private bool m_ShowToBeWrittenState = true;

        private string m_HelpContextId;
        private string m_HelpAnchor;
        private string m_ValidateVariableName = "";
        private string[] m_AdditionalValidateVariables;

        public BaseComboBoxEnhanced()
            : base()
        {
            InitializeComponent();

            this.m_DefForeColor = base.ForeColor;
            this.m_DefBackColor = base.BackColor;
            this.m_DefTabStop = base.TabStop;
        }

        /// <summary>
        /// When disposing with a writer attached and an effective mode of AutoWrite, a pending
        /// selection is written first; WriteValue does nothing if no change is pending. The manager
        /// and writer references are dropped in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (( disposing == true ) && (this.m_VariableWriter != null) )
            {
                if (this.ControlWriteValueMode == enumWriteValueMode.AutoWrite)
                {
                    WriteValue();
                }
            }

            this.m_VariableWriter = null;
            this.m_DisplayManager = null;

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Only a control showing all localized enum items reloads them in the new language. The
        /// current choice survives because SetComboItems reselects m_SelectedValue.
        /// </summary>
        void IBaseVariableManager2.OnLanguageIdChange(string languageid)
        {
            if (this.m_ShowEnumItems == enumSDKShowEnumItems.AllItems)
            {
                this.SetComboItems(this.m_DisplayManager.DianavLoc.GetEnumItems(m_VariableName, languageid, m_Scope));
            }
        }

        void IBaseVariableManager2.OnConnectionStatusChange(bool connected)
        {

        }

        /// <summary>
        /// Only the first call takes effect, so a second pass from an enclosing BaseControl is
        /// ignored. The writer is the display manager itself when it implements
        /// IBaseVariableWriter, otherwise the nearest ancestor that does. It may be null, in which
        /// case WriteValue writes nothing and reports success.
        /// </summary>
        void IBaseVariableManager.InitializeControl(IBaseDisplayManager displaymanager)
        {
            if (this.m_DisplayManager == null)
            {
                this.m_DisplayManager = displaymanager;

                if (displaymanager is IBaseVariableWriter)
                {
                    this.m_VariableWriter = displaymanager as IBaseVariableWriter;
                }
                else
                {
                    this.m_VariableWriter = BaseControl.GetVariableWriter(this.Parent);
                }

                if (this.m_VariableName != "")
                {
                    List<enumVarAttribute> attributes = new List<enumVarAttribute>();
                    attributes.Add(enumVarAttribute.IsVisible);
                    attributes.Add(enumVarAttribute.Handling);
                    attributes.Add(enumVarAttribute.Value);
                    attributes.Add(enumVarAttribute.HasToBeWritten);

                    // ValidItems subscribes to the variable's list of currently valid enum items,
                    // and AllItems loads the full localized list once right away. Other modes add
                    // nothing here.
                    switch (this.m_ShowEnumItems)
                    {
                        case enumSDKShowEnumItems.ValidItems:
                            attributes.Add(enumVarAttribute.ValidEnumItemList);
                            break;
                        case enumSDKShowEnumItems.AllItems:
                            this.SetComboItems(this.m_DisplayManager.DianavLoc.GetEnumItems(m_VariableName, this.m_DisplayManager.LanguageId, m_Scope));
                            break;
                    }

                    displaymanager.AddUIDataItem(this.m_Dataset, this.m_VariableName, new Action<UIDataItem, enumVarAttribute>(this.UIDatatItem_Update), attributes.ToArray());

                    // UseItemVariable takes the items from a second variable, whose value arrives
                    // as a string that SetComboItems(string) parses.
                    if (this.m_ShowEnumItems == enumSDKShowEnumItems.UseItemVariable && this.m_ItemVariableName != "")
                    {
                        displaymanager.AddUIDataItem(this.m_Dataset, this.m_ItemVariableName, new Action<UIDataItem, enumVarAttribute>(this.UIDatatItem_Update), new enumVarAttribute[] { enumVarAttribute.Value });
                    }
                }

                if (this.m_ValidateVariableName != "")
                {
                    // The validation variable is always registered in the Offline dataset,
                    // whatever Dataset is set to.
                    displaymanager.AddUIDataItem(enumDataset.Offline, this.m_ValidateVariableName, new Action<UIDataItem, enumVarAttribute>(this.UIDatatItem_Update), new enumVarAttribute[] { enumVarAttribute.Value });
                }
            }
        }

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

        [DefaultValue(true)]
        public bool UseHandling
        {
            get
            {
                return this.m_UseHandling;
            }
            set
            {
                this.m_UseHandling = value;
            }
        }

        /// <summary>
        /// Any value other than ReadOnly is stored as read-write, so the getter only ever reports
        /// ReadWrite or ReadOnly. Setting it applies the lock appearance immediately.
        /// </summary>
        [DefaultValue(enumHandling.ReadWrite)]
        public enumHandling Handling
        {
            get
            {
                if (this.m_bReadOnly == false)
                {
                    return enumHandling.ReadWrite;
                }
                else
                {
                    return enumHandling.ReadOnly;
                }
            }
            set
            {
                if (value == enumHandling.ReadOnly)
                {
                    this.m_bReadOnly = true;
                }
                else
                {
                    this.m_bReadOnly = false;
                }

                this.UpdateLockStatus();
            }
        }

        public event DelegateOnChanged OnChanged = null;

        /// <summary>
        /// Returns false and sends nothing when no validation variable is set, which leaves the
        /// caller to write or discard. Otherwise it writes a request such as
        /// VALIDATE:Speed=2|Mode=1 to the validation variable and returns true; the reply is
        /// handled in UIDatatItem_Update.
        /// </summary>
        public bool ValidateVariable()
        {
            bool bValidationStarted = false;
            if (m_ValidateVariableName != "")
            {
                // The value sent belongs to m_SelectedIndex, the last accepted selection.
                string validatedata = "VALIDATE:" + m_VariableName + "=" + this.GetItemData(this.m_SelectedIndex);

                if (m_AdditionalValidateVariables != null)
                {
                    object value = null;
                    for (int i=0; i < m_AdditionalValidateVariables.Length; i++)
                    {
                        // An additional variable whose current value cannot be read is left out of
                        // the request.
                        if (m_DisplayManager.GetCurrentValue(m_AdditionalValidateVariables[i], ref value) == true)
                        {
                            validatedata += "|" + m_AdditionalValidateVariables[i] + "=" + value.ToString();
                        }
                    }
                }

                this.m_VariableWriter.WriteVariable(this.m_Dataset, this.m_DisplayManager.WriteMenuName, m_ValidateVariableName, validatedata);

                bValidationStarted = true;
            }

            return bValidationStarted;
        }


        [DefaultValue("")]
        public string VariableName
        {
            get
            {
                return m_VariableName;
            }
            set
            {
                this.m_VariableName = value;
            }
        }

        [DefaultValue("")]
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


        [DefaultValue(enumDataset.Offline)]
        public enumDataset Dataset
        {
            get
            {
                return m_Dataset;
            }
            set
            {
                this.m_Dataset = value;
            }
        }

        [DefaultValue(true)]
        public bool ShowToBeWrittenState
        {
            get
            {
                return this.m_ShowToBeWrittenState;
            }
            set
            {
                this.m_ShowToBeWrittenState = value;
            }
        }

        /// <summary>
        /// Always reports Text; the setter ignores whatever value it is given.
        /// </summary>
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
                return this.m_WriteValueMode;
            }
            set
            {
                this.m_WriteValueMode = value;
            }
        }

        /// <summary>
        /// Writes only when a user change is pending and a writer exists, sending the selected
        /// item's value to the display manager's write menu. The font and the changed flag are
        /// reset whatever the writer returns. Returns true when there was nothing to write.
        /// </summary>
        public bool WriteValue()
        {
            bool bSuccess = false;

            if (this.m_Changed == true && this.m_VariableWriter != null)
            {
                bSuccess = this.m_VariableWriter.WriteVariable(m_Dataset, this.m_DisplayManager.WriteMenuName, this.m_VariableName, this.GetItemData());

                base.Font = new Font(this.Font, FontStyle.Regular);
                this.SetChanged(false);
            }
            else
            {
                bSuccess = true;
            }

            return bSuccess;
        }

        #region IBaseVariable Members

        [DefaultValue(true)]
        public bool UseValidity
        {
            get
            {
                return this.m_UseValidity;
            }
            set
            {
                this.m_UseValidity = value;
            }
        }

        /// <summary>
        /// Takes effect only outside AutoWrite mode and only while a change is pending. It
        /// reselects the last received value m_Value, removes the bold highlight and clears the
        /// changed flag, then returns whether anything was discarded.
        /// </summary>
        public bool DiscardUnsavedChanges()
        {
            bool bSuccess = false;

            if (this.ControlWriteValueMode != enumWriteValueMode.AutoWrite && m_Changed == true)
            {
                SetItem(this.m_Value, false);

                base.Font = new Font(this.Font, FontStyle.Regular);
                this.SetChanged(false);
                bSuccess = true;
            }

            return bSuccess;
        }

        /// <summary>
        /// Always succeeds. The value is the selected item's value, or an empty string when nothing
        /// is selected.
        /// </summary>
        public bool GetValue(ref object value)
        {
            value = this.GetItemData(this.SelectedIndex);

            return true;
        }

        /// <summary>
        /// A null value is rejected with false. Any other value is stored as text and its matching
        /// item is selected without counting as a user edit; if no item matches, the selection is
        /// cleared.
        /// </summary>
        public bool SetValue(object value)
        {
            bool bSuccess = false;

            if (value != null)
            {
                this.m_Value = value.ToString();
                this.m_ChangeBlocked = true;
                this.SetItem(this.m_Value, false);
                this.m_ChangeBlocked = false;
                bSuccess = true;
            }

            return bSuccess;
        }

        #endregion

        #region IBaseHelp Members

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

        [DefaultValue(null)]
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

        #endregion

        [DefaultValue(false)]
        public bool DisableMouseWheel
        {
            get
            {
                return this.m_DisableScrollWheel;
            }
            set
            {
                this.m_DisableScrollWheel = value;
            }
        }

        [DefaultValue(enumSDKShowEnumItems.None)]
        public enumSDKShowEnumItems ShowEnumItems
        {
            get
            {
                return this.m_ShowEnumItems;
            }
            set
            {
                this.m_ShowEnumItems = value;
            }
        }

        [DefaultValue("")]
        public string ItemVariable
        {
            get
            {
                return this.m_ItemVariableName;
            }
            set
            {
                this.m_ItemVariableName = value;
            }
        }

        [DefaultValue("GLOBAL")]
        public string Scope
        {
            get
            {
                return this.m_Scope;
            }
            set
            {
                this.m_Scope = value;
            }
        }

        [DefaultValue(typeof(Color), "Empty")]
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

        public void SetAdditionalValidationVariables(string[] variables)
        {
            m_AdditionalValidateVariables = variables;
        }


        #region Controlstatus changes
        private const int WM_PAINT = 0x000F;

        /// <summary>
        /// After normal painting, a control in DropDownList style with standard flat style gets a
        /// one-pixel border drawn over its outer edge in the default fore color.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            if ((m.Msg == WM_PAINT) && (this.DropDownStyle == ComboBoxStyle.DropDownList) && (this.FlatStyle == FlatStyle.Standard))
            {
                Graphics graphics1 = Graphics.FromHwnd(this.Handle);
                Rectangle r = new Rectangle(0, 0, this.Width, this.Height);
                ControlPaint.DrawBorder(graphics1, r, this.m_DefForeColor, ButtonBorderStyle.Solid);
                graphics1.Dispose();
            }
        }

        /// <summary>
        /// m_DefForeColor is updated as well, so a to-be-written highlight that clears later
        /// returns to the parent's new color.
        /// </summary>
        protected override void OnParentForeColorChanged(EventArgs e)
        {
            base.OnParentForeColorChanged(e);

            if (this.Parent != null)
            {
                this.m_DefForeColor = this.Parent.ForeColor;
                this.ForeColor = this.Parent.ForeColor;
            }
        }

        /// <summary>
        /// The event is marked handled exactly when DisableMouseWheel is true, so the wheel does
        /// not step through the items.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            ((HandledMouseEventArgs)e).Handled = this.m_DisableScrollWheel;

            base.OnMouseWheel(e);
        }

        /// <summary>
        /// A read-only or locked control snaps back to the last accepted index. It returns before
        /// DataChanged, the change path or the base event can see the attempted change.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if ((this.m_bReadOnly == true) || (this.m_bLocked == true))
            {
                this.SelectedIndex = m_SelectedIndex;
                return;
            }

            // DataChanged fires for every accepted index change, including programmatic ones made
            // while m_ChangeBlocked is set.
            this.OnDataChanged();

            //only if the changed event is not blocked (used to preselect predefined items)
            if (!this.m_ChangeBlocked)
            {
                ComboItem selecteditem = this.SelectedItem as ComboItem;

                if (this.ControlWriteValueMode != enumWriteValueMode.ExplicitTriggerNoHighlight)
                {
                    base.Font = new Font(this.Font, FontStyle.Bold);
                }

                this.SetChanged(true);

                this.m_SelectedIndex = this.SelectedIndex;

                if (selecteditem != null)
                {
                    this.m_SelectedValue = selecteditem.ItemValue;
                }

                // With a validation variable set, the write or discard waits for the validation
                // reply. Without one, AutoWrite writes immediately. In the other modes, choosing
                // the item whose value equals m_Value again clears the pending change rather than
                // leaving the control marked as edited.
                if (!this.ValidateVariable())
                {
                    if (this.ControlWriteValueMode == enumWriteValueMode.AutoWrite)
                    {
                        this.WriteValue();
                    }
                    else
                    {
                        if (m_Value == this.GetItemData(m_SelectedIndex))
                        {
                            this.DiscardUnsavedChanges();
                        }
                    }
                }
                // The base SelectedIndexChanged event is raised only for user changes, never for
                // blocked programmatic selections.
                base.OnSelectedIndexChanged(e);
            }
           
        }

        /// <summary>
        /// Key input is swallowed while the control is read-only or locked, so the keyboard cannot
        /// change the selection.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (this.m_bReadOnly == true || this.m_bLocked == true)
            {
                e.Handled = true;
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Listeners and the writer are notified only on a real transition, so repeated
        /// SetChanged(true) calls during one edit notify once.
        /// </summary>
        private void SetChanged(bool changed)
        {
            if (this.m_Changed != changed)
            {
                this.m_Changed = changed;

                if (this.OnChanged != null)
                {
                    this.OnChanged(this, m_Changed);
                }

                if (this.m_VariableWriter != null)
                {
                    this.m_VariableWriter.OnChanged(this, this.m_Changed);
                }
            }
        }

        /// <summary>
        /// Resolves the effective write mode. UseContainerSetting becomes the display manager's
        /// default, or AutoWrite while no display manager has been set.
        /// </summary>
        private enumWriteValueMode ControlWriteValueMode
        {
            get
            {
                enumWriteValueMode eContainerState = this.m_WriteValueMode;

                if (this.m_WriteValueMode == enumWriteValueMode.UseContainerSetting)
                {
                    if (this.m_DisplayManager != null)
                    {
                        eContainerState = this.m_DisplayManager.DefaultWriteValueMode;
                    }
                    else
                    {
                        eContainerState = enumWriteValueMode.AutoWrite;
                    }
                }

                return eContainerState;
            }
        }

        /// <summary>
        /// Searches Items linearly for the first item with the given value; every item must be a
        /// ComboItem or the cast throws. The requested value is remembered even when it is not
        /// found, and the selection is then cleared to -1. The index is set only when it differs
        /// from m_SelectedIndex or when force is true. Callers that cleared Items pass force,
        /// because clearing resets the real selection while m_SelectedIndex still holds the old
        /// index. Nothing happens once the control is disposed.
        /// </summary>
        private void SetItem(string itemdata, bool force)
        {
            if (!this.IsDisposed)
            {
                int iIndex = -1;
                for (int i = 0; i < this.Items.Count; i++)
                {
                    if (((ComboItem)this.Items[i]).ItemValue == itemdata)
                    {
                        iIndex = i;
                        break;
                    }
                }

                this.m_SelectedValue = itemdata;

                if (iIndex < 0 || iIndex >= this.Items.Count)
                {
                    iIndex = -1;
                }

                if (this.m_SelectedIndex != iIndex || force == true)
                {
                    this.m_SelectedIndex = iIndex;
                    this.SelectedIndex = iIndex;
                }
            }
            
        }

        private string GetItemData()
        {
            return this.GetItemData(this.SelectedIndex);
        }

        /// <summary>
        /// Returns an empty string for -1, for any index outside Items, or when the control is
        /// disposed.
        /// </summary>
        private string GetItemData(int selectedindex)
        {
            string itemdata = "";

            if (!this.IsDisposed)
            {
                if ((selectedindex >= 0) && (selectedindex < this.Items.Count))
                {
                    itemdata = ((ComboItem)this.Items[selectedindex]).ItemValue;
                }
            }

            return itemdata;
            
        }

        /// <summary>
        /// When read-only or locked, the control is disabled and shows ReadOnlyBackColor, or the
        /// parent's background when that color is Empty; the background stays unchanged if there is
        /// no parent. Otherwise the background from construction is restored and the control is
        /// enabled.
        /// </summary>
        private void UpdateLockStatus()
        {
            if (this.m_bReadOnly == true || this.m_bLocked == true)
            {
                if (m_ReadonlyBackColor == Color.Empty)
                {
                    if (this.Parent != null)
                    {
                        this.BackColor = this.Parent.BackColor;
                    }
                }
                else
                {
                    this.BackColor = m_ReadonlyBackColor;
                }
                this.Enabled = false;

            }
            else
            {
                this.BackColor = this.m_DefBackColor;
                this.Enabled = true;
            }
        }

        #endregion

        #region Fill Combobox

        /// <summary>
        /// Replaces the items with localized enum entries, using each item's Id as its value. It
        /// then reselects m_SelectedValue with the change path blocked and calls OnComboItemsSet.
        /// </summary>
        private void SetComboItems(List<DianavLocEnumItem> items)
        {
            m_ChangeBlocked = true;

            this.Items.Clear();
            foreach (DianavLocEnumItem item in items)
            {
                this.Items.Add(new ComboItem(item.Text, item.Id.ToString()));
            }

            this.SetItem(this.m_SelectedValue, true);

            m_ChangeBlocked = false;

            this.OnComboItemsSet();
        }

        /// <summary>
        /// Expects entries separated by '|', each split at '=' into value and display text. For
        /// example "1=On|0=Off" gives the items On with value 1 and Off with value 0, and an empty
        /// string leaves the list empty.
        /// </summary>
        public void SetComboItems(string data)
        {
            m_ChangeBlocked = true;

            Items.Clear();
            while (data != "")
            {
                string item = CToolFunctions.NextString(ref data, "|");

                string item_data = CToolFunctions.NextString(ref item, "=");
                string item_text = item;

                Items.Add(new ComboItem(item_text, item_data));
            }

            SetItem(m_SelectedValue, true);

            m_ChangeBlocked = false;

            this.OnComboItemsSet();
        }

        /// <summary>
        /// Unlike the other two overloads, this one does not call OnComboItemsSet.
        /// </summary>
        protected void SetComboItems(ComboItem[] items)
        {
            m_ChangeBlocked = true;

            Items.Clear();
            Items.AddRange(items);

            SetItem(m_SelectedValue, true);

            m_ChangeBlocked = false;
        }

        /// <summary>
        /// Hook for subclasses, called after the list-filling overloads have reselected the current
        /// value.
        /// </summary>
        protected virtual void OnComboItemsSet()
        {

        }
        #endregion

        public event EventHandler DataChanged = null;

        protected virtual void OnDataChanged()
        {
            EventHandler handler = this.DataChanged;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }



        /// <summary>
        /// Callbacks may arrive on any thread. Off the UI thread the call is re-posted with
        /// BeginInvoke and handled later on the UI thread. Updates for the bound variable are
        /// dispatched by attribute; any other name is either the validation variable or, as the
        /// only remaining registration, the item variable, whose value is parsed as an item list.
        /// </summary>
        private void UIDatatItem_Update(UIDataItem item, enumVarAttribute attribute)
        {
            if (!this.IsDisposed)
            {
                if (this.InvokeRequired == true)
                {
                    this.BeginInvoke(new Action<UIDataItem, enumVarAttribute>(this.UIDatatItem_Update), new object[] { item, attribute });
                }
                else
                {
                    if (item.VariableName == this.m_VariableName)
                    {
                        switch (attribute)
                        {
                            case enumVarAttribute.Value:
                                {
                                    // A new value from the source first discards any unsaved user
                                    // selection. It is then selected without triggering the change
                                    // path and becomes the value that later discards return to.
                                    string data = item.Value.ToString();
                                    this.DiscardUnsavedChanges();

                                    this.m_ChangeBlocked = true;
                                    this.SetItem(data, false);
                                    this.m_ChangeBlocked = false;

                                    this.m_Value = data;
                                }
                                break;
                            case enumVarAttribute.IsVisible:
                                // Visibility follows the variable only when UseValidity is set; in
                                // the same way, Handling is applied only when UseHandling is set.
                                if (this.m_UseValidity == true)
                                {
                                    this.Visible = item.IsVisible;
                                }
                                break;
                            case enumVarAttribute.Handling:
                                if (this.m_UseHandling == true)
                                {
                                    this.m_bReadOnly = item.Handling == enumHandling.ReadOnly;
                                    this.UpdateLockStatus();
                                }
                                break;
                            case enumVarAttribute.HasToBeWritten:
                                // In EnterKeyTrigger mode this attribute never touches the fore
                                // color.
                                if (this.ControlWriteValueMode != enumWriteValueMode.EnterKeyTrigger)
                                {
                                    if (m_ShowToBeWrittenState == true && item.HasToBeWritten == true)
                                    {
                                        this.ForeColor = Consts.CCOLOR_TOBEWRITTEN;
                                    }                                    
                                    else
                                    {
                                        this.ForeColor = m_DefForeColor;
                                    }
                                }
                                break;
                            case enumVarAttribute.EnumItemList:
                                SetComboItems(item.EnumItems);
                                break;
                            case enumVarAttribute.ValidEnumItemList:
                                SetComboItems(item.ValidEnumItems);
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        if (item.VariableName == this.m_ValidateVariableName)
                        {
                            if (attribute == enumVarAttribute.Value)
                            {
                                // The reply is read as TYPE:variable=value, for example
                                // UPDATE:Speed=3, and replies naming another variable are ignored.
                                // An UPDATE replaces the selection with the returned value. Any
                                // other type keeps the user's choice, which is then written in
                                // AutoWrite mode, or otherwise dropped if it equals the last
                                // received value.
                                string strRec = item.Value.ToString();

                                string strMessageType = CToolFunctions.NextString(ref strRec, ":");
                                string strVariableName = CToolFunctions.NextString(ref strRec, "=");
                                if (strVariableName == this.m_VariableName)
                                {
                                    if (strMessageType == "UPDATE")
                                    {
                                        this.DiscardUnsavedChanges();

                                        this.m_ChangeBlocked = true;
                                        this.SetItem(strRec, false);
                                        this.m_ChangeBlocked = false;

                                        this.m_Value = strRec;
                                    }

                                    if (this.ControlWriteValueMode == enumWriteValueMode.AutoWrite)
                                    {
                                        this.WriteValue();
                                    }
                                    else
                                    {
                                        if (m_Value == GetItemData(m_SelectedIndex) )
                                        {
                                            this.DiscardUnsavedChanges();
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (attribute == enumVarAttribute.Value)
                            {
                                this.SetComboItems(item.Value.ToString());
                            }
                        }
                    }
                }
            }
            

        }

    }
}
