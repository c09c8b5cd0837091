/*
 * Shows a status icon telling whether a variable, or another bound control, has unwritten changes.
 * Only IsVisible and HasToBeWritten are registered with the display manager. A HasToBeWritten
 * update sets both the shown flag and a baseline. Change events from the object given to
 * AddChangeBaseObject can raise the flag, but they clear it only when the baseline is false.
 * SetStatus turns the flag into the picture, and SetValue lets callers set the flag directly.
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
	public class BaseStateInfo : BaseControl, IBaseVariableManager, IBaseVariable
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private enumLabelUsage m_SDKLabelUsage = enumLabelUsage.Text;
		private enumDataset m_Dataset = enumDataset.Offline;
		private string m_VariableName = "" ;
		private IBaseDisplayManager m_DisplayManager;
		private IBaseVariableWriter m_VariableWriter;   
        private bool m_bReadonly = false;
		private bool m_bLocked = false;   
		private bool m_UseValidity = true; 
		private System.Windows.Forms.ImageList imglstStatusIcon;
		private System.Windows.Forms.PictureBox picState;
		private bool m_HasToBeWritten = false;
		/// <summary>
		/// Last HasToBeWritten value reported by the manager, kept apart from m_HasToBeWritten so
		/// that a cleared change on the watched object does not hide a write the manager still
		/// reports as pending.
		/// </summary>
		private bool m_BaseCodeHasToBeWritten = false;   
		/// <summary>
		/// Object whose OnChanged event is watched; the handler is detached when the object is
		/// replaced and on dispose.
		/// </summary>
		private IBaseVariable m_BaseChangeObject;
          
		public BaseStateInfo()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}

				if (m_BaseChangeObject != null) m_BaseChangeObject.OnChanged -= new DelegateOnChanged(OnBaseObjectChange);

			}
			m_VariableWriter = null;
			m_DisplayManager = null;
			m_BaseChangeObject = null;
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BaseStateInfo));
            this.imglstStatusIcon = new System.Windows.Forms.ImageList(this.components);
            this.picState = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // imglstStatusIcon
            // 
            this.imglstStatusIcon.ImageSize = new System.Drawing.Size(16, 16);
            this.imglstStatusIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstStatusIcon.ImageStream")));
            this.imglstStatusIcon.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // picState
            // 
            this.picState.BackColor = System.Drawing.Color.Transparent;
            this.picState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picState.Location = new System.Drawing.Point(0, 0);
            this.picState.Name = "picState";
            this.picState.Size = new System.Drawing.Size(64, 56);
            this.picState.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picState.TabIndex = 0;
            this.picState.TabStop = false;
            // 
            // BaseStateInfo
            // 
            this.Controls.Add(this.picState);
            this.Name = "BaseStateInfo";
            this.Size = new System.Drawing.Size(64, 56);
            this.ResumeLayout(false);

		}
		#endregion

		#region IBaseVariableManager Members
		/// <summary>
		/// Registers only on the first call, and without a scope, watching just visibility and the
		/// to-be-written state.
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
					attributes.Add(enumVarAttribute.HasToBeWritten);
					displaymanager.AddUIDataItem(m_Dataset, m_VariableName, UIDatatItem_Update, attributes.ToArray());
				}
			}
		}

		void IBaseVariableManager.Lock ()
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
		/// <summary>
		/// Handling, write mode and to-be-written display are fixed values with ignored setters,
		/// since this control never writes a variable.
		/// </summary>
		[DefaultValue(true)]
		bool IBaseVariable.UseHandling
		{
			get
			{
				return true;
			}
			set
			{
				// nothing to do!!!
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
				// nothing to do!!!
			}
		}

		/// <summary>
		/// Subscribing does nothing, so this control raises no change events of its own.
		/// </summary>
		event DelegateOnChanged IBaseVariable.OnChanged 
		{
			add {}
			remove {}
		}

		
		public bool ValidateVariable()
		{
			return false;
		}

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

		[DefaultValue(enumWriteValueMode.UseContainerSetting)]
		public enumWriteValueMode WriteValueMode
		{
			get
			{ 
				return enumWriteValueMode.UseContainerSetting;
			}
			set
			{
				// nothing to do!!!
			}
		}

		[DefaultValue(true)]
		public bool ShowToBeWrittenState
		{
			get
			{ 
				return true;
			}
			set
			{
				// nothing to do!!!
			}
		}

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

		public bool WriteValue ()
		{
			// never to be written...
			return true;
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

		public bool DiscardUnsavedChanges ()
		{
			return false;
		}

		/// <summary>
		/// Always succeeds, returning the pending-write flag as a boxed bool.
		/// </summary>
		public bool GetValue(ref object value)
		{
			value = m_HasToBeWritten;
			return true;
		}

		/// <summary>
		/// Accepts only a bool; anything else, including null, is ignored and returns false.
		/// </summary>
		public bool SetValue ( object value )
		{
			bool flag = false;
			if (value is bool)
			{
				m_HasToBeWritten = (bool)value;
                SetStatus();
				flag = true;
			}
			return flag;
		}
		#endregion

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

		/// <summary>
		/// Shows the image at index 1 of the image list while a write is pending, and no image
		/// otherwise.
		/// </summary>
		private void SetStatus ()
		{
			System.Drawing.Image image = null;
			if (m_HasToBeWritten)
			{
				image = imglstStatusIcon.Images[1];
			}
			picState.Image = image;
		}

		/// <summary>
		/// The handler is removed from the previous object first, so the control never keeps two
		/// subscriptions; passing null only detaches.
		/// </summary>
		public void AddChangeBaseObject ( IBaseVariable obj )
		{
			if (m_BaseChangeObject != null) m_BaseChangeObject.OnChanged -= new DelegateOnChanged(OnBaseObjectChange);
			m_BaseChangeObject = obj;
			if (m_BaseChangeObject != null) m_BaseChangeObject.OnChanged += new DelegateOnChanged(OnBaseObjectChange);
		}

		/// <summary>
		/// Example: the manager reports false, then the watched object reports true and later
		/// false, so the icon appears and then disappears. Had the manager reported true, the
		/// second event would leave the icon shown.
		/// </summary>
		private void OnBaseObjectChange(object source, bool changeflag)
		{
			if (changeflag)
			{
				m_HasToBeWritten = true;
			}
			else if (!m_BaseCodeHasToBeWritten) m_HasToBeWritten = false;
			SetStatus();
		}

		/// <summary>
		/// Re-posts itself to the UI thread when called from another thread, and ignores updates
		/// after disposal.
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
				case enumVarAttribute.IsVisible :
					if (m_UseValidity) Visible = item.IsVisible;
					break;
				case enumVarAttribute.HasToBeWritten :   
					m_HasToBeWritten = item.HasToBeWritten;
					m_BaseCodeHasToBeWritten = m_HasToBeWritten;
					SetStatus();
					break;
			}
		}
	}
}
