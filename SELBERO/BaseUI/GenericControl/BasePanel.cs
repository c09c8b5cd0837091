/*
 * A panel that can draw its own one-pixel border in a chosen colour, and whose visibility can
 * follow a variable. After InitializeControl registers it for the IsVisible attribute,
 * UIDatatItem_Update sets Visible from the item while UseValidity is true. Lock and Unlock set a
 * flag that updateLockStatus combines with a read-only flag to set Enabled. The other
 * IBaseVariable members return constants.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SELBERO.BaseUI.Classes;
using SELBERO.BaseUI.General;

namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// Summary description for BasePanel.
	/// </summary>
	public class BasePanel	:	System.Windows.Forms.Panel, IBaseVariableManager, IBaseVariable
	{
		#region Members

		/// <summary>
		/// Kept apart from base.BorderStyle: for FixedSingle the base draws no border, and
		/// OnPaintBackground draws it with BorderColor.
		/// </summary>
		private BorderStyle m_BorderStyle;
		private Color m_BorderColor = Color.Black;
		private IBaseDisplayManager m_DisplayManager = null;
		private IBaseVariableWriter m_VariableWriter = null;
		private enumDataset m_Dataset;
		private bool m_bLocked = false;
		private bool m_bReadonly = false;
		private string m_VariableName = "";
		private bool m_UseValidity = true;
		#endregion

		#region Constructeurs

		public BasePanel()
		{
			// ResizeRedraw repaints the whole client area on resize, so the drawn border moves to
			// the new edges and no old border lines remain.
			SetStyle( ControlStyles.ResizeRedraw, true );
		}

		protected override void Dispose(bool disposing)
		{
			m_VariableWriter = null;
			m_DisplayManager = null;
			base.Dispose(disposing);
		}

		#endregion

		#region Zeichnen

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground (e);
			// ReDraw if ClientSizeChanged
			if (m_BorderStyle == BorderStyle.FixedSingle)
			{
				using(Pen p = new Pen(m_BorderColor))
				{
					// A one-pixel pen rectangle covers width plus one pixels, hence the minus one;
					// a 100x50 client gets corners at 0,0 and 99,49, the last visible pixels.
					e.Graphics.DrawRectangle(p, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
				}
			}// if(BorderStyle)
		}
		#endregion

		#region Holt Lock-Status

		private void updateLockStatus()
		{
			// Enabled is true only when the panel is neither read-only nor locked.
			if ((m_bReadonly)||(m_bLocked))
				this.Enabled = false;
			else
			{
				this.Enabled = true;
			}
		}

		#endregion

		#region PUBLIC-METHODS

		#region Location / Size
		/// <summary>
		/// Specifies the border of the control
		/// </summary>
		[DefaultValue(BorderStyle.None)]
		public BorderStyle BorderStyle
		{
			get{return m_BorderStyle;}
			set
			{
				// Assigning the current value does nothing and triggers no repaint.
				if(m_BorderStyle != value)
				{
					m_BorderStyle = value;
					// Example: FixedSingle sets the base style to None and uses custom drawing;
					// Fixed3D is passed to the base panel unchanged.
					if (m_BorderStyle == BorderStyle.FixedSingle)
						base.BorderStyle = System.Windows.Forms.BorderStyle.None;
					else
						base.BorderStyle = m_BorderStyle;
					Invalidate();
				}
			}
		}
		
		/// <summary>
		/// Specifies the color of the border
		/// </summary>
		[DefaultValue(typeof(Color), "Black")]
		public Color BorderColor
		{
			get{return m_BorderColor;}
			set
			{
				if(m_BorderColor != value)
				{
					m_BorderColor = value;
					Invalidate();
				}
			}
		}
		#endregion
		#endregion //PUBLIC-METHODS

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
					// Only IsVisible is subscribed, so value changes of the variable never reach
					// this panel.
					displaymanager.AddUIDataItem(m_Dataset, m_VariableName, new SELBERO.BaseUI.General.Action<UIDataItem, enumVarAttribute>(this.UIDatatItem_Update), new enumVarAttribute[] {enumVarAttribute.IsVisible});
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
			set
			{
				m_Dataset = value;
			}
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

		[DefaultValue(enumLabelUsage.None)]
		public enumLabelUsage LabelUsage
		{
			get { return enumLabelUsage.None; }
			set {}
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
			// Clears the caller's reference and reports failure, since the panel holds no value.
			value = null;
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
				// Updates from other threads are queued on the UI thread, and IsDisposed is
				// checked again when the queued call runs.
				if (this.InvokeRequired)
				{
					this.BeginInvoke(new SELBERO.BaseUI.General.Action<UIDataItem, enumVarAttribute>(this.UIDatatItem_Update), item, attribute);
					return;
				}
				switch(attribute)
				{
					case enumVarAttribute.IsVisible:
						// With UseValidity false, visibility updates are ignored and Visible stays
						// as set elsewhere.
						if (m_UseValidity)
							this.Visible = (item.IsVisible);
						break;
				}
			}
		}
		#endregion //IBaseVariable Members

	}



}// namespace
