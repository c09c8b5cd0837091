/*
 * A list box that works as a log for one variable: each time the variable's value arrives, it may
 * append that value, minus its first character, as a new line. The first character acts as a
 * toggle, so a line is added only when it differs from the one in the previous update.
 * InitializeControl must run first: it keeps the display manager, picks a variable writer and
 * subscribes UIDatatItem_Update to Value changes. Updates that arrive on other threads are passed
 * to the UI thread. Most IBaseVariable members return fixed values or false.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using SELBERO.BaseUI.Classes;
using SELBERO.BaseUI.General;
using System.Resources;

namespace SELBERO.BaseUI.GenericControl
{
	[ComVisible(false)]
	public class BaseLogListBox : ListBox, IBaseVariableManager, IBaseVariable
	{
		#region Members

		private System.ComponentModel.Container components;
		private enumDataset m_Dataset;
		private IBaseDisplayManager m_DisplayManager;
		private IBaseVariableWriter m_VariableWriter;
		private string m_VariableName = "";
		/// <summary>
		/// First character of the last value received; a line is added only when a new value starts
		/// with a different character.
		/// </summary>
		private string m_ToggleString = "";
		/// <summary>
		/// Stays true until the first Value update has been handled; that update only records its
		/// toggle character and adds no line.
		/// </summary>
		private bool m_FirstCallFlag = true;
		private bool m_UseValidity = true;

		private bool m_UseHandling = true;
		#endregion

		#region Constructors


		public BaseLogListBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#endregion

		#region Overloads

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			m_VariableWriter = null;
			m_DisplayManager = null;
			base.Dispose(disposing);
		}

		#endregion


		#region Events

		#region Windows Form-Designer generierter Code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#endregion // Events

		#region IBaseVariableManager Members

		void IBaseVariableManager.InitializeControl(IBaseDisplayManager displaymanager)
		{
			// Only the first call takes effect; later calls, even with another manager, are
			// ignored.
			if (m_DisplayManager == null)
			{
				m_DisplayManager = displaymanager;
				if (displaymanager is IBaseVariableWriter)
				{
					m_VariableWriter = displaymanager as IBaseVariableWriter;
				}
				else
				{
					// Without a writer-capable manager, the writer is looked up from Parent, so
					// the result depends on the parent at the time of this call.
					m_VariableWriter = BaseControl.GetVariableWriter(Parent);
				}
				// With an empty VariableName nothing is registered, and no log lines ever arrive.
				if	(m_VariableName != "")
				{
					displaymanager.AddUIDataItem(m_Dataset, m_VariableName, new SELBERO.BaseUI.General.Action<UIDataItem, enumVarAttribute>(this.UIDatatItem_Update), new enumVarAttribute[] {enumVarAttribute.Value});
				}
			}
		}

		void IBaseVariableManager.Lock()
		{
			// Locking only disables the list; entries are still added while it is locked.
			this.Enabled = false;
		}

		void IBaseVariableManager.Unlock()
		{
			this.Enabled = true;
		}


		#endregion

		#region IBaseVariable Members

		[DefaultValue(true)]
		bool IBaseVariable.UseHandling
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
		enumHandling IBaseVariable.Handling
		{
			get
			{
				return enumHandling.ReadWrite;
			}
			set
			{
			}

		}

		event DelegateOnChanged IBaseVariable.OnChanged
		{
			add
			{
			}
			remove
			{
			}

		}

		public bool ValidateVariable()
		{
			return false;
		}

		public string VariableName
		{
			get { return m_VariableName; }
			set { m_VariableName = value; }
		}

		[DefaultValue(enumDataset.Offline)]
		public enumDataset Dataset
		{
			get{return m_Dataset;}
			set{m_Dataset = value;}
		}

		[DefaultValue(false)]
		public bool ShowToBeWrittenState
		{
			get { return false; }
			set {}
		}

		public enumLabelUsage LabelUsage
		{
			get { return enumLabelUsage.Text; }
			set {}
		}

		[DefaultValue(enumWriteValueMode.UseContainerSetting)]
		public enumWriteValueMode WriteValueMode
		{
			get { return enumWriteValueMode.AutoWrite; }
			set { }
		}

		public bool WriteValue()
		{
			return (true);
		}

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

		public bool DiscardUnsavedChanges()
		{
			return false;
		}

		public bool GetValue(ref object value)
		{
			return false;
		}

		public bool SetValue(object value)
		{
			return false;
		}

		private void UIDatatItem_Update(UIDataItem item, enumVarAttribute attribute)
		{
			if (!this.IsDisposed)
			{
				// BeginInvoke queues the same call on the UI thread and returns; IsDisposed is
				// checked again when the queued call runs.
				if (this.InvokeRequired)
				{
					this.BeginInvoke(new SELBERO.BaseUI.General.Action<UIDataItem, enumVarAttribute>(this.UIDatatItem_Update), item, attribute);
					return;
				}
				switch(attribute)
				{
					case enumVarAttribute.Value:
						string toggleString = "";
						string LogEntry = item.Value.ToString();
						// Example: "Aboot" gives toggle "A" and entry "boot"; "A" alone gives
						// toggle "A" and an empty entry; "" gives an empty toggle and an empty
						// entry.
						if (LogEntry.Length > 0)
						{
							toggleString = LogEntry.Substring(0,1);
							if (LogEntry.Length > 1)
							{
								LogEntry = LogEntry.Substring(1);
							}
							else
							{
								LogEntry = "";
							}
						}
						// Example sequence: "Xa" on the first call is only recorded; "Ya" adds
						// "a"; "Ya" again adds nothing; "Xb" adds "b". A changed toggle with an
						// empty entry updates the toggle but adds no line.
						if (m_ToggleString != toggleString)
						{
							m_ToggleString = toggleString;
							if ((!m_FirstCallFlag)&&(LogEntry != ""))
							{
								// Carriage returns are shown as "<CR>", and the new entry is
								// selected so the latest line stays selected.
								SelectedIndex = this.Items.Add(LogEntry.Replace("\r", "<CR>"));
							}
						}
						m_FirstCallFlag = false;
						break;
				}
			}
		}

		#endregion //IBaseVariable Members

	}// class
}// namespace
