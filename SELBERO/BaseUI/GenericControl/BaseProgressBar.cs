/*
 * Shows a numeric variable from a display manager as a progress bar. InitializeControl registers
 * the configured variable once for value and visibility changes, with UIDatatItem_Update as the
 * callback. That callback moves to the UI thread, converts the value to an integer, clamps it into
 * the bar's range and, when UseValidity is on, follows the item's visibility. The editing members
 * of the variable interfaces return fixed values and ignore assignments, so the bar never writes
 * back.
 */
namespace SELBERO.BaseUI.GenericControl {
    /// <summary>
    /// base progressbar control
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class BaseProgressBar : System.Windows.Forms.ProgressBar, IBaseVariableManager, IBaseVariable, SELBERO.BaseUI.Interfaces.IBaseHelp {

#region Fields

        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Name, dataset and scope are read only when InitializeControl registers the item, so
        /// changing them afterwards has no effect.
        /// </summary>
        private string m_VariableName = "";
        private enumDataset m_Dataset = enumDataset.Offline;
        private string m_Scope = "GLOBAL";
        private IBaseDisplayManager m_DisplayManager = null;
        private IBaseVariableWriter m_VariableWriter = null;
        /// <summary>
        /// Last value that converted successfully from the data item; it is kept when a later
        /// conversion fails.
        /// </summary>
        private int m_Value = 0;
        private bool m_UseValidity = true;
        private string m_HelpContextId = null;
        private string m_HelpAnchor = null;

#endregion

#region Constructor

        /// <summary>
        /// constructor initializer
        /// </summary>
        public BaseProgressBar() {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing && components != null ) {
                components.Dispose();
            }
            // The references to the manager and the writer are dropped whether or not disposing is
            // set.
            m_VariableWriter = null;
            m_DisplayManager = null;
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
        }

#endregion

#endregion
#region Properties specific to BaseProgressBar

        /// <summary>
        /// returns/sets the scope of the variable
        /// </summary>
        [System.ComponentModel.DefaultValue("GLOBAL")]
        public string Scope {
            get {
                return m_Scope;
            }
            set {
                m_Scope = value;
            }
        }

#endregion
#region implementations

        /// <summary>
        /// Only the first call takes effect; later calls are ignored, even when they pass a
        /// different manager.
        /// </summary>
        void IBaseVariableManager.InitializeControl(IBaseDisplayManager displaymanager) {
            if(m_DisplayManager == null) {
                m_DisplayManager = displaymanager;

                // The display manager doubles as the writer when it implements
                // IBaseVariableWriter; otherwise the writer is looked up through the parent
                // control.
                if(displaymanager is IBaseVariableWriter) {
                    m_VariableWriter = displaymanager as IBaseVariableWriter;
                } else {
                    m_VariableWriter = BaseControl.GetVariableWriter(this.Parent);
                }

                // register
                if(m_VariableName != "") { 
                    // Registration needs a variable name, so with an empty name the bar gets no
                    // updates; only IsVisible and Value changes are requested.
                    var attributes = new System.Collections.Generic.List<Classes.enumVarAttribute>();

                    attributes.Add(Classes.enumVarAttribute.IsVisible);
                    attributes.Add(Classes.enumVarAttribute.Value);

                    displaymanager.AddUIDataItem(m_Dataset, m_VariableName, m_Scope, UIDatatItem_Update, attributes.ToArray());
                }
            }
        }

        void IBaseVariableManager.Lock() {
        }

        void IBaseVariableManager.Unlock() {
        }

        /// <summary>
        /// Fixed at ReadOnly, and assignments are ignored.
        /// </summary>
        [System.ComponentModel.DefaultValue(enumHandling.ReadOnly)]
        public enumHandling Handling {
            get {
                return enumHandling.ReadOnly;
            }
            set {
            }
        }

        /// <summary>
        /// Always reads true; the setter ignores its value.
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool UseHandling {
            get {
                return true;
            }
            set {
            }
        }

        /// <summary>
        /// Handlers are discarded on add, so nothing subscribed here is ever raised.
        /// </summary>
        event DelegateOnChanged IBaseVariable.OnChanged {
            add { }
            remove { }
        }

        /// <summary>
        /// validates the variable, not used
        /// </summary>
        public bool ValidateVariable() {
            return false;
        }

        /// <summary>
        /// returns/sets the variable name or UID
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        public string VariableName {
            get {
                return m_VariableName;
            }
            set {
                m_VariableName = value;
            }
        }

        /// <summary>
        /// returns/sets the dataset the control should use, needed when the automatic data handling is used
        /// </summary>
        [System.ComponentModel.DefaultValue(enumDataset.Offline)]
        public enumDataset Dataset {
            get {
                return m_Dataset;
            }
            set {
                m_Dataset = value;
            }
        }

        /// <summary>
        /// not used
        /// </summary>
        [System.ComponentModel.DefaultValue(enumWriteValueMode.UseContainerSetting)]
        public enumWriteValueMode WriteValueMode {
            get {
                return enumWriteValueMode.UseContainerSetting;
            }
            set {
            }
        }

        /// <summary>
        /// not used
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool ShowToBeWrittenState {
            get {
                return false;
            }
            set {
            }
        }

        /// <summary>
        /// not used
        /// </summary>
        [System.ComponentModel.DefaultValue(enumLabelUsage.Text)]
        public enumLabelUsage LabelUsage {
            get {
                return enumLabelUsage.Text;
            }
            set {
            }
        }

        /// <summary>
        /// not used
        /// </summary>
        public bool WriteValue() {
            return true;
        }

        /// <summary>
        /// returns/sets whether to use validity to show/hide the control
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool UseValidity {
            get {
                return m_UseValidity;
            }
            set {
                m_UseValidity = value;
            }
        }

        /// <summary>
        /// not used
        /// </summary>
        public bool DiscardUnsavedChanges() {
            return false;
        }

        /// <summary>
        /// The interface's value accessors return false and pass nothing through; the shown value
        /// lives only in m_Value and the bar's Value.
        /// </summary>
        public bool GetValue(ref object value) {
            return false;
        }

        public bool SetValue(object value) {
            return false;
        }

        /// <summary>
        /// returns/sets the help context identifier
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string HelpContextId {
            get {
                return m_HelpContextId;
            }
            set {
                m_HelpContextId = value;
            }
        }

        /// <summary>
        /// returns/sets the help anchor within context
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string HelpAnchor {
            get {
                return m_HelpAnchor;
            }
            set {
                m_HelpAnchor = value;
            }
        }
#endregion
#region Automatic Data Handler

        private void UIDatatItem_Update(Classes.UIDataItem item, Classes.enumVarAttribute attribute) {
            // Updates that arrive after disposal are dropped.
            if(!this.IsDisposed) {
                // The display manager may call from a worker thread; the call then re-posts itself
                // to the UI thread and returns, and the posted run takes the other branch.
                if(this.InvokeRequired) {
                    BeginInvoke(new General.Action<Classes.UIDataItem, Classes.enumVarAttribute>(UIDatatItem_Update), new object[] { item, attribute });
                } else {
                    switch(attribute) {
                        case Classes.enumVarAttribute.Value:
                            {
                                // update value
                                try {
                                    // Convert.ToInt32 returns 0 for null and rounds fractions to
                                    // the nearest even integer (2.5 gives 2); text that does not
                                    // parse, or a number too large for an int, throws, and m_Value
                                    // keeps its previous value.
                                    m_Value = System.Convert.ToInt32(item.Value);
                                }
                                catch {
                                }

                                var value = m_Value;

                                // ProgressBar.Value throws for values outside Minimum..Maximum, so
                                // the value is clamped first: with a range of 0 to 100, 150 shows
                                // as 100 and -5 as 0, while m_Value keeps the raw number.
                                if(value < this.Minimum) {
                                    value = this.Minimum;
                                } else if(value > this.Maximum) {
                                    value = this.Maximum;
                                }

                                this.Value = value;
                        }
                            break;

                        case Classes.enumVarAttribute.IsVisible:
                            // With UseValidity off, the item's visibility is ignored and the
                            // control's own Visible setting stays as it is.
                            if(m_UseValidity) {
                                this.Visible = item.IsVisible;
                            }
                            break;
                    }
                }
            }
        }

#endregion
    }
}
