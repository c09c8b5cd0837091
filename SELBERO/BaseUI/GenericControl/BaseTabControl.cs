/*
 * Binds a tab control's selected page to an integer variable and writes every user selection
 * immediately, since its write mode is fixed to auto-write. The enum item list from the display
 * manager maps each tab position to a value and supplies the page titles; without that list, the
 * tab index itself is the value. UIDatatItem_Update selects the page for an incoming value with
 * m_ChangeBlocked set, so OnSelectedIndexChanged does not write that value back. User selections
 * pass through OnSelectedIndexChanged, which computes m_Value and calls WriteValue.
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
	public class BaseTabControl : System.Windows.Forms.TabControl, IBaseVariableManager, IBaseVariable
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		private enumDataset m_Dataset = enumDataset.Offline;
		private String m_VariableName = "" ;
		private enumLabelUsage m_SDKLabelUsage = enumLabelUsage.Text;
        private IBaseDisplayManager m_DisplayManager;
        private IBaseVariableWriter m_VariableWriter;   
        private bool m_Changed = false;
        private bool m_ChangeBlocked = false;
		/// <summary>
		/// Parallel arrays from the enum item list: position i holds the value and title of tab
		/// page i.
		/// </summary>
		private int[] m_ItemDataList;
		private String[] m_ItemLabelList;
		private System.Drawing.Color m_DefForeColor;
	    private bool m_bReadonly = false;
		private bool m_bLocked = false;   
		/// <summary>
		/// Integer last written or received for the selected tab; GetValue and WriteValue use it.
		/// </summary>
		private int m_Value = 0;
		private string m_Scope = "GLOBAL";
      	private bool m_UseValidity = true; 
		private bool m_UseHandling = true;   
          
		public BaseTabControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_DefForeColor = ForeColor;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// ControlWriteValueMode is always AutoWrite, so disposing re-sends m_Value
				// whenever a writer is attached.
				if ((m_VariableWriter != null) && (ControlWriteValueMode == enumWriteValueMode.AutoWrite))
				{
					WriteValue();
				}
				if(components != null)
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
		/// Registers only on the first call. Value, handling, visibility and the enum item list are
		/// the only attributes watched; page titles come from the list.
		/// </summary>
		void IBaseVariableManager.InitializeControl ( IBaseDisplayManager displaymanager )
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
					System.Collections.Generic.List<enumVarAttribute> attributes = new System.Collections.Generic.List<enumVarAttribute>();
					attributes.Add(enumVarAttribute.IsVisible);
					attributes.Add(enumVarAttribute.Handling);
					attributes.Add(enumVarAttribute.Value);
					attributes.Add(enumVarAttribute.EnumItemList);
					displaymanager.AddUIDataItem(m_Dataset, m_VariableName, m_Scope, UIDatatItem_Update, attributes.ToArray());
				}
			}
		}
        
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

		/// <summary>
		/// The to-be-written display, write mode and label type are fixed, and their setters ignore
		/// any assigned value.
		/// </summary>
		[DefaultValue(false)]
		public bool ShowToBeWrittenState
		{
			get
			{ 
				return false;
			}
			set
			{
			}
		}

		[DefaultValue(enumLabelUsage.Text)]
		public enumLabelUsage LabelUsage
		{
			get
			{
				return m_SDKLabelUsage;
			}
			set
			{
				m_SDKLabelUsage = value;
			}
		}

		[DefaultValue(enumWriteValueMode.AutoWrite)]
		public enumWriteValueMode WriteValueMode
		{
			get
			{
				return enumWriteValueMode.AutoWrite;
			}
			set
			{
			}
		}

		/// <summary>
		/// Writes m_Value whenever a writer exists, with no pending-change check; returns false
		/// when no writer is attached. Needs m_DisplayManager, which InitializeControl sets before
		/// the writer.
		/// </summary>
		public bool WriteValue ()
		{
			bool flag = false;
			if (m_VariableWriter != null) flag = m_VariableWriter.WriteVariable(m_Dataset, m_DisplayManager.WriteMenuName, m_VariableName, m_Value);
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
		/// Nothing is ever pending because every selection is written immediately, so there is
		/// nothing to discard.
		/// </summary>
		public bool DiscardUnsavedChanges ()
		{
		    return true;
		}

        public bool GetValue(ref object value)
		{
			value = m_Value;
            return true;
		}

		public bool SetValue ( object value )
		{
			return false;
		}
		#endregion

		/// <summary>
		/// Example: with the list "10=A|20=B", selecting index 1 gives m_Value 20. Without a list,
		/// or with an index outside it, the index itself is used, so no selection (-1) gives -1.
		/// </summary>
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			if (!m_ChangeBlocked)
			{
				m_Value = (m_ItemDataList != null && SelectedIndex >= 0 && SelectedIndex < m_ItemDataList.Length) ? m_ItemDataList[SelectedIndex] : SelectedIndex;
			    WriteValue();
			}
			// The base handler runs even for blocked updates, so SelectedIndexChanged still fires.
			base.OnSelectedIndexChanged(e);
		}

		protected override void OnParentBackColorChanged(EventArgs e)
		{
		    base.OnParentBackColorChanged(e);
			if (Parent != null)
			{
				BackColor = Parent.BackColor;
			}
		}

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

		private enumWriteValueMode ControlWriteValueMode
		{
			get
			{
				return enumWriteValueMode.AutoWrite;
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

		[DefaultValueAttribute(EnumBaseLabelType.ValueEnum)]
		public  EnumBaseLabelType LabelType
		{
			get
			{
				return EnumBaseLabelType.ValueEnum;
			}
			set
			{
			}
		}

		private void UIDatatItem_Update(UIDataItem item, enumVarAttribute attribute)
		{
			if (IsDisposed)  return;

			if(InvokeRequired)
			{
			    BeginInvoke(new General.Action<UIDataItem, enumVarAttribute>(UIDatatItem_Update), item, attribute);
				return;
			}

            int count;
            string str;
            string list;
			switch (attribute)
			{
				// These attributes are not registered by this control and are ignored if they
				// arrive.
				case enumVarAttribute.Label :
				case enumVarAttribute.Unit :
				case enumVarAttribute.HasToBeWritten :
					break;
				// With a list, the incoming value is looked up to find its tab position, which is
				// -1 if absent; without a list, the value is taken as the index. Out-of-range
				// results leave both the selection and m_Value unchanged. Example: with list
				// values {10, 20}, an incoming 20 selects tab 1, while 30 changes nothing.
				case enumVarAttribute.Value :   
                    int tabValue;
					// Blocking keeps the SelectedIndex assignment from triggering a write of the
					// value just received.
					m_ChangeBlocked = true;
                    tabValue = Convert.ToInt32(item.Value);
                    int tabIndex = (m_ItemDataList != null) ? Array.IndexOf(m_ItemDataList, tabValue) : tabValue;
                    if (tabIndex >= 0 && tabIndex < TabCount)
                    {
                        SelectedIndex = tabIndex;
                        m_Value = tabValue;
                    }
					m_ChangeBlocked = false;
					break;
				case enumVarAttribute.IsVisible :
					if (m_UseValidity) Visible = item.IsVisible;
					break;
				case enumVarAttribute.Handling :
					if (m_UseHandling)
					{
						m_bReadonly = (item.Handling == enumHandling.ReadOnly);  
						updateLockStatus(); 
					}
					break;
				case enumVarAttribute.EnumItemList :
					// Counts the '|'-separated entries to size the arrays, then splits each entry
					// at '=' into a numeric value and a page title.
					count = 0;
					list = item.EnumItems;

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

					// Titles go only to pages that exist. Extra entries still map values, and
					// pages beyond the list keep their own titles.
					for (int i = 0; i < m_ItemDataList.Length; i++)
					{
                        if (i >= TabCount) break;
                        TabPages[i].Text = m_ItemLabelList[i];
					}

					break;
			}
		}
	}
}
