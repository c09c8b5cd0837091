/*
 * Shows one display-manager variable as the caption of a group box. When the display manager calls
 * InitializeControl, the box registers its variable, and optionally a second read-only caption
 * variable, with a list of attributes. The manager then reports changes through
 * UIDatatItem_Update, which moves to the UI thread, stores the incoming label, unit or value text,
 * maps enum data keys to their labels and calls UpdateLockStatus to choose which stored text goes
 * into Text. The read/write part of IBaseVariable is fixed: writing always succeeds, nothing is
 * discarded and no value is offered to BaseDisplayControl.GetCurrentValue.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms;

using SELBERO.BaseUI.Classes;
using SELBERO.BaseUI;

namespace SELBERO.BaseUI.GenericControl
{
    /// <summary>
	/// GroupBox zum Anzeigen einer Variablen innerhalb einer Anzeige, die dem Display Manager
	/// zugeordnet ist.
	/// Erfoderlich ist das die Anzeige selber und ihr Elterncontainer vom Display Manager verwaltet
	/// bzw. allokiert werden.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
    public class BaseGroupBox : System.Windows.Forms.GroupBox, IBaseVariableManager, IBaseVariable
    {
        /// <summary>
        /// Container created in InitializeComponent and disposed in Dispose; no components are
        /// added to it in this class.
        /// </summary>
        private System.ComponentModel.Container components = null;

		#region private consts
        /// <summary>
        /// Name registered with the display manager. While it is empty InitializeControl registers
        /// nothing, and an update is only handled as this box's own variable when its VariableName
        /// equals this value.
        /// </summary>
        private string m_VariableName = "";
        /// <summary>
        /// Optional second variable whose Label replaces the caption while the box is read-only; it
        /// is only used when LabelType is Label and UseHandling is true.
        /// </summary>
        private string m_VariableReadonlyName = "";
        /// <summary>
        /// Caption text from the latest Label, Unit or Value update, after enum mapping; all three
        /// attributes write here, so with several subscribed the most recent update decides the
        /// caption.
        /// </summary>
        private string m_Value = "";
        /// <summary>
        /// Label of the read-only variable, filled by updates whose VariableName differs from
        /// m_VariableName.
        /// </summary>
        private string m_ValueReadOnly = "";
        /// <summary>
        /// Passed unchanged to AddUIDataItem for both registrations.
        /// </summary>
        private string m_Scope = "GLOBAL";
        private bool m_UseValidity = true;
        /// <summary>
        /// Defaults to true here, so Handling updates switch the read-only state unless this is
        /// turned off.
        /// </summary>
        private bool m_UseHandling = true;
		#endregion// private consts

        /// <summary>
        /// Variablenname für Kombination von Variablen 
        /// Dieses Variable, Name ist eine Variable, die den Wert zum Schreiben und Lesen ausmacht, somit Wert
        /// und nicht Label.
        /// Diese kann auch leer sein, dann wird die Variable <see cref="VariableNameReadOnly"/> für die Wert zum Lesen genommen, ist dann muss
        /// die eigegenliche Variable die zum Schreiben ist anders sein.
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        public string VariableNameReadOnly
        {
            get { return m_VariableReadonlyName; }
            set { m_VariableReadonlyName = value; }
        }

        /// <summary>
        /// Decides which attributes InitializeControl requests and whether the read-only caption
        /// can apply; the default Label shows the variable's label text.
        /// </summary>
        private EnumBaseLabelType m_LabelType = EnumBaseLabelType.Label;

        /// <summary>
        /// Art des Labels des Textes der angezeigt werden sollen Wert oder Beschriftung
        /// </summary>
        public EnumBaseLabelType LabelType
        {
            get { return m_LabelType; }
            set { m_LabelType = value; }
        }


        /// <summary>
        /// Geltunsbereich der Handhabung mit Variablen, ist insbesondere für den Zugriff auf Proxy-Variablen notwendig
        /// bzw. für Handhabung von Funktionsgruppen über die Standard-Anzeigenverwaltung.
        /// </summary>
        [System.ComponentModel.DefaultValue("GLOBAL")]
        public string Scope
        {
            get { return m_Scope; }
            set { m_Scope = value; }
        }

        /// <summary>
        /// When true, InitializeControl leaves out Handling, IsVisible, Unit, Value and the enum
        /// attributes; only a box of type Label still registers, and then with Label alone.
        /// </summary>
        private bool m_OnlyLabelObserver = false;

        /// <summary>
        /// Benutzen dieses Steuerelement zu handhabung des Label, als reine Anzeige, ohne sonstige Funktionalität
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool OnlyLabelObserver
        {
            get { return m_OnlyLabelObserver; }
            set { m_OnlyLabelObserver = value; }
        }


        /// <summary>
        /// Konstruktor
        /// </summary>
        public BaseGroupBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Aufräumen
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

            // Cleared whether or not disposing is true; updates that still arrive afterwards are
            // dropped by the IsDisposed check in UIDatatItem_Update.
            m_ItemDataList = null;
            m_ItemLabelList = null;
            m_DisplayManager = null;
            
            base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion// Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Chooses the caption. Example: UseHandling true, VariableNameReadOnly set, LabelType
        /// Label and a Handling update of ReadOnly give Text = m_ValueReadOnly; when the variable
        /// returns to any other handling the caption falls back to m_Value. Every other combination
        /// shows m_Value.
        /// </summary>
        private void UpdateLockStatus()
        {
            if (m_UseHandling && m_VariableReadonlyName != "" && m_LabelType == EnumBaseLabelType.Label)
            {
                // Lock and Unlock in this class leave m_bLocked unchanged, so only Handling
                // updates switch this branch.
                if (m_bReadonly || m_bLocked)
                {
                    this.Text = m_ValueReadOnly;
                }
                else
                {
                    this.Text = m_Value;
                }
            }
            else
            {
                this.Text = m_Value;
            }
        }

        private bool m_bReadonly = false;
        private bool m_bLocked = false;
        /// <summary>
        /// Dataset passed to both AddUIDataItem calls; default Offline.
        /// </summary>
        private enumDataset m_Dataset = enumDataset.Offline;
        /// <summary>
        /// Set on the first InitializeControl call and used as the marker that registration has
        /// already happened.
        /// </summary>
        private IBaseDisplayManager m_DisplayManager = null;
        /// <summary>
        /// Parallel arrays built from the EnumItemList attribute, index i pairing a data key with
        /// its display label; while null, values are shown without mapping.
        /// </summary>
        private string[] m_ItemDataList = null;
        private string[] m_ItemLabelList = null;

        #region IBaseVariableManager Members

        /// <summary>
        /// Registers with the display manager once; any later call is ignored because
        /// m_DisplayManager is already set. The attribute list built here decides which cases of
        /// UIDatatItem_Update can ever run.
        /// </summary>
        void IBaseVariableManager.InitializeControl(IBaseDisplayManager displaymanager)
        {
            if (m_DisplayManager == null)
            {
                m_DisplayManager = displaymanager;
                // Without a variable name the manager is remembered but nothing is registered, so
                // the caption keeps whatever text it already has.
                if (m_VariableName != "")
                {

                    // Example: LabelType Value, not an observer, gives Handling, IsVisible and
                    // Value; LabelType Label with VariableNameReadOnly set gives Handling,
                    // IsVisible and Label for the main variable plus a separate Label-only
                    // registration for the read-only variable.
                    List<enumVarAttribute> list = new List<enumVarAttribute>();
                    if (!m_OnlyLabelObserver)
                    {
                        list.Add(enumVarAttribute.Handling);
                        list.Add(enumVarAttribute.IsVisible);
                        switch (m_LabelType)
                        {
                            case EnumBaseLabelType.Unit:
                                list.Add(enumVarAttribute.Unit);
                                break;
                            case EnumBaseLabelType.Value:
                            case EnumBaseLabelType.ValueEnum:
                                list.Add(enumVarAttribute.Value);
                                break;
                        }
                    }
                    if (m_LabelType == EnumBaseLabelType.ValueEnum || m_LabelType == EnumBaseLabelType.Label)
                    {
                        if (m_LabelType == EnumBaseLabelType.ValueEnum)
                        {
                            if ( !m_OnlyLabelObserver)
                            { 
                                list.Add(enumVarAttribute.Label);
                                list.Add(enumVarAttribute.EnumItemList);
                            }
                        }
                        else
                        {
                            list.Add(enumVarAttribute.Label);
                            if (m_VariableReadonlyName != "")
                            {
                                // Registered through its own call with only the Label attribute,
                                // so its updates reach the else branch of UIDatatItem_Update and
                                // fill m_ValueReadOnly.
                                displaymanager.AddUIDataItem(m_Dataset, m_VariableReadonlyName, m_Scope, UIDatatItem_Update, enumVarAttribute.Label);
                            }
                        }
                    }
                    
                    // An observer of type Unit, Value or ValueEnum ends up with an empty list and
                    // is not registered at all.
                    if (list.Count > 0)
                    {
                        displaymanager.AddUIDataItem(m_Dataset, m_VariableName, m_Scope, UIDatatItem_Update, list.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// Lock and Unlock do nothing here, so locking by the display manager never changes the
        /// caption of a group box.
        /// </summary>
        void IBaseVariableManager.Lock()
        {
        }


        void IBaseVariableManager.Unlock()
        {
        }

        #endregion

        #region IBaseVariable Members

        /// <summary>
        /// <para>
        /// Wenn Eigenschaft auf True gestellt wird, dann reagiert die Kontrolle auf Varibale-Attribute
        /// wie zum Beispiel Anzeigemodus (UiVarUseHandling).
        /// </para>
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool UseHandling
        {
            get { return m_UseHandling; }
            set { m_UseHandling = value; }
        }

        /// <summary>
        /// Always reports ReadWrite and ignores assignments; the read-only state the box actually
        /// uses is the private m_bReadonly.
        /// </summary>
        [System.ComponentModel.DefaultValue(enumHandling.ReadWrite)]
        enumHandling IBaseVariable.Handling
        {
            get { return enumHandling.ReadWrite; }
            set { }
        }

        /// <summary>
        /// Subscribers are accepted and dropped; the box never raises this event.
        /// </summary>
        event DelegateOnChanged IBaseVariable.OnChanged
        {
            add { }
            remove { }
        }

        public bool ValidateVariable()
        {
            return false;
        }

        /// <summary>
        /// Variablenname
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        public string VariableName
        {
            get { return m_VariableName; }
            set { m_VariableName = value; }
        }

        /// <summary>
        /// Datenmenge an der Variable.
        /// </summary>
        [System.ComponentModel.DefaultValue(enumDataset.Offline)]
        public enumDataset Dataset
        {
            get { return m_Dataset; }
            set { m_Dataset = value; }
        }


        /// <summary>
        /// These properties return fixed values and their setters ignore assignments.
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool ShowToBeWrittenState
        {
            get { return true; }
            set { }
        }

        [System.ComponentModel.DefaultValue(enumLabelUsage.Text)]
        public enumLabelUsage LabelUsage
        {
            get { return enumLabelUsage.Text; }
            set { }
        }

        [System.ComponentModel.DefaultValue(enumWriteValueMode.UseContainerSetting)]
        public enumWriteValueMode WriteValueMode
        {
            get { return enumWriteValueMode.AutoWrite; }
            set { }
        }


        /// <summary>
        /// Always true, so BaseDisplayControl.WriteValues never counts a group box as a failed
        /// write.
        /// </summary>
        public bool WriteValue()
        {
            return true;
        }

        /// <summary>
        /// <para>
        /// Wenn Eigenschaft auf True gestellt wird, dann reagiert die Kontrolle auf Varibale-Attribute
        /// wie zum Beispiel Sichtbarkeit (UiVarIsVisible).
        /// </para>
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool UseValidity
        {
            get { return m_UseValidity; }
            set { m_UseValidity = value; }
        }

        /// <summary>
        /// Always false, so BaseDisplayControl.DiscardUsavedChanges never reports a discard caused
        /// by a group box.
        /// </summary>
        public bool DiscardUnsavedChanges()
        {
            return false;
        }

        /// <summary>
        /// Always false and leaves value untouched, so BaseDisplayControl.GetCurrentValue skips a
        /// group box even when its VariableName matches and goes on to the next control.
        /// </summary>
        public bool GetValue(ref object value)
        {
            return false;
        }

        /// <summary>
        /// Ignores the value and reports failure; the caption only changes through display-manager
        /// updates.
        /// </summary>
        public bool SetValue(object value)
        {
            return false;
        }

        #endregion

        // Treat updates from display manger.
        private void UIDatatItem_Update(UIDataItem item, enumVarAttribute attribute)
        {
            // Updates arriving after disposal are dropped without touching the control.
            if (!IsDisposed)
            {
                // The display manager may call from another thread; the update is posted to the UI
                // thread with BeginInvoke and handled there later, so this call returns before the
                // caption changes.
                if (InvokeRequired)
                {
                    BeginInvoke(new General.Action<UIDataItem, enumVarAttribute>(UIDatatItem_Update), item, attribute);
                }
                else
                {
                    // At most two variables are registered, so an update for any other name comes
                    // from VariableNameReadOnly, and only its Label attribute is used.
                    if (item.VariableName == m_VariableName)
                    {
                        switch (attribute)
                        {
                            case enumVarAttribute.Label:
                            case enumVarAttribute.Unit:
                            case enumVarAttribute.Value:
                                {
                                    string val = "";
                                    switch (attribute)
                                    {
                                        case enumVarAttribute.Label:
                                            val = item.Label;
                                            break;
                                        case enumVarAttribute.Unit:
                                            val = item.Unit;
                                            break;
                                        case enumVarAttribute.Value:
                                            // The value is turned into text with ToString, so the
                                            // enum lookup below compares that text form against
                                            // the data keys.
                                            val = item.Value.ToString();
                                            break;
                                    }

                                    // Example: with data keys {"0","1"} and labels {"Off","On"}, a
                                    // Value update of 1 becomes "On"; a value with no matching key
                                    // is shown as its raw text.
                                    if (m_LabelType == EnumBaseLabelType.ValueEnum && m_ItemDataList != null)
                                    {
                                        for (int i = 0; i < m_ItemDataList.Length; i++)
                                        {
                                            if (m_ItemDataList[i] == val)
                                            {
                                                val = m_ItemLabelList[i];
                                                break;
                                            }
                                        }
                                    }
                                    m_Value = val;
                                    UpdateLockStatus();
                                    break;
                                }
                            // Visibility follows the variable only while UseValidity is true.
                            case enumVarAttribute.IsVisible:
                                if (m_UseValidity)
                                {
                                    this.Visible = item.IsVisible;
                                }
                                break;
                            case enumVarAttribute.Handling:
                                if (m_UseHandling)
                                {
                                    // Only ReadOnly counts as read-only; any other Handling value
                                    // makes the box writable again and restores m_Value.
                                    m_bReadonly = item.Handling == enumHandling.ReadOnly;
                                    UpdateLockStatus();
                                }
                                break;
                            // Parses EnumItems in two passes: the first only counts the
                            // '|'-separated pieces to size the arrays, the second fills them. Both
                            // loops end only once NextString has emptied x.
                            case enumVarAttribute.EnumItemList:
                                {
                                    // create stringlist with enum entries
                                    int n = 0;
                                    string s;
                                    string x = item.EnumItems;
                                    while (x != "")
                                    {
                                        n++;
                                        s = General.CToolFunctions.NextString(ref x, "|");
                                    }
                                    m_ItemLabelList = new string[n];
                                    m_ItemDataList = new string[n];
                                    n = 0;
                                    x = item.EnumItems;
                                    while (x != "")
                                    {
                                        string t;
                                        t = General.CToolFunctions.NextString(ref x, "|");
                                        // Each piece is read as data=label: the text NextString
                                        // returns before '=' becomes the key and what remains in t
                                        // becomes the label. Example: "0=Off|1=On" gives keys
                                        // {"0","1"} and labels {"Off","On"}.
                                        m_ItemDataList[n] = General.CToolFunctions.NextString(ref t, "=");
                                        m_ItemLabelList[n] = t;
                                        n++;
                                    }
                                    break;
                                }
                        }
                    }
                    else if (attribute == enumVarAttribute.Label)
                    {
                        // Stores the read-only caption and re-evaluates at once, so the new text
                        // shows immediately if the box is already read-only.
                        m_ValueReadOnly = item.Label;
                        UpdateLockStatus();
                    }
                }
            }
        }
    }
}
