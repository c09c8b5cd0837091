/*
 * Base control for variable-bound controls, holding the binding settings (name, dataset, scope,
 * handling) and a write mode. The VariableName, Dataset, Scope and Handling setters call a virtual
 * hook only when the value really changes, so a subclass can react once per change. A dirty flag
 * is kept through SetChanged, which notifies OnChanged subscribers and the VariableWriter.
 * GetValue, SetValue and DiscardUnsavedChanges are virtual and return false by default.
 */
namespace SELBERO.BaseUI.GenericControl {
    /// <exclude/>
    public class BaseVariableControl : BaseControl, IBaseVariable {

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion

        private System.ComponentModel.IContainer components;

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
        /// Only stored and returned here; no code in this class acts on it.
        /// </summary>
        private bool m_ShowToBeWrittenState;

        /// <summary>
        /// Gibt den Bereich an in dem die PV existiert
        /// Also global, local or in a machine
        /// </summary>
        private string m_Scope = "GLOBAL";

        private bool m_UseValidity = true;
        /// <summary>
        /// Defaults to true here.
        /// </summary>
        private bool m_UseHandling = true;

        /// <summary>
        /// Written only through Handling, which calls OnHandlingChanged.
        /// </summary>
        private enumHandling m_Handling;

        /// <summary>
        /// Dirty flag, read through Changed and written only through SetChanged.
        /// </summary>
        private bool m_Changed;
        #endregion

        /// <summary>
        /// Defaults to UseContainerSetting and is returned exactly as set.
        /// </summary>
        private enumWriteValueMode m_WriteValueMode = enumWriteValueMode.UseContainerSetting;
        public BaseVariableControl() {

            InitializeComponent();

        }

        [System.ComponentModel.DefaultValue("GLOBAL")]
        public string Scope {
            get {
                return m_Scope;
            }
            set {
                // Assigning the same scope again does not call OnScopeChanged.
                if (m_Scope != value) {
                    m_Scope = value;
                    OnScopeChanged();
                }
            }
        }

        public event DelegateOnChanged OnChanged;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region IBaseProcessValueContainer members
        public virtual bool DiscardUnsavedChanges() {
            return false;
        }

        public bool Changed {
            get {
                return m_Changed;
            }
        }

        /// <summary>
        /// Notifies only on a real transition: SetChanged(true) on a clean control raises OnChanged
        /// and then VariableWriter.OnChanged with true, while a second SetChanged(true) raises
        /// nothing.
        /// </summary>
        protected void SetChanged(bool changed) {
            if (m_Changed != changed) {
                m_Changed = changed;
                // Skipped when no handler is attached.
                if (OnChanged != null) {
                    OnChanged(this, m_Changed);
                }
                if (VariableWriter != null) {
                    VariableWriter.OnChanged(this, m_Changed);
                }
            }
        }

        /// <summary>
        /// Empty hooks called by the setters after the field is updated, so an override sees the
        /// new value.
        /// </summary>
        protected virtual void OnDatasetChanged() {
        }
        protected virtual void OnVariableNameChanged() {
        }

        protected virtual void OnHandlingChanged() {
        }

        protected virtual void OnScopeChanged() {
        }

        [System.ComponentModel.DefaultValue("")]
        public string VariableName {
            get {
                return m_VariableName;
            }
            set {
                if (m_VariableName != value) {
                    m_VariableName = value;
                    OnVariableNameChanged();
                }
            }
        }

        [System.ComponentModel.DefaultValue(enumDataset.Offline)]
        public enumDataset Dataset {
            get {
                return m_Dataset;
            }
            set {
                if (m_Dataset != value) {
                    m_Dataset = value;
                    OnDatasetChanged();
                }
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
                return m_WriteValueMode;
            }
            set {
                m_WriteValueMode = value;
            }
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

        [System.ComponentModel.DefaultValue(true)]
        public bool UseHandling {
            get {
                return m_UseHandling;
            }
            set {
                m_UseHandling = value;
            }
        }

        [System.ComponentModel.DefaultValue(enumHandling.ReadWrite)]
        public enumHandling Handling {
            get {
                return m_Handling;
            }
            set {
                if (m_Handling != value) {
                    m_Handling = value;
                    OnHandlingChanged();
                }
            }
        }

        /// <summary>
        /// Reports no value by default.
        /// </summary>
        public virtual bool GetValue(ref object value) {
            return false;
        }

        public virtual bool SetValue(object value) {
            return false;
        }

        public bool ValidateVariable() {
            return false;
        }

        /// <summary>
        /// Reports success without writing anything.
        /// </summary>
        public virtual bool WriteValue() {
            return true;
        }

        #endregion

    }
}
