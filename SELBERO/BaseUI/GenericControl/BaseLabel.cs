/*
 * Shows one display-manager variable as label text. InitializeControl registers the variable once
 * with attributes chosen by LabelType; each update then flows through UIDatatItem_Update on the UI
 * thread into m_ObjectValue, UpdateValue applies LabelFormat, SetLabelValue maps enum keys to
 * labels and stores m_Value, and SetText appends Supplement, shortens the text for EllipsisMode
 * and sets Text. Handling updates and Lock/Unlock feed UpdateLockStatus, which disables or hides
 * the label depending on ReadonlyHandlingMode, and HasToBeWritten switches the fore colour.
 * GetValue hands the shown value to BaseDisplayControl.GetCurrentValue.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using SELBERO.BaseUI.Interfaces;
using SELBERO.BaseUI.Classes;
using SELBERO.BaseUI.General;
using SELBERO.BaseUI;

namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// Label zum Anzeigen einer Variablen innerhalb einer Anzeige, die dem Display Manager
	/// zugeordnet ist.
	/// Erfoderlich ist das die Anzeige selber und ihr Elterncontainer vom Display Manager verwaltet
	/// bzw. allokiert werden.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class BaseLabel : Label, IBaseVariableManager, IBaseVariable, IBaseVariable2
    {
        private System.ComponentModel.Container components = null;

        #region private consts
        private enumDataset m_Dataset = enumDataset.Offline;
        /// <summary>
        /// Set by the first InitializeControl call; marks that registration happened and is needed
        /// by SetText to set tooltips.
        /// </summary>
        private IBaseDisplayManager m_DisplayManager = null;
        /// <summary>
        /// Selects the attributes requested in InitializeControl and whether SetLabelValue applies
        /// enum mapping.
        /// </summary>
        private EnumBaseLabelType m_LabelType = EnumBaseLabelType.Label;
        /// <summary>
        /// Parallel arrays from the EnumItemList attribute, index i pairing a data key with its
        /// label; while null, values are shown unmapped.
        /// </summary>
        private string[] m_ItemDataList = null;
        private string[] m_ItemLabelList = null;
        /// <summary>
        /// Set by Lock and cleared by Unlock; together with m_bReadonly it decides what
        /// UpdateLockStatus does.
        /// </summary>
        private bool m_bLocked = false;

        private string m_VariableName = "";
        private string m_Scope = "GLOBAL";
        private bool m_UseValidity = true;
        /// <summary>
        /// Appended directly to the value text, so any separator such as a leading space must be
        /// part of this string.
        /// </summary>
        private string m_Supplement = "";
        /// <summary>
        /// Value text after formatting and enum mapping but without Supplement; this is what
        /// GetValue returns.
        /// </summary>
        private string m_Value = "";
        private bool m_OnlyLabelObserver = false;
        #endregion// private consts

		/// <summary>
		/// Art des Labels des Textes der angezeigt werden sollen Wert, Einheit oder Beschriftung
		/// </summary>
		[System.ComponentModel.DefaultValue(EnumBaseLabelType.Label)]
        public EnumBaseLabelType LabelType
        {
            get { return m_LabelType; }
            set { m_LabelType = value; }
        }

		/// <summary>
		/// Ergänzung des Texte, der Punkt wird nicht automatisch angezeigt
		/// </summary>
        [System.ComponentModel.DefaultValue("")]
        public string Supplement
        {
            get { return m_Supplement; }
            // Rebuilds Text at once so a changed supplement shows without waiting for the next
            // update.
            set { m_Supplement = value; SetText(); }
        }

        /// <summary>
        /// Formats m_ObjectValue with LabelFormat unless it is a string. Example: LabelFormat "F2"
        /// and a double 3.14159 give the pattern "{0:F2}" and the text "3.14"; a string value or an
        /// empty format uses ToString unchanged.
        /// </summary>
        private void UpdateValue()
        {
            string str = "";
            if (m_LabelFormat != "" && m_ObjectValue.GetType() != typeof(string))
            {
                // LabelFormat is inserted as the format part of item {0}, so it takes the same
                // syntax as a format string in String.Format, for example "N1" or "0.00".
                str = String.Format("{0:"+m_LabelFormat+"}", m_ObjectValue);
            }
            else
            {
                str = m_ObjectValue.ToString();
            }
            SetLabelValue(str);
        }
        

        /// <summary>
        /// Builds the final text. Example: m_Value "12" and Supplement " mm" give "12 mm"; with
        /// EllipsisMode None or empty text it is assigned unchanged.
        /// </summary>
        private void SetText()
        {
            string str = m_Value + m_Supplement;
            if (str != "" && m_EllipsisMode != EnumEllipsisMode.None)
            {
                string org = str;
                // If CompactText throws, the exception is swallowed and the full text is shown.
                try
                {
                    str = CToolFunctions.CompactText(str, this, (EllipsisFormat)m_EllipsisMode);
                }
                catch
                {
                }

                // An empty org means the text was not shortened, so the tooltip is cleared;
                // otherwise the tooltip carries the full text.
                if (str == org) org = "";

                // Before InitializeControl no manager is known, so no tooltip is set even when the
                // text was shortened.
                if (m_DisplayManager != null)
                {
                    m_DisplayManager.SetTooltip(this, org);
                }
            }    
            this.Text = str;
        }

        /// <summary>
        /// The lookup compares exact strings after LabelFormat has been applied, so a formatted
        /// value such as "1.00" does not match a key "1".
        /// </summary>
        private void SetLabelValue(string data)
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
            m_Value = data;
            SetText();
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
		/// Benutz dieses Steuerelement zu handhabung des Label, als reine Anzeige, ohne sonstige Funktionalität
		/// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool OnlyLabelObserver
        {
            get { return m_OnlyLabelObserver; }
            set { m_OnlyLabelObserver = value; }
        }

        private string m_LabelFormat = "";

        private bool m_bReadonly = false;

        /// <summary>
        /// Only the Disabled and Invisible modes change the control; the default Readonly mode and
        /// any other mode leave Enabled and Visible as they are. In Invisible mode both this method
        /// and IsVisible updates write Visible, so the latest call decides.
        /// </summary>
        private void UpdateLockStatus()
        {
            if (m_bReadonly || m_bLocked)
            {
                switch (m_ReadonlyHandlingMode)
                {
                    case enumReadonlyHandlingMode.Disabled:
                        this.Enabled = false;
                        break;
                    case enumReadonlyHandlingMode.Invisible:
                        this.Visible = false;
                        break;
                }
            }
            else
            {
                switch (m_ReadonlyHandlingMode)
                {
                    case enumReadonlyHandlingMode.Disabled:
                        this.Enabled = true;
                        break;
                    case enumReadonlyHandlingMode.Invisible:
                        this.Visible = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Off by default, so HasToBeWritten updates are registered but have no effect until this
        /// is enabled.
        /// </summary>
        private bool m_ShowToBeWrittenState = false;

        /// <summary>
        /// Fore colour restored when HasToBeWritten clears.
        /// </summary>
        private Color m_DefForeColor = Color.White;

        /// <summary>
        /// Default false here, unlike BaseGroupBox, so Handling updates are ignored until enabled;
        /// Lock and Unlock still take effect.
        /// </summary>
        private bool m_UseHandling = false;

        
        /// <summary>
		/// Konstruktor
		/// </summary>
		public BaseLabel()
        {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The restore colour starts as the fore colour present right after construction.
			m_DefForeColor = ForeColor;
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
            this.SuspendLayout();
            UseMnemonic = false;
            this.ResumeLayout(false);

        }
        #endregion// Vom Komponenten-Designer generierter Code

        #region IBaseVariableManager Members

        /// <summary>
        /// Registers once; later calls are ignored because m_DisplayManager is already set, and an
        /// empty VariableName stores the manager without registering.
        /// </summary>
        void IBaseVariableManager.InitializeControl(IBaseDisplayManager displaymanager)
        {
            if (m_DisplayManager == null)
            {
                m_DisplayManager = displaymanager;
                if (m_VariableName != "")
                {

                    List<enumVarAttribute> list = new List<enumVarAttribute>();

                    // Example: LabelType Value, not an observer, requests IsVisible, Handling,
                    // HasToBeWritten and Value; the same type as an observer requests nothing. The
                    // default branch covers Label and always requests Label.
                    switch (m_LabelType)
                    {
                        case EnumBaseLabelType.Unit:
                            if (!m_OnlyLabelObserver)
                            {
                                list.Add(enumVarAttribute.IsVisible);
                                list.Add(enumVarAttribute.Handling);
                                list.Add(enumVarAttribute.HasToBeWritten);
                                list.Add(enumVarAttribute.Unit);
                            }
                            break;
                        case EnumBaseLabelType.Value:
                            if (!m_OnlyLabelObserver)
                            {
                                list.Add(enumVarAttribute.IsVisible);
                                list.Add(enumVarAttribute.Handling);
                                list.Add(enumVarAttribute.HasToBeWritten);
                                list.Add(enumVarAttribute.Value);
                            }
                            break;
                        case EnumBaseLabelType.ValueEnum:
                            if (!m_OnlyLabelObserver)
                            {
                                list.Add(enumVarAttribute.IsVisible);
                                list.Add(enumVarAttribute.Handling);
                                list.Add(enumVarAttribute.HasToBeWritten);
                                list.Add(enumVarAttribute.Value);
                                list.Add(enumVarAttribute.EnumItemList);
                            }
                            break;
                        default:
                            list.Add(enumVarAttribute.Label);
                            if (!m_OnlyLabelObserver)
                            {
                                list.Add(enumVarAttribute.IsVisible);
                                list.Add(enumVarAttribute.Handling);
                                list.Add(enumVarAttribute.HasToBeWritten);
                            }
                            break;
                    }

                    // Observer labels of type Unit, Value or ValueEnum end up with an empty list
                    // and are never registered.
                    if (list.Count > 0)
                    {
                        displaymanager.AddUIDataItem(m_Dataset, m_VariableName, m_Scope, UIDatatItem_Update, list.ToArray());
                    }

                }
            }
        }

        void IBaseVariableManager.Lock()
        {
            // The lock is kept apart from m_bReadonly, so the label stays locked until Unlock even
            // if a Handling update makes the variable writable.
            m_bLocked = true;
            UpdateLockStatus();
        }


        void IBaseVariableManager.Unlock()
        {
            m_bLocked = false;
            UpdateLockStatus();
        }

        #endregion

        #region IBaseVariable Members

        /// <summary>
        /// Subscribers are accepted and dropped; the event is never raised.
        /// </summary>
        event DelegateOnChanged IBaseVariable.OnChanged
        {
            add { }
            remove { }
        }

        /// <summary>
        /// <para>
        /// Wenn Eigenschaft auf True gestellt wird, dann reagiert die Kontrolle auf Handling-Attribute
        /// wie zum Beispiel Anzeigemodus (UiVarUseHandling).
        /// </para>
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool UseHandling
        {
            get { return m_UseHandling; }
            set { m_UseHandling = value; }
        }

        /// <summary>
        /// Always reports ReadWrite and ignores assignments; the state actually used is m_bReadonly
        /// and m_bLocked.
        /// </summary>
        [System.ComponentModel.DefaultValue(enumHandling.ReadWrite)]
        enumHandling IBaseVariable.Handling
        {
            get { return enumHandling.ReadWrite; }
            set { }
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
        /// Datenmenge an der die Variable gültig ist
        /// </summary>
        [System.ComponentModel.DefaultValue(enumDataset.Offline)]
        public enumDataset Dataset
        {
            get { return m_Dataset; }
            set { m_Dataset = value; }
        }

        /// <summary>
        /// Variable wurde geändert und muss wird in die Anwendung geschrieben werden.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool ShowToBeWrittenState
        {
            get { return this.m_ShowToBeWrittenState; }
            set { this.m_ShowToBeWrittenState = value; }
        }

        [System.ComponentModel.DefaultValue(enumLabelUsage.Text)]
        public enumLabelUsage LabelUsage
        {
            get { return enumLabelUsage.Text; }
            set { }
        }
        
        [System.ComponentModel.DefaultValue(enumWriteValueMode.AutoWrite)]
        public enumWriteValueMode WriteValueMode
        {
            get { return enumWriteValueMode.AutoWrite; }
            set { }
        }

        /// <summary>
        /// Always true, so BaseDisplayControl.WriteValues never fails because of a label.
        /// </summary>
        public bool WriteValue()
        {
            return true;
        }

        /// <summary>
        /// <para>
        /// Wenn Eigenschaft auf True gestellt wird, dann reagiert die Kontrolle auf Validity-Attribute
        /// wie zum Beispiel Sichtbarkeit (UiVarIsVisible).
        /// </para>
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool UseValidity
        {
            get { return this.m_UseValidity; }
            set { this.m_UseValidity = value; }
        }

        /// <summary>
        /// A label holds no edits, so there is never anything to discard.
        /// </summary>
        public bool DiscardUnsavedChanges()
        {
            return false;
        }

        /// <summary>
        /// Returns the displayed value text, after format and enum mapping but without Supplement;
        /// BaseDisplayControl.GetCurrentValue takes it only from labels of type Value.
        /// </summary>
        public bool GetValue(ref object value)
        {
            value = m_Value;
            return true;
        }

        /// <summary>
        /// Sets the text from value.ToString(), bypassing LabelFormat and leaving m_ObjectValue
        /// unchanged, so a later LabelFormat change re-shows the last manager value instead; a null
        /// value cannot be passed because ToString is called on it.
        /// </summary>
        public bool SetValue(object value)
        {
            SetLabelValue(value.ToString());
            return true;
        }

        #endregion

        private enumReadonlyHandlingMode m_ReadonlyHandlingMode = enumReadonlyHandlingMode.Readonly;

        /// <summary>
        /// <para>
        /// Anzeigenmodus der Kontrolle als sie als schreibgeschützt belegt wird.
        /// Kontrollenausehen wird user Berücksichtigung von <see cref="UseHandling"/> entsprechend behandelt.
        /// </para>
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
                // Re-applies the lock status at once so a new mode takes effect on a label that is
                // already read-only.
                m_ReadonlyHandlingMode = value;
                UpdateLockStatus();
            }
        }

        /// <summary>
        /// <para>
        /// Anzeigenformat des Labels.
        /// Syntax wie ein build in String formatter von DotNet
        /// </para>
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        public string LabelFormat
        {
            get
            {
                return m_LabelFormat;
            }
            set
            {
                // Reformats only on an actual change.
                if (m_LabelFormat != value)
                {
                    m_LabelFormat = value;
                    UpdateValue();
                }
            }
        }

        /// <summary>
        /// <para>
        /// Falls aktiviert, wird bei der Anzeige von Text, die dort hineinpasst
        /// er um ein Ellipsis verkürzt.
        /// Im Fall der Verkürzung wird ein Tooltip mit ursprüngliche Text generiert, falls diese
        /// nicht von vorne rein sichtbar war.
        /// </para>
        /// </summary>
        private EnumEllipsisMode m_EllipsisMode = EnumEllipsisMode.None;

        /// <summary>
        /// <para>
        /// Falls aktiviert, wird bei der Anzeige von Text, die dort hineinpasst
        /// er um ein Ellipsis verkürzt.
        /// Im Fall der Verkürzung wird ein Tooltip mit ursprüngliche Text generiert, falls diese
        /// nicht von vorne rein sichtbar war.
        /// </para>
        /// </summary>
        [System.ComponentModel.DefaultValue(EnumEllipsisMode.None)]
        public EnumEllipsisMode EllipsisMode
        {
            get
            {
                return m_EllipsisMode;
            }
            set
            {
                if (m_EllipsisMode != value)
                {
                    m_EllipsisMode = value;
                    SetText();
                }
            }
        }

        /// <summary>
        /// Raw value from the last Label, Unit or Value update; it starts as an empty string so
        /// UpdateValue can call GetType before any update has arrived.
        /// </summary>
        private object m_ObjectValue = "";

        /// <summary>
        /// Wird aufgerufen wenn sich die Größer der Kontrolle ändert, schließt die Einwirkung auf einen gegefebenenfrals eingestellten
        /// Ellipsismodus mit ein.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize (e);
            // Shortening depends on the width, so the text is recomputed on resize only when an
            // ellipsis mode is set.
            if (m_EllipsisMode != EnumEllipsisMode.None)
            {
                SetText();
            }
        }

        private void UIDatatItem_Update(UIDataItem item, enumVarAttribute attribute)
        {
            if (!IsDisposed)
            {
                // Calls from other threads are posted to the UI thread with BeginInvoke and
                // applied there later.
                if (InvokeRequired)
                {
                    BeginInvoke(new General.Action<UIDataItem, enumVarAttribute>(UIDatatItem_Update), item, attribute);
                }
                else
                {
                    switch (attribute)
                    {
                        // Label, Unit and Value all overwrite m_ObjectValue, so the last of them
                        // to arrive decides the text.
                        case enumVarAttribute.Unit:  
                            m_ObjectValue = item.Unit;
                            UpdateValue();
                            break;
                        case enumVarAttribute.Value: 
                            m_ObjectValue = item.Value;
                            UpdateValue();
                            break;
                        case enumVarAttribute.Label:
                            m_ObjectValue = item.Label;
                            UpdateValue();
                            break;
                        case enumVarAttribute.IsVisible:
                            if (m_UseValidity)
                            {
                                Visible = item.IsVisible;
                            }
                            break;
                        case enumVarAttribute.Handling:
                            if (m_UseHandling)
                            {
                                // Only ReadOnly counts as read-only; any other Handling value
                                // clears that state.
                                m_bReadonly = item.Handling == enumHandling.ReadOnly;
                                UpdateLockStatus();
                            }
                            break;
                        case enumVarAttribute.HasToBeWritten:
                            if (m_ShowToBeWrittenState)
                            {
                                if (item.HasToBeWritten)
                                {
                                    // The current colour is saved only if it is not already the
                                    // highlight, so repeated HasToBeWritten updates never
                                    // overwrite the saved colour with the highlight.
                                    if (ForeColor != Consts.CCOLOR_TOBEWRITTEN) m_DefForeColor = ForeColor;
                                    ForeColor = Consts.CCOLOR_TOBEWRITTEN;
                                }
                                else if (ForeColor == Consts.CCOLOR_TOBEWRITTEN)
                                {
                                    // Restores only while the colour is still the highlight, so a
                                    // colour set elsewhere in the meantime is kept.
                                    ForeColor = m_DefForeColor;
                                }
                            }
                            break;
                        // Parses EnumItems in two passes: the first counts the '|'-separated
                        // pieces to size the arrays, the second fills them; both loops stop only
                        // once NextString has emptied x.
                        case enumVarAttribute.EnumItemList:
                            {
                                // create stringlist with enum entries
                                int n = 0;
                                string s;
                                string x = item.EnumItems;
                                while (x != "")
                                {
                                    n++;
                                    s = CToolFunctions.NextString(ref x, "|");
                                }
                                m_ItemLabelList = new string[n];
                                m_ItemDataList = new string[n];
                                n = 0;
                                x = item.EnumItems;
                                while (x != "")
                                {
                                    string t;
                                    t = CToolFunctions.NextString(ref x, "|");
                                    // Each piece is read as data=label: what NextString returns
                                    // before '=' is the key and what remains in t is the label.
                                    // Example: "0=Off|1=On" gives keys {"0","1"} and labels
                                    // {"Off","On"}.
                                    m_ItemDataList[n] = CToolFunctions.NextString(ref t, "=");
                                    m_ItemLabelList[n] = t;
                                    n++;
                                }
                                // Re-renders the current value so a Value that arrived before the
                                // list is mapped now.
                                UpdateValue();
                                break;
                            }
                    }
                }
            }
        }
    }
}
