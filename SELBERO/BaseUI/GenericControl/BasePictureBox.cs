/*
 * A picture box whose image is a bitmap file named by a variable's value, and whose visibility can
 * follow that variable. InitializeControl subscribes it to both IsVisible and Value. A Value
 * update, or SetValue with a string, goes to SetBitmap, which loads the file and replaces the
 * bitmap the control owns. GetValue returns the name of the file last loaded. Lock and Unlock set
 * Enabled through updateLockStatus.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using SELBERO.BaseUI.Classes;
using SELBERO.BaseUI.General;

namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// Zusammenfassung für BasePictureBox.
	/// </summary>
	[ComVisible(false)]
	public class BasePictureBox : PictureBox, IBaseVariableManager, IBaseVariable
	{
		#region Memberwiedergeld

		private System.ComponentModel.Container components;
		private enumLabelUsage m_LabelUsage;
		private enumDataset m_Dataset;
		private IBaseDisplayManager m_DisplayManager;
		private IBaseVariableWriter m_VariableWriter;

		private bool m_bReadonly = false;
		private bool m_bLocked = false;
		private	string m_VariableName ="";
		private bool m_UseValidity = true;
		/// <summary>
		/// Set only after a load succeeds, so it names the image on display; it is "" before the
		/// first load.
		/// </summary>
		private string m_BitmapFilename = "";
		/// <summary>
		/// The bitmap this control created, kept so it can be disposed when a new one replaces it.
		/// </summary>
		private System.Drawing.Bitmap m_LoadedBitmap = null;
		#endregion

		#region Constructors


		public BasePictureBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#endregion

		#region Overloads

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null) components.Dispose();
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
			// Only the first call takes effect; later calls are ignored.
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
				if	(m_VariableName != "")
				{
					displaymanager.AddUIDataItem(m_Dataset, m_VariableName, new SELBERO.BaseUI.General.Action<UIDataItem, enumVarAttribute>(this.UIDatatItem_Update), new enumVarAttribute[] {enumVarAttribute.IsVisible, enumVarAttribute.Value});
				}
			}
		}

		void IBaseVariableManager.Lock()
		{
			m_bLocked = true;
			updateLockStatus();
		}

		void IBaseVariableManager.Unlock()
		{
			m_bLocked = false;
			updateLockStatus();
		}

		#endregion

		#region IBaseVariable Members

		[DefaultValue(true)]
		bool IBaseVariable.UseHandling
		{
			get
			{
				return true;
			}
			set
			{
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

		[DefaultValue(enumWriteValueMode.UseContainerSetting)]
		public enumWriteValueMode WriteValueMode
		{
			get { return enumWriteValueMode.UseContainerSetting; }
			set { }
		}

		[DefaultValue(false)]
		public bool ShowToBeWrittenState
		{
			get { return false; }
			set {}
		}

		public enumLabelUsage LabelUsage
		{
			get { return m_LabelUsage; }
			set { m_LabelUsage = value; }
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
			value = m_BitmapFilename;
			return true;
		}

		public bool SetValue(object value)
		{
			bool success = false;
			// Non-string values, null included, return false and leave the image unchanged.
			if (value is string)
			{
				success = SetBitmap((string)value);
			}
			return success;
		}

		#endregion

		#region PRIVATE-METHODS

		private void updateLockStatus()
		{
			if ((m_bReadonly)||(m_bLocked))
				this.Enabled = false;
			else
			{
				this.Enabled = true;
			}
		}

		private bool SetBitmap(string filename)
		{
			bool success = false;
			// The same name as the current one returns true without reloading, so a file changed
			// on disk under that name is not read again.
			if (filename != m_BitmapFilename)
			{
				// A missing file or a failed load returns false and keeps the previous image and
				// file name.
				if (System.IO.File.Exists(filename))
				{
					try
					{
						System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(filename);
						// The new image is assigned before the old bitmap is disposed, so the box
						// never shows a disposed bitmap.
						this.Image = bitmap;
						if (m_LoadedBitmap != null) m_LoadedBitmap.Dispose();
						m_LoadedBitmap = bitmap;
						m_BitmapFilename = filename;
						success = true;
					}
					catch(Exception)
					{
					}
				}
			}
			else
			{
				success = true;
			}
			return success;
		}

		private void UIDatatItem_Update(UIDataItem item, enumVarAttribute attribute)
		{
			if (!this.IsDisposed)
			{
				// Updates from other threads are queued on the UI thread, and IsDisposed is
				// checked again when the queued call runs.
				if (this.InvokeRequired)
				{
					this.BeginInvoke(new SELBERO.BaseUI.General.Action<UIDataItem, enumVarAttribute>(this.UIDatatItem_Update), item, attribute);
					return;
				}
				switch(attribute)
				{
					case enumVarAttribute.Value:
						// The result is not checked; a failed load leaves the old image on
						// display.
						SetBitmap(item.Value.ToString());
						break;
					case enumVarAttribute.IsVisible:
						// With UseValidity false, visibility updates are ignored.
						if (m_UseValidity)
							this.Visible = (item.IsVisible);
						break;
				}
			}
		}

		#endregion // PRIVATE-METHODS
	}
}
