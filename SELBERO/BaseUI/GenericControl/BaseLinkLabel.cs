/*
 * Displays a variable supplied by a display manager as a link label, and clicking the link starts
 * the variable's raw value with the shell. InitializeControl registers the variable once with the
 * manager, together with the attributes this label needs. The manager then calls
 * UIDatatItem_Update, which moves to the UI thread and handles each attribute. Displayed text
 * passes from UpdateValue (formatting) to SetLabelValue (enum mapping) to SetText (supplement,
 * ellipsis, tooltip). The manager's lock and the variable's read-only handling both feed
 * UpdateLockStatus, which sets Enabled or Visible according to ReadonlyHandlingMode.
 */
namespace SELBERO.BaseUI.GenericControl {
    using SELBERO.BaseUI.General;

    /// <exclude/>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class BaseLinkLabel :
        System.Windows.Forms.LinkLabel, IBaseVariableManager, IBaseVariable, IBaseVariable2 {
        private System.ComponentModel.Container components;

        #region Declarations

        /// <summary>
        /// Enthält den Namen der Variablen als String
        /// </summary>
        private string m_VariableName = "";

        /// <summary>
        /// Enthält das Dataset. Dieses entspricht der entsprechenden verwendeten Immage im OV
        /// </summary>
        private enumDataset m_Dataset;

        /// <summary>
        /// Gibt den Bereich an in dem die PV existiert
        /// Also global, local or in a machine
        /// </summary>
        private string m_Scope = "GLOBAL";

        /// <summary>
        /// Gates IsVisible updates; when false the manager's visibility attribute is ignored.
        /// </summary>
        private bool m_UseValidity = true;
        /// <summary>
        /// Set by InitializeControl and also used by SetText for tooltips, so no tooltip is set
        /// before initialization.
        /// </summary>
        private IBaseDisplayManager m_DisplayManager;

        /// <summary>
        /// Chooses which attributes are requested and which one supplies the text: Value and
        /// ValueEnum show the value, Unit shows the unit, and any other type shows the label.
        /// </summary>
        private EnumBaseLabelType m_LabelType;

        /// <exclude/>
        private string m_Supplement = "";

        /// <summary>
        /// Displayed text without the supplement; after enum mapping it holds the label rather than
        /// the raw data, and GetValue returns it.
        /// </summary>
        private string m_Value = "";
        /// <summary>
        /// Composite format specifier without braces or index, e.g. "F2", inserted by UpdateValue
        /// into "{0:...}".
        /// </summary>
        private string m_LabelFormat = "";

        /// <summary>
        /// Last Value, Unit or Label object received, kept so a later LabelFormat change can
        /// reformat it without a new update.
        /// </summary>
        private object m_ObjectValue = "";

        /// <summary>
        /// Parallel arrays built from EnumItems: entry i of the data list is shown as entry i of
        /// the label list.
        /// </summary>
        private string[] m_ItemDataList;
        private string[] m_ItemLabelList;

        /// <summary>
        /// Lock from the variable manager; either this or m_bReadonly is enough to apply the
        /// read-only handling.
        /// </summary>
        private bool m_bLocked;

        /// <summary>
        /// Raw value text, refreshed on every Value update whatever the label type or
        /// OnlyLabelObserver, and started when the link is clicked.
        /// </summary>
        private string m_LinkValue = "";

        /// <summary>
        /// When true, InitializeControl requests no state attributes, and Value updates only
        /// refresh the link target, not the text.
        /// </summary>
        private bool m_OnlyLabelObserver;

        #endregion

        /// <summary>
        /// Captured in the constructor so the to-be-written color can be reverted.
        /// </summary>
        private System.Drawing.Color m_DefForeColor;

        private bool m_ShowToBeWrittenState;

        /// <summary>
        /// False by default here, so Handling updates are ignored unless this is enabled.
        /// </summary>
        private bool m_UseHandling;
        private enumReadonlyHandlingMode m_ReadonlyHandlingMode;

        /// <summary>
        /// Read-only state taken from the variable's Handling attribute.
        /// </summary>
        private bool m_bReadonly;

        private EnumEllipsisMode m_EllipsisMode;

        [System.ComponentModel.DefaultValue(EnumBaseLabelType.Label)]
        public EnumBaseLabelType LabelType {
            get {
                return m_LabelType;
            }
            set {
                m_LabelType = value;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }

            // Releases the lists and the manager reference, so the disposed control no longer
            // holds them.
            this.m_ItemDataList = null;
            this.m_ItemLabelList = null;
            this.m_DisplayManager = null;

            base.Dispose(disposing);
        }

        public BaseLinkLabel() {
            InitializeComponent();
            // Read after InitializeComponent, before any update can recolor the label, so it is
            // the plain default color.
            m_DefForeColor = ForeColor;

            LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(BaseLinkLabel_LinkClicked);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            this.UseMnemonic = false;
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Appended after the value and redrawn at once; e.g. value "20" with supplement " °C"
        /// shows "20 °C".
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        public string Supplement {
            get {
                return m_Supplement;
            }
            set {
                m_Supplement = value;
                SetText();
            }
        }

        [System.ComponentModel.DefaultValue("GLOBAL")]
        public string Scope {
            get {
                return m_Scope;
            }
            set {
                m_Scope = value;
            }
        }

        [System.ComponentModel.DefaultValue(false)]
        public bool OnlyLabelObserver {
            get {
                return m_OnlyLabelObserver;
            }
            set {
                m_OnlyLabelObserver = value;
            }
        }

        /// <summary>
        /// Strings are shown unchanged; other objects are formatted when LabelFormat is set.
        /// Example: LabelFormat "F2" and a double 3.14159 give string.Format("{0:F2}", 3.14159) =
        /// "3.14", while a string "abc" stays "abc".
        /// </summary>
        private void UpdateValue() {
            string val = "";
            if (m_LabelFormat != "" && m_ObjectValue.GetType() != typeof(string)) {
                val = string.Format("{0:" + m_LabelFormat + "}", m_ObjectValue);
            }
            else {
                val = m_ObjectValue.ToString();
            }
            SetLabelValue(val);
        }

        [System.ComponentModel.DefaultValue(EnumEllipsisMode.None)]
        public EnumEllipsisMode EllipsisMode {
            get {
                return m_EllipsisMode;
            }
            set {
                // Redraws only when the mode actually changes.
                if (m_EllipsisMode != value) {
                    m_EllipsisMode = value;
                    SetText();
                }
            }
        }

        protected override void OnResize(System.EventArgs e) {
            base.OnResize(e);
            // The available width changed, so the compacted text is recomputed; without ellipsis
            // the full text needs no update.
            if (m_EllipsisMode != EnumEllipsisMode.None) {
                SetText();
            }
        }

        /// <summary>
        /// Joins value and supplement and, with an ellipsis mode, compacts the result to fit the
        /// control. If compaction shortened the text, the full text becomes the tooltip; otherwise
        /// the tooltip is set empty, clearing an older one.
        /// </summary>
        private void SetText() {
            var text = m_Value + m_Supplement;

            if (text != "" && m_EllipsisMode != EnumEllipsisMode.None) {
                var orgval = text;
                try {
                    // If compaction throws, text still holds the full string and is shown
                    // uncompacted.
                    text = CToolFunctions.CompactText(text, this, (EllipsisFormat)m_EllipsisMode);
                }
                catch {
                    //nothing do to here
                }
                if (text == orgval) {
                    orgval = "";
                }
                if (m_DisplayManager != null) {
                    m_DisplayManager.SetTooltip(this, orgval);
                }
            }
            Text = text;
        }

        /// <summary>
        /// For ValueEnum the first data entry equal to data is replaced by its label; with no match
        /// or no list the raw data is shown. Example: list "0=Off|1=On" and data "1" show "On".
        /// </summary>
        private void SetLabelValue(string data) {
            if (m_LabelType == EnumBaseLabelType.ValueEnum && m_ItemDataList != null) {
                for (int i = 0; i < m_ItemDataList.Length; i++) {
                    if (m_ItemDataList[i] == data) {
                        data = m_ItemLabelList[i];
                        break;
                    }
                }
            }
            m_Value = data;
            SetText();
        }


        #region IBaseVariableManager Member

        /// <summary>
        /// Lock and Unlock only set the flag; the visible effect comes from UpdateLockStatus.
        /// </summary>
        void IBaseVariableManager.Lock() {
            m_bLocked = true;
            UpdateLockStatus();
        }
        void IBaseVariableManager.Unlock() {
            m_bLocked = false;
            UpdateLockStatus();
        }
        /// <summary>
        /// Disabled mode toggles Enabled and Invisible mode toggles Visible; any other mode changes
        /// nothing here. Unlocking restores the control only if m_bReadonly is also false.
        /// </summary>
        private void UpdateLockStatus() {
            if (m_bReadonly || m_bLocked) {
                switch (m_ReadonlyHandlingMode) {
                    case enumReadonlyHandlingMode.Disabled:

                        Enabled = false;
                        break;
                    case enumReadonlyHandlingMode.Invisible:
                        Visible = false;
                        break;
                }
            }
            else {
                switch (m_ReadonlyHandlingMode) {
                    case enumReadonlyHandlingMode.Disabled:

                        Enabled = true;
                        break;
                    case enumReadonlyHandlingMode.Invisible:
                        Visible = true;
                        break;
                }
            }
        }
        #region IBaseVariableManager Member


        /// <summary>
        /// Only the first call stores the manager and registers; later calls do nothing. With an
        /// empty VariableName the manager is kept for tooltips but no variable is registered. Value
        /// is always requested, the type adds Unit, EnumItemList or Label, and OnlyLabelObserver
        /// leaves out the visibility, handling and to-be-written attributes.
        /// </summary>
        void IBaseVariableManager.InitializeControl(IBaseDisplayManager displaymanager) {
            if (m_DisplayManager == null) {
                m_DisplayManager = displaymanager;

                if (m_VariableName != "") {
                    var attList = new System.Collections.Generic.List<Classes.enumVarAttribute>();
                    attList.Add(Classes.enumVarAttribute.Value);
                    switch (m_LabelType) {
                        case EnumBaseLabelType.Unit:
                            if (!m_OnlyLabelObserver) {
                                attList.Add(Classes.enumVarAttribute.IsVisible);
                                attList.Add(Classes.enumVarAttribute.Handling);
                                attList.Add(Classes.enumVarAttribute.HasToBeWritten);
                                attList.Add(Classes.enumVarAttribute.Unit);
                            }
                            break;
                        case EnumBaseLabelType.Value:
                            if (!m_OnlyLabelObserver) {
                                attList.Add(Classes.enumVarAttribute.IsVisible);
                                attList.Add(Classes.enumVarAttribute.Handling);
                                attList.Add(Classes.enumVarAttribute.HasToBeWritten);
                            }
                            break;
                        case EnumBaseLabelType.ValueEnum:
                            if (!m_OnlyLabelObserver) {
                                attList.Add(Classes.enumVarAttribute.IsVisible);
                                attList.Add(Classes.enumVarAttribute.Handling);
                                attList.Add(Classes.enumVarAttribute.HasToBeWritten);
                                attList.Add(Classes.enumVarAttribute.EnumItemList);
                            }
                            break;
                        default:
                            attList.Add(Classes.enumVarAttribute.Label);
                            if (!m_OnlyLabelObserver) {
                                attList.Add(Classes.enumVarAttribute.IsVisible);
                                attList.Add(Classes.enumVarAttribute.Handling);
                                attList.Add(Classes.enumVarAttribute.HasToBeWritten);
                            }
                            break;
                    }

                    // UIDatatItem_Update is given as the callback for every requested attribute.
                    if (attList.Count > 0)
                        displaymanager.AddUIDataItem(m_Dataset, m_VariableName, m_Scope, new Action<Classes.UIDataItem, Classes.enumVarAttribute>(UIDatatItem_Update), attList.ToArray());
                }
            }
        }

        #endregion


        #region IBaseVariable Member

        event DelegateOnChanged IBaseVariable.OnChanged {
            add {

            }
            remove {

            }
        }

        [System.ComponentModel.DefaultValue(false)]
        public bool UseHandling {
            get {
                return m_UseHandling;
            }
            set {
                m_UseHandling = value;
            }
        }

        [System.ComponentModel.DefaultValue(enumHandling.ReadWrite)]
        enumHandling IBaseVariable.Handling {
            get {
                return enumHandling.ReadWrite;
            }
            set {

            }
        }

        public bool ValidateVariable() {
            return false;
        }

        [System.ComponentModel.DefaultValue("")]
        public string VariableName {
            get {
                return m_VariableName;
            }
            set {
                m_VariableName = value;
            }
        }

        [System.ComponentModel.DefaultValue(enumDataset.Offline)]
        public enumDataset Dataset {
            get {
                return m_Dataset;
            }
            set {
                m_Dataset = value;
            }
        }

        [System.ComponentModel.DefaultValue(false)]
        public bool ShowToBeWrittenState {
            get {
                return m_ShowToBeWrittenState;
            }
            set {
                m_ShowToBeWrittenState = value;
            }
        }

        [System.ComponentModel.DefaultValue(enumLabelUsage.Text)]
        public enumLabelUsage LabelUsage {
            get {
                return enumLabelUsage.Text;
            }
            set {

            }
        }

        [System.ComponentModel.DefaultValue(enumWriteValueMode.UseContainerSetting)]
        public enumWriteValueMode WriteValueMode {
            get {
                return enumWriteValueMode.AutoWrite;
            }
            set {

            }
        }

        public bool WriteValue() {
            return true;
        }

        [System.ComponentModel.DefaultValue(true)]
        public bool UseValidity {
            get {
                return m_UseValidity;
            }
            set {
                m_UseValidity = value;
            }
        }

        public bool DiscardUnsavedChanges() {
            return false;
        }

        /// <summary>
        /// Returns the displayed text, already formatted and mapped, not the raw value.
        /// </summary>
        public bool GetValue(ref object value) {
            value = m_Value;
            return true;
        }

        /// <summary>
        /// Sends the text through the enum mapping, so for ValueEnum raw data is shown as its
        /// label.
        /// </summary>
        public bool SetValue(object value) {
            this.SetLabelValue(value.ToString());
            return true;
        }

        #endregion

        #endregion

        [System.ComponentModel.DefaultValue(enumReadonlyHandlingMode.Readonly)]
        public enumReadonlyHandlingMode ReadonlyHandlingMode {
            get {
                return m_ReadonlyHandlingMode;
            }
            set {
                m_ReadonlyHandlingMode = value;
                // Reapplies the current lock and read-only state at once under the new mode.
                UpdateLockStatus();
            }
        }

        [System.ComponentModel.DefaultValue("")]
        public string LabelFormat {
            get {
                return m_LabelFormat;
            }
            set {
                // Reformats the stored object only when the format actually changes.
                if (m_LabelFormat != value) {
                    m_LabelFormat = value;
                    UpdateValue();
                }
            }
        }

        #region Event Processing
        private void UIDatatItem_Update(Classes.UIDataItem item, Classes.enumVarAttribute attribute) {
            // Updates that arrive after disposal are dropped.
            if (this.IsDisposed) return;
            // Calls from other threads are posted to the UI thread with BeginInvoke, and this
            // method runs again there.
            if (this.InvokeRequired) {
                this.BeginInvoke(new Action<Classes.UIDataItem, Classes.enumVarAttribute>(UIDatatItem_Update), new object[] { item, attribute });
            }
            else {
                string val;
                switch (attribute) {
                    case Classes.enumVarAttribute.Unit:
                        m_ObjectValue = item.Unit;
                        UpdateValue();
                        break;
                    case Classes.enumVarAttribute.Value:
                        val = item.Value.ToString();

                        m_LinkValue = val;
                        if (!m_OnlyLabelObserver) {
                            // Value keeps the raw object so LabelFormat can format numbers;
                            // ValueEnum passes the string for mapping; other label types leave the
                            // text alone.
                            switch (m_LabelType) {
                                case EnumBaseLabelType.Value:
                                    m_ObjectValue = item.Value;
                                    UpdateValue();
                                    break;
                                case EnumBaseLabelType.ValueEnum:
                                    SetLabelValue(val);
                                    break;
                            }

                        }
                        break;
                    case Classes.enumVarAttribute.Label:
                        m_ObjectValue = item.Label;
                        UpdateValue();
                        break;
                    case Classes.enumVarAttribute.IsVisible:
                        if (m_UseValidity) {
                            Visible = item.IsVisible;
                        }
                        break;
                    case Classes.enumVarAttribute.Handling:
                        if (m_UseHandling) {
                            // Only a ReadOnly handling marks the label read-only; any other
                            // handling clears the flag.
                            m_bReadonly = (item.Handling == enumHandling.ReadOnly);
                            UpdateLockStatus();

                        }
                        break;
                    case Classes.enumVarAttribute.HasToBeWritten:
                        if (m_ShowToBeWrittenState) {
                            if (item.HasToBeWritten) {
                                ForeColor = Consts.CCOLOR_TOBEWRITTEN;
                            }
                            else {
                                ForeColor = m_DefForeColor;
                            }
                        }
                        break;
                    case Classes.enumVarAttribute.EnumItemList:
                        // A first pass counts the "|"-separated entries so both arrays are sized
                        // exactly; the second pass walks the same string the same way, so c stays
                        // within bounds.
                        int c = 0;
                        string workitem = item.EnumItems;

                        while (workitem != "") {
                            c++;
                            CToolFunctions.NextString(ref workitem, "|");
                        }

                        m_ItemLabelList = new string[c];
                        m_ItemDataList = new string[c];
                        c = 0;
                        workitem = item.EnumItems;
                        while (workitem != "") {
                            string newvalue = CToolFunctions.NextString(ref workitem, "|");
                            // The part before "=" becomes the data key and the rest of newvalue
                            // becomes the label; e.g. "1=On" gives data "1" and label "On".
                            m_ItemDataList[c] = CToolFunctions.NextString(ref newvalue, "=");
                            m_ItemLabelList[c] = newvalue;
                            c++;
                        }

                        // Reapplies the current text, so a value that arrived before the list is
                        // mapped now.
                        SetLabelValue(m_Value);
                        break;
                }

            }
        }

        #endregion

        /// <summary>
        /// Starts m_LinkValue with Process.Start; any exception from the start is caught and the
        /// click then has no effect.
        /// </summary>
        private void BaseLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
            try {
                System.Diagnostics.Process.Start(m_LinkValue);
            }
            catch {
                //do nothing
            }
        }
    }


}
