/*
 * A composite control that shows a variable in one row: a caption label, a state indicator and a
 * value label. Setting VariableName or Dataset passes the value on to all three child controls,
 * which handle their own binding. Text maps to the caption label, and GetValue/SetValue map to the
 * value label's text. OnResize divides the width between the two labels around the fixed-width
 * state indicator.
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
	/// Parameterdarstellung Object + SDK-Variable Label+Value + Statusausgabe ArbeitsValue, Written, Invalid
	/// </summary>
	[ComVisible(false)]
	public class BaseParameterControl : BaseControl
		, IBaseVariable
	{
		#region Member-Variables

		private BaseLabel lblVarValue;
		private BaseLabel lblVarLabel;
		private enumDataset m_Dataset;
		private EnumBaseLabelType m_SDKLabelType;
		private BaseStateInfo stateInfo;


		public EnumBaseLabelType LabelType
		{
			get	{return m_SDKLabelType;}
			set	{m_SDKLabelType = value;}
		}

		private	string	m_SDKVariable="";
		private bool m_UseValidity = true;
		#endregion

		#region Constructeur
		public BaseParameterControl()
		{
			InitializeComponent();
			// These lines override the designer settings: the caption gets a ":" supplement, and
			// the value label is switched from Label type to Value type.
			lblVarLabel.LabelType = EnumBaseLabelType.Label;
			lblVarLabel.Supplement = ":";
			lblVarValue.LabelType = EnumBaseLabelType.Value;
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
			}//if
			base.Dispose( disposing );
		}
		#endregion
		#region Windows Form Designer generated code

		private System.ComponentModel.Container components = null;

		private void InitializeComponent()
		{
			this.lblVarLabel = new BaseLabel();
			this.lblVarValue = new BaseLabel();
			this.stateInfo = new BaseStateInfo();
			this.SuspendLayout();
			// 
			// lblVarLabel
			// 
			this.lblVarLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblVarLabel.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Label;
			this.lblVarLabel.LabelUsage = SELBERO.BaseUI.enumLabelUsage.Text;
			this.lblVarLabel.Location = new System.Drawing.Point(8, 0);
			this.lblVarLabel.Name = "lblVarLabel";
			this.lblVarLabel.Size = new System.Drawing.Size(192, 24);
			this.lblVarLabel.Supplement = "";
			this.lblVarLabel.TabIndex = 0;
			this.lblVarLabel.Text = "TEST";
			this.lblVarLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblVarLabel.UseValidity = true;
			this.lblVarLabel.VariableName = "";
			// 
			// lblVarValue
			// 
			this.lblVarValue.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Label;
			this.lblVarValue.LabelUsage = SELBERO.BaseUI.enumLabelUsage.Text;
			this.lblVarValue.Location = new System.Drawing.Point(260, 0);
			this.lblVarValue.Name = "lblVarValue";
			this.lblVarValue.Size = new System.Drawing.Size(136, 24);
			this.lblVarValue.Supplement = "";
			this.lblVarValue.TabIndex = 1;
			this.lblVarValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblVarValue.UseValidity = true;
			this.lblVarValue.VariableName = "";
			// 
			// stateInfo
			// 
			this.stateInfo.LabelUsage = SELBERO.BaseUI.enumLabelUsage.Text;
			this.stateInfo.Location = new System.Drawing.Point(216, 0);
			this.stateInfo.Name = "stateInfo";
			this.stateInfo.Size = new System.Drawing.Size(24, 24);
			this.stateInfo.TabIndex = 2;
			this.stateInfo.UseValidity = true;
			this.stateInfo.VariableName = "";
			// 
			// BaseParameterControl
			// 
			this.Controls.Add(this.stateInfo);
			this.Controls.Add(this.lblVarValue);
			this.Controls.Add(this.lblVarLabel);
			this.Name = "BaseParameterControl";
			this.Size = new System.Drawing.Size(400, 24);
			this.ResumeLayout(false);
		}
		#endregion //Windows Form Designer generated code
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
			get { return m_SDKVariable; }
			set
			{
				m_SDKVariable=value;
				// The name reaches the children as soon as it is set; each child uses it when it
				// is initialized.
				lblVarLabel.VariableName = value;
				lblVarValue.VariableName = value;
				stateInfo.VariableName = value;
			}
		}

		[DefaultValue(enumDataset.Offline)]
		public enumDataset Dataset
		{
			get{return m_Dataset;}
			set
			{
				m_Dataset=value;
				// The children must share this control's dataset, or they would bind to different
				// data for the same name.
				lblVarLabel.Dataset = value;
				lblVarValue.Dataset = value;
				stateInfo.Dataset = value;

			}
		}

		[DefaultValue(true)]
		public bool ShowToBeWrittenState
		{
			get { return true; }
			set {}
		}

		public enumLabelUsage LabelUsage
		{
			get { return lblVarValue.LabelUsage; }
			set { lblVarValue.LabelUsage = value; }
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
			// Returns the displayed text as a string, whatever type was passed to SetValue.
			value = lblVarValue.Text;
			return true;
		}

		public bool SetValue(object value)
		{
			// A null value throws here, because ToString is called on it.
			lblVarValue.Text = value.ToString();
			return true;
		}
		#endregion //IBaseVariable Members

		#region Overloads

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// Skips layout while the children have not yet been created.
			if 	(stateInfo!=null)
			{
				// Example: Width 400 and stateInfo 24 give w_one = 376/10 = 37, so the caption is
				// 111 wide at 0, the state sits at 111, and the value starts at 135 with width
				// 259; the row ends at 394, leaving 6 pixels from integer division.
				int w_one=(Width-stateInfo.Width)/10;
				stateInfo.Height=Height;
				lblVarLabel.Height=Height;
				lblVarValue.Height=Height;
				lblVarLabel.Left=0;
				lblVarLabel.Width=3*w_one;
				lblVarValue.Width=7*w_one;
				stateInfo.Left=lblVarLabel.Width;
				lblVarValue.Left=stateInfo.Left+stateInfo.Width;
			}
		}

		#region HideTextChanged
		/// <summary>
		/// Text reads and writes the caption label, not this control's own text.
		/// </summary>
		public override string Text
		{
			get
			{
				return lblVarLabel.Text;
			}
			set
			{
				lblVarLabel.Text = value;
			}
		}	

		#endregion
		#endregion
	}// *** class

}// *** namespace
