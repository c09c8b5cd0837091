/*
 * Binds a radio button to one named variable held by a display manager, so that the button counts
 * as checked when the variable equals CheckValue. InitializeControl registers the variable and the
 * attributes to watch. UIDatatItem_Update then applies each attribute change on the UI thread,
 * with m_ChangeBlocked set so that programmatic Checked changes are not taken as user edits. When
 * the user checks the button, the changed flag is set and the font turns bold. CheckValue is then
 * either written at once or held for WriteValue, depending on the resolved write mode. WriteValue
 * and DiscardUnsavedChanges both clear the flag, which notifies OnChanged subscribers and the
 * variable writer.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CSDIANAXLib;
using SELBERO.BaseUI.Classes;
using SELBERO.BaseUI.General;

namespace SELBERO.BaseUI.GenericControl
{
	[System.Runtime.InteropServices.ComVisibleAttribute(false)] 
	public class BaseRadioButton : System.Windows.Forms.RadioButton, IBaseVariableManager, IBaseVariable
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		private enumDataset m_Dataset = enumDataset.Offline;
		private string m_VariableName = "" ;
		private enumLabelUsage m_LabelUsage = enumLabelUsage.Text;
		private EnumBaseLabelType m_LabelType = EnumBaseLabelType.Label;
  		private enumWriteValueMode m_WriteValueMode = enumWriteValueMode.UseContainerSetting;
		private IBaseDisplayManager m_DisplayManager;
		private IBaseVariableWriter m_VariableWriter;
        private bool m_ShowToBeWrittenState = true;
        private bool m_Changed = false;
        private bool m_ChangeBlocked = false;
		/// <summary>
		/// Parallel arrays filled from the enum item list, where entry i holds a numeric value and
		/// its label.
		/// </summary>
		private int[] m_ItemDataList;
		private string[] m_ItemLabelList;
        private System.Drawing.Color m_DefForeColor;
	    private bool m_bReadonly = false;
		private bool m_bLocked = false;   
		/// <summary>
		/// Value this button stands for: the button is checked when the variable equals it, and
		/// WriteValue sends it.
		/// </summary>
		private int m_CheckValue = 0;
		/// <summary>
		/// Checked state last received from the display manager, used as the baseline for deciding
		/// whether a user change has been undone.
		/// </summary>
		private bool m_Value = false;
		private string m_Scope = "GLOBAL";
      	private bool m_UseValidity = true; 
		private bool m_UseHandling = true;   
          
		public BaseRadioButton()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // Captured so that HasToBeWritten updates can restore the original colour after
            // showing the to-be-written colour.
            m_DefForeColor = ForeColor;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// A pending change is written before teardown only in auto-write mode; in other
				// modes an unwritten change is dropped here.
				if ((m_VariableWriter != null) && (ControlWriteValueMode == enumWriteValueMode.AutoWrite))
				{
					WriteValue();
				}
				if(components != null)
				{
					components.Dispose();
				}
			}
			// These references are cleared whether or not disposing is true.
			m_VariableWriter = null;
			m_DisplayManager = null;
			m_ItemDataList = null;
			m_ItemLabelList = null;
			base.Dispose(disposing);
		}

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

		#region IBaseVariableManager Members
		/// <summary>
		/// The body runs only for the first manager; later calls are ignored because
		/// m_DisplayManager is already set.
		/// </summary>
		void IBaseVariableManager.InitializeControl ( IBaseDisplayManager displaymanager )
		{
			if (m_DisplayManager == null)
			{
				m_DisplayManager = displaymanager;

				// The manager itself serves as the writer when it implements IBaseVariableWriter;
				// otherwise the writer is looked up from the parent, so the result depends on
				// Parent at the time of this call.
				if (displaymanager is IBaseVariableWriter)
				{
                    m_VariableWriter = displaymanager as IBaseVariableWriter;
				}
				else
				{
					m_VariableWriter = BaseControl.GetVariableWriter(this.Parent);
				}

				// Without a variable name the control stays unregistered and receives no updates.
				if (m_VariableName != "")
				{ 
					System.Collections.Generic.List<enumVarAttribute> attributes = new System.Collections.Generic.List<enumVarAttribute>();
					attributes.Add(enumVarAttribute.IsVisible);
					attributes.Add(enumVarAttribute.Handling);
					attributes.Add(enumVarAttribute.HasToBeWritten);
					attributes.Add(enumVarAttribute.Value);
					// LabelType adds the one extra attribute that supplies the button's text:
					// unit, label or enum item list; any other type adds none.
					switch(m_LabelType)
					{
						case EnumBaseLabelType.Unit:
							attributes.Add(enumVarAttribute.Unit);
							break;
						case EnumBaseLabelType.Label:
							attributes.Add(enumVarAttribute.Label);
							break;
						case EnumBaseLabelType.ValueEnum:
							attributes.Add(enumVarAttribute.EnumItemList);
							break;
						default:
							break;
					}
					displaymanager.AddUIDataItem(m_Dataset, m_VariableName, m_Scope, UIDatatItem_Update, attributes.ToArray());
				}
			}
		}
        
		/// <summary>
		/// The lock flag is kept apart from read-only so that either one can disable the control
		/// without undoing the other; updateLockStatus combines the two.
		/// </summary>
		void IBaseVariableManager.Lock()
		{
		  	m_bLocked = true;
			updateLockStatus();
		}

		void IBaseVariableManager.Unlock ()
		{
			m_bLocked = false;
			updateLockStatus();
		}
		#endregion

		#region IBaseVariable Members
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
				if (!m_bReadonly)
				{
					return enumHandling.ReadWrite;
				}
				else return enumHandling.ReadOnly;
			}
			set
			{
				if(value == enumHandling.ReadOnly) 
				    m_bReadonly = true;
				else 
					m_bReadonly = false;
				updateLockStatus();
			}
		}

		public event DelegateOnChanged OnChanged;


		public bool ValidateVariable()
		{
			return false;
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
				m_VariableName = value;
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
				return m_LabelUsage;
			}
			set
			{
				m_LabelUsage = value;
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
		/// Writes only when a user change is pending and a writer exists; otherwise it returns true
		/// without writing. An unchecked button writes nothing and returns false, but its changed
		/// flag is still cleared, so only the checked button of a group sends its CheckValue.
		/// </summary>
		public bool WriteValue ()
		{
			bool flag = false;
			if (m_Changed && m_VariableWriter != null)
			{
				Font = new System.Drawing.Font(Font,System.Drawing.FontStyle.Regular); 
				if (Checked)
				{
					flag = m_VariableWriter.WriteVariable(m_Dataset, m_DisplayManager.WriteMenuName, m_VariableName, m_CheckValue);
				}
                SetChanged(false, true);
			}
			else flag = true;

			return flag;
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

		/// <summary>
		/// Returns false and does nothing in auto-write mode. Otherwise Checked is restored from
		/// m_Value only when that baseline was checked, with m_ChangeBlocked set so
		/// OnCheckedChanged ignores the change. The font is then reset and the changed flag
		/// cleared.
		/// </summary>
		public bool DiscardUnsavedChanges ()
		{
			bool flag = false;
			if (ControlWriteValueMode != enumWriteValueMode.AutoWrite)
			{
			   if (m_Value == true)
				{
					m_ChangeBlocked = true; 
					Checked = m_Value;
					m_ChangeBlocked = false; 
				}
				Font = new System.Drawing.Font(Font,System.Drawing.FontStyle.Regular);
				if (m_Changed)
				{
					SetChanged(false, true);
				}
				flag = true;
			}
			return flag;
		}

		/// <summary>
		/// Supplies CheckValue only when this button is checked; an unchecked button leaves value
		/// untouched and returns false.
		/// </summary>
		public bool GetValue(ref object value)
		{
			bool flag = false;

			if (Checked)
			{
				value = m_CheckValue;
				flag = true;
			}

			return flag;
		}

		public bool SetValue ( object value )
		{
			return false;
		}
		#endregion

		/// <summary>
		/// Ignored while m_ChangeBlocked is set. With no pending change, becoming checked marks a
		/// change, bolds the font and writes at once in auto-write mode. With a pending change,
		/// returning to the m_Value baseline discards it. Example: the baseline is unchecked and
		/// the user checks this button, so it is marked changed; the user then picks another button
		/// in the group, this one unchecks to match the baseline, and DiscardUnsavedChanges clears
		/// the mark.
		/// </summary>
		protected override void OnCheckedChanged(System.EventArgs e)
		{
			if (!m_ChangeBlocked)
			{
				if (!m_Changed)
				{
					if (Checked)
					{
						SetChanged(true, true);
						Font = new System.Drawing.Font(Font,System.Drawing.FontStyle.Bold);
						if (ControlWriteValueMode == enumWriteValueMode.AutoWrite)
						{
						   WriteValue();
						}
					}
					else 
					{
						SetChanged(false, false);
						Font = new System.Drawing.Font(Font,System.Drawing.FontStyle.Regular);
					}
				}
				else if (m_Value == Checked)
				{
					DiscardUnsavedChanges();
				}
				else Font = new System.Drawing.Font(Font,System.Drawing.FontStyle.Regular);
			}
			// The base handler runs even while changes are blocked, so the CheckedChanged event
			// still fires for programmatic updates.
			base.OnCheckedChanged(e);
		}

		/// <summary>
		/// Keeps the button's background matched to the parent's whenever the parent colour
		/// changes.
		/// </summary>
		protected override void OnParentBackColorChanged(EventArgs e)
		{
		    base.OnParentBackColorChanged(e);
			if (Parent != null)
			{
				BackColor = Parent.BackColor;
			}
		}

		/// <summary>
		/// Acts only on a real transition, so repeated calls with the same value raise nothing;
		/// with doevents false the flag changes silently.
		/// </summary>
		private void SetChanged(bool changed, bool doevents)
		{
			if (m_Changed != changed)
			{
				m_Changed = changed;
				if (doevents)
				{
					if (OnChanged != null) OnChanged(this, m_Changed);
					if (m_VariableWriter != null) m_VariableWriter.OnChanged(this, m_Changed);            
				}
			}
		}

		/// <summary>
		/// Resolves UseContainerSetting to the manager's default, or to AutoWrite when no manager
		/// is attached yet, as before InitializeControl.
		/// </summary>
		private enumWriteValueMode ControlWriteValueMode
		{
			get
			{
				enumWriteValueMode writeValueMode = m_WriteValueMode;
				if (m_WriteValueMode == enumWriteValueMode.UseContainerSetting)
				{
					if (m_DisplayManager != null)
					{
						writeValueMode = m_DisplayManager.DefaultWriteValueMode;
					}
					else writeValueMode = enumWriteValueMode.AutoWrite;
				}
				return writeValueMode;
			}
		}

		private void updateLockStatus()
		{
			if (m_bReadonly || m_bLocked)
			{
				Enabled = false;
			}
			else
			{
				Enabled = true;
			}
		}

		[DefaultValue(0)]
		public int CheckValue
		{
			get
			{
				return m_CheckValue;
			}
			set
			{
				m_CheckValue = value;
			}
		}

		[DefaultValue(EnumBaseLabelType.Label)]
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

		/// <summary>
		/// Manager callback that may arrive on another thread. It re-posts itself to the UI thread
		/// with BeginInvoke and returns, and it drops updates once the control is disposed.
		/// </summary>
		private void UIDatatItem_Update(UIDataItem item, enumVarAttribute attribute)
		{
			if (IsDisposed)  return;

			if(InvokeRequired)
			{
			    BeginInvoke(new General.Action<UIDataItem, enumVarAttribute>(UIDatatItem_Update), item, attribute);
				return;
			}

			switch (attribute)
			{
				case enumVarAttribute.Unit:
					Text = item.Unit; 
					break;
				case enumVarAttribute.Value :   
					// Blocking keeps this programmatic check from being treated as a user change.
					// The new state becomes the m_Value baseline and any bold marking is cleared.
					// Example: with CheckValue 2, an incoming 2 checks the button and any other
					// value unchecks it.
					m_ChangeBlocked = true;
					Checked = (Convert.ToInt32(item.Value) == m_CheckValue);
			        m_ChangeBlocked = false;
					Font = new System.Drawing.Font(Font,System.Drawing.FontStyle.Regular);
					m_Value = Checked;
					break;
				case enumVarAttribute.Label :
					switch (m_LabelUsage)
					{
						case enumLabelUsage.Text :
							Text = item.Label;
							break;
						case enumLabelUsage.Tooltip :
							if (m_DisplayManager != null) m_DisplayManager.SetTooltip(this, item.Label);
							break;
						case enumLabelUsage.TextAndTooltip :
							Text = item.Label;
							if (m_DisplayManager != null) m_DisplayManager.SetTooltip(this, item.Label);
							break;
					}
					break;
				case enumVarAttribute.IsVisible :
					// Visibility and read-only state follow the variable only when UseValidity and
					// UseHandling allow it.
					if (m_UseValidity) Visible = item.IsVisible;
					break;
				case enumVarAttribute.Handling :
					if (m_UseHandling)
					{
						m_bReadonly = (item.Handling == enumHandling.ReadOnly);  
						updateLockStatus(); 
					}
					break;
				case enumVarAttribute.HasToBeWritten :
					if (m_ShowToBeWrittenState)
					{
						// ForeColor switches between the to-be-written colour and the colour
						// captured at construction.
						if (item.HasToBeWritten) ForeColor = Consts.CCOLOR_TOBEWRITTEN;
						else ForeColor = m_DefForeColor;
					}
					break;
				case enumVarAttribute.EnumItemList :
					// Makes two passes over the '|'-separated list. The first pass only counts
					// entries to size the arrays. The second splits each entry at '=' into a
					// number and a label, so "1=On|0=Off" yields values 1 and 0 with labels On and
					// Off.
					int count = 0;
					string str;
					string list = item.EnumItems;

					while (list != "")
					{
						count++;
						CToolFunctions.NextString(ref list, "|");
					}

					m_ItemLabelList = new string[count];
					m_ItemDataList = new int[count];

					count = 0;

					list = item.EnumItems;
					while (list != "")
					{
						str = CToolFunctions.NextString(ref list, "|");
						m_ItemDataList[count] = CToolFunctions.ToInt(CToolFunctions.NextString(ref str, "="));
						m_ItemLabelList[count] = str;
						count++;
					}
					// Each entry whose value equals CheckValue sets the text or tooltip, so with
					// duplicates the last one wins; if nothing matches, the text stays unchanged.
					for (int i=0; i < m_ItemDataList.Length; i++)
					{
						if (m_ItemDataList[i] == m_CheckValue)
						{
							switch (m_LabelUsage)
							{
								case enumLabelUsage.Text :
									Text = m_ItemLabelList[i];
									break;
								case enumLabelUsage.Tooltip :
									if (m_DisplayManager != null) m_DisplayManager.SetTooltip(this, m_ItemLabelList[i]);
									break;
								case enumLabelUsage.TextAndTooltip :
									Text = m_ItemLabelList[i];
									if (m_DisplayManager != null) m_DisplayManager.SetTooltip(this, m_ItemLabelList[i]);
									break;
							}
						}
					}
					break;
			}
		}
	}
}
