/*
 * Builds a single row, or in vertical orientation a caption row above a value row, that shows one
 * named data variable. The row holds a status indicator on the left, a caption label, an optional
 * range label, one value editor chosen at run time and an optional units label on the right.
 * Setting VariableControlType disposes the current editor and builds a new one, configuring it
 * from settings cached in private fields, so properties assigned earlier carry over to whichever
 * editor is created later. Most setters store their value and also push it to the editor that
 * exists at that moment, and UpdateControlSize recomputes every child position whenever size,
 * scale, widths, visibility or orientation change. Value reads, writes and change events go to the
 * current editor, and after initialisation a registered data item can switch the whole control's
 * visibility, even from another thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SELBERO.PF.BaseUi.UI.Controls;
using SELBERO.BaseUI;
using System.Collections.Generic;
using SELBERO.BaseUI.Interfaces;

namespace SELBERO.BaseUI.GenericControl
{
    /// <summary>
    /// A user control to configure a variable display.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ctrlVariableControl : BaseControl, IBaseVariable, IBaseHelp
    {
        #region " Private Declarations "

        /// <summary>
        /// Default widths in pixels at a scale factor of 1. UpdateControlSize multiplies the
        /// caption, units and range widths by m_SizeFactor.Width and truncates to int, so at a
        /// factor of 1.25 the caption becomes 225, the units 52 and the range 62 pixels wide.
        /// </summary>
        private const int CDEF_LABELWIDTH = 180;
        private const int CDEF_UNITSWIDTH = 42;
        private const int CDEF_RANGEWIDTH = 50;

        /// <summary>
        /// Caption placed to the right of the status indicator; protected so derived controls can
        /// reach it. Its VariableName comes from UpdateLabelVariable and its Text from the Text
        /// property.
        /// </summary>
        protected BaseLabel lblVarLabel;
        private BaseLabel lblUnits;
        private BaseLabel lblRange;
        /// <summary>
        /// Status indicator at the left edge. The caption and editor are shifted right by its width
        /// unless StatusVisible is NotVisible, and it receives the editor's final width as
        /// ValueWidth.
        /// </summary>
        private SELBERO.PF.BaseUi.UI.Controls.ctrlDeviceValueState ctrlDeviceValueState;
        /// <summary>
        /// At most one of the seven editor fields from here down is non-null at a time. The
        /// VariableControlType setter disposes and nulls the old editor before creating a new one,
        /// and with type None all of them stay null.
        /// </summary>
        private BaseLinkLabel m_LinkLabel;
        private BaseLabel m_Label;
        private BaseTextBox m_TextBox;
        private BaseComboBoxEnhanced m_ComboBox;
        private BaseButton m_Button;
        private BaseCheckBox m_Checkbox;
        private BaseNumericUpDown m_NumericUpDown;

        /// <summary>
        /// Settings from here down are cached so they can be copied into an editor when it is
        /// created; their setters also push changes to an editor that already exists.
        /// </summary>
        private string m_VariableName = "";
        private string m_LabelVariableName = "";
        private SELBERO.BaseUI.enumDataset m_Dataset;
        /// <summary>
        /// When true, an Invisible update from the data item registered in OnInitialised sets this
        /// control's Visible; when false such updates are ignored.
        /// </summary>
        private bool m_UseValidity = true;
        /// <summary>
        /// 32767 equals the WinForms TextBoxBase default maximum length; it is copied to the text
        /// box on creation and whenever MaxLength changes.
        /// </summary>
        private int m_MaxLength = 32767;
        private string m_ValidationVariableName = "";
        private string m_ComboBoxValidationVariableName = "";
        private string m_WriteVariableName = "";
        /// <summary>
        /// Holds the last value assigned through the Text property.
        /// </summary>
        private string m_Text;
        private System.Windows.Forms.ComboBoxStyle m_DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
        private string m_ComboBoxItemVariable = "";
        private EnumBaseLabelType m_SDKLabelType = EnumBaseLabelType.TEXTBOXLABEL;
        private enumVariableControlType m_VariableControlType;
        private System.Drawing.ContentAlignment m_LabelTextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        private System.Drawing.Color m_LabelBackColor = System.Drawing.SystemColors.Control;
        private enumSDKShowEnumItems m_ShowEnumItems = enumSDKShowEnumItems.Variable;
        private EnumEllipsisMode m_LabelEllipsisMode;
        private bool m_LabelVisible = true;
        /// <summary>
        /// Selects whether the caption label is bound to a variable at all; UpdateLabelVariable
        /// reads it.
        /// </summary>
        private bool m_UseLabelVariable = true;
        private int m_LabelWidth = CDEF_LABELWIDTH;
        /// <summary>
        /// Starts false, matching the designer, which also creates the units label hidden.
        /// </summary>
        private bool m_UnitsVisible;
        private int m_UnitsWidth = CDEF_UNITSWIDTH;
        private bool m_RangeVisible;
        private int m_RangeWidth = CDEF_RANGEWIDTH;
        /// <summary>
        /// Has no initializer, so it starts at the enum's zero value. The layout compares it with
        /// NotVisible, while the indicator's own visibility is set only by comparing with Visible.
        /// </summary>
        private enumStatusVisibilty m_StatusVisible;
        private enumControlOrientation m_ControlOrientation = enumControlOrientation.Horizontal;
        /// <summary>
        /// Height of the caption row in vertical orientation. The editor is placed at this offset
        /// and given this height, and the units label is moved down to it.
        /// </summary>
        private int m_VerticalLabelHeight = 24;
        /// <summary>
        /// Latest scale factor from ScaleControl or SetScaleFacor; (1,1) leaves the default widths
        /// as they are. A new factor replaces the old one instead of multiplying with it, so two
        /// calls with 1.25 still give a caption width of 225, not 281.
        /// </summary>
        private System.Drawing.SizeF m_SizeFactor = new System.Drawing.SizeF(1, 1);
        private bool m_ShowToBeWrittenState = true;
        /// <summary>
        /// Caption alignment for every editor type except MultilineTextBox, for which
        /// UpdateControlSize forces TopLeft.
        /// </summary>
        private System.Drawing.ContentAlignment m_ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        private string m_ValidCharacters = "";
        /// <summary>
        /// Help settings are cached here and handed to a newly created editor when it implements
        /// IBaseHelp.
        /// </summary>
        private string m_HelpContextId;
        private string m_HelpAnchor;
        private SELBERO.BaseUI.enumWriteValueMode m_WriteValueMode;
        /// <summary>
        /// Holds the combined handlers added through IBaseVariable.OnChanged, alongside the
        /// forwarding of each handler to the editor.
        /// </summary>
        private SELBERO.BaseUI.DelegateOnChanged m_OnChangedEvent;

        #endregion

        #region " Constructors "
        /// <summary>
        /// Creates a new instance of the <see cref="ctrlVariableControl">ctrlVariableControl</see> control.
        /// </summary>
        public ctrlVariableControl()
        {
            // Designer setup has to run first, because the following lines adjust the caption it
            // creates.
            this.InitializeComponent();
            this.lblVarLabel.LabelType = EnumBaseLabelType.LABEL;
            // Places the caption right after the 24-pixel indicator and replaces the designer
            // width with the 180-pixel default; UpdateControlSize recalculates both on the next
            // layout.
            this.lblVarLabel.Left = this.ctrlDeviceValueState.Width;
            this.lblVarLabel.Width = this.m_LabelWidth;
            // InitializeComponent has already set Name, so a fresh instance shows its own control
            // name as caption until Text is assigned.
            this.lblVarLabel.Text = this.Name;
            this.ShowBorder = false;
        }

        protected override void Dispose(bool disposing)
        {

            // The container is disposed only during a managed dispose and only when it was
            // created.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
		
		#region " Windows Form Designer generated code "
		
		/// <summary>
		/// Container for designer components; Dispose releases it when it is non-null.
		/// </summary>
		System.ComponentModel.Container components;
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this.lblVarLabel = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblUnits = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblRange = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.ctrlDeviceValueState = new SELBERO.PF.BaseUi.UI.Controls.ctrlDeviceValueState();
            this.SuspendLayout();
            // 
            // lblVarLabel
            // 
            this.lblVarLabel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVarLabel.Location = new System.Drawing.Point(24, 0);
            this.lblVarLabel.Name = "lblVarLabel";
            this.lblVarLabel.OnlyLabelObserver = true;
            this.lblVarLabel.Size = new System.Drawing.Size(154, 24);
            this.lblVarLabel.TabIndex = 0;
            this.lblVarLabel.Text = "TEST";
            this.lblVarLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblVarLabel.UseMnemonic = false;
            this.lblVarLabel.UseValidity = false;
            // 
            // lblUnits
            // 
            this.lblUnits.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUnits.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.UNITLABEL;
            this.lblUnits.Location = new System.Drawing.Point(358, 0);
            this.lblUnits.Name = "lblUnits";
            this.lblUnits.Size = new System.Drawing.Size(CDEF_UNITSWIDTH, 27);
            this.lblUnits.TabIndex = 4;
            this.lblUnits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblUnits.UseMnemonic = false;
            this.lblUnits.UseValidity = false;
            this.lblUnits.Visible = false;
            // 
            // lblRange
            // 
            this.lblRange.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRange.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.TEXTBOXLABEL;
            this.lblRange.Location = new System.Drawing.Point(144, 1);
            this.lblRange.Name = "lblRange";
            this.lblRange.Size = new System.Drawing.Size(CDEF_RANGEWIDTH, 24);
            this.lblRange.TabIndex = 5;
            this.lblRange.Text = "RANGE";
            this.lblRange.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblRange.UseMnemonic = false;
            this.lblRange.UseValidity = false;
            this.lblRange.Visible = false;
            // 
            // ctrlDeviceValueState
            // 
            this.ctrlDeviceValueState.AutoWrite = true;
            this.ctrlDeviceValueState.LabelUsage = SELBERO.BaseUI.enumLabelUsage.Property;
            this.ctrlDeviceValueState.Location = new System.Drawing.Point(0, 0);
            this.ctrlDeviceValueState.Margin = new System.Windows.Forms.Padding(3, 90, 3, 90);
            this.ctrlDeviceValueState.Name = "ctrlDeviceValueState";
            this.ctrlDeviceValueState.ShowBorder = false;
            this.ctrlDeviceValueState.ShowStatus = false;
            this.ctrlDeviceValueState.Size = new System.Drawing.Size(24, 25);
            this.ctrlDeviceValueState.TabIndex = 0;
            this.ctrlDeviceValueState.TabStop = false;
            this.ctrlDeviceValueState.UseValidity = false;
            // 
            // ctrlVariableControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.lblRange);
            this.Controls.Add(this.lblUnits);
            this.Controls.Add(this.ctrlDeviceValueState);
            this.Controls.Add(this.lblVarLabel);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ctrlVariableControl";
            this.Size = new System.Drawing.Size(400, 27);
            this.ResumeLayout(false);

        }
        #endregion

        #region " Events "

        /// <summary>
        /// Forwards each subscription to the first editor that exists, checked in the order text
        /// box, combo box, check box, numeric up-down. With a label, link label or button editor,
        /// or no editor, the handler is attached nowhere. Handlers stay on the editor present when
        /// they were added, so subscribe after setting VariableControlType, since changing the type
        /// disposes that editor.
        /// </summary>
        public event System.EventHandler DataChanged
        {
            add
            {
                if (this.m_TextBox != null)
                {
                    this.m_TextBox.DataChanged += value;
                }
                else if (this.m_ComboBox != null)
                {
                    this.m_ComboBox.DataChanged += value;
                }
                else if (this.m_Checkbox != null)
                {
                    this.m_Checkbox.DataChanged += value;
                }
                else if (this.m_NumericUpDown != null)
                {
                    this.m_NumericUpDown.DataChanged += value;
                }
            }
            // Searches the same order as add, so a handler is only detached if the same editor is
            // still in place.
            remove
            {
                if (this.m_TextBox != null)
                {
                    this.m_TextBox.DataChanged -= value;
                }
                else if (this.m_ComboBox != null)
                {
                    this.m_ComboBox.DataChanged -= value;
                }
                else if (this.m_Checkbox != null)
                {
                    this.m_Checkbox.DataChanged -= value;
                }
                else if (this.m_NumericUpDown != null)
                {
                    this.m_NumericUpDown.DataChanged -= value;
                }
            }
        }

        /// <summary>
        /// Routed exactly like DataChanged: focus from a label, link label or button is not
        /// reported here, and handlers are tied to the editor present at subscription time.
        /// </summary>
        public event System.EventHandler GotFocus
        {
            add
            {
                if (this.m_TextBox != null)
                {
                    this.m_TextBox.GotFocus += value;
                }
                else if (this.m_ComboBox != null)
                {
                    this.m_ComboBox.GotFocus += value;
                }
                else if (this.m_Checkbox != null)
                {
                    this.m_Checkbox.GotFocus += value;
                }
                else if (this.m_NumericUpDown != null)
                {
                    this.m_NumericUpDown.GotFocus += value;
                }
            }
            remove
            {
                if (this.m_TextBox != null)
                {
                    this.m_TextBox.GotFocus -= value;
                }
                else if (this.m_ComboBox != null)
                {
                    this.m_ComboBox.GotFocus -= value;
                }
                else if (this.m_Checkbox != null)
                {
                    this.m_Checkbox.GotFocus -= value;
                }
                else if (this.m_NumericUpDown != null)
                {
                    this.m_NumericUpDown.GotFocus -= value;
                }
            }
        }

        #endregion

        #region " Private Subs And Functions "

        /// <summary>
        /// Lays out all children from the current Width and Height, the cached widths scaled by
        /// m_SizeFactor, the visibility flags and the orientation. In horizontal orientation the
        /// order from left to right is indicator, caption, range, editor, units. Called from
        /// OnResize, SetScaleFacor, the VariableControlType setter and every setter that affects
        /// layout.
        /// </summary>
        private void UpdateControlSize()
        {
            // Width left for the caption when no editor exists; the units and range widths are
            // subtracted from it further down.
            int width = this.Width;

            if (this.m_UnitsVisible)
            {
                // The units label is pinned to the right edge: with Width 400 and a units width of
                // 42 at factor 1, its left edge is 358.
                this.lblUnits.Width = (int)(this.m_SizeFactor.Width * this.m_UnitsWidth);
                this.lblUnits.Left = this.Width - this.lblUnits.Width;
                this.lblUnits.Location = new Point(this.Width - this.lblUnits.Width, 0);

                // Only in horizontal orientation do the units reduce the caption space and take
                // the full control height.
                if (this.m_ControlOrientation == enumControlOrientation.Horizontal)
                {
                    width -= this.lblUnits.Width;
                    this.lblUnits.Height = this.Height;
                }
                else
                {
                    // In vertical orientation the units sit in the editor row, below the caption
                    // row.
                    this.lblUnits.Top = this.m_VerticalLabelHeight;
                }
            }
            this.lblVarLabel.Visible = this.m_LabelVisible;
            // Only NotVisible gives the indicator's space to the caption; any other value keeps
            // the caption offset by the indicator width, even when the indicator itself is hidden.
            if (this.m_StatusVisible == enumStatusVisibilty.NotVisible)
            {
                this.lblVarLabel.Left = this.ctrlDeviceValueState.Left;
            }
            else
            {
                this.lblVarLabel.Left = this.ctrlDeviceValueState.Left + this.ctrlDeviceValueState.Width;
            }
            if (this.m_ControlOrientation == enumControlOrientation.Horizontal)
            {
                this.lblVarLabel.Height = this.Height;
            }
            else
            {
                this.lblVarLabel.Height = this.m_VerticalLabelHeight;
                // The vertical caption spans from its left edge to the right edge of the control;
                // the horizontal width is set later from LabelWidth.
                this.lblVarLabel.Width = this.Width - this.lblVarLabel.Left;
            }
            // Multiline editors start 3 pixels down, so the caption moves to the same offset and
            // aligns with the first line of text instead of the vertical middle.
            if (this.m_VariableControlType == enumVariableControlType.MultilineTextBox)
            {
                this.lblVarLabel.Top = 3;
                this.lblVarLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            }
            else
            {
                this.lblVarLabel.Top = 0;
                this.lblVarLabel.TextAlign = this.m_ControlLabelTextAlign;
            }

            this.lblRange.Visible = this.m_RangeVisible;
            if (this.m_RangeVisible)
            {
                // The scaled range width is subtracted from width for the no-editor case only;
                // with an editor, the range is accounted for by adding its width to x below.
                this.lblRange.Width = (int)(this.m_SizeFactor.Width * this.m_RangeWidth);

                width -= this.lblRange.Width;
                if (this.m_VariableControlType == enumVariableControlType.MultilineTextBox)
                {
                    this.lblRange.Top = 3;
                    this.lblRange.TextAlign = System.Drawing.ContentAlignment.TopLeft;
                }
                else
                {
                    this.lblRange.Top = 0;
                    this.lblRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                }

                if (this.m_ControlOrientation == enumControlOrientation.Horizontal)
                {
                    this.lblRange.Height = this.Height;
                }
            }

            if (this.m_VariableControlType != enumVariableControlType.None)
            {
                // Picks whichever editor exists; the casts to Control let the coalescing chain mix
                // the different editor types.
                System.Windows.Forms.Control control = this.m_TextBox ?? this.m_ComboBox ?? (System.Windows.Forms.Control)this.m_Label ?? this.m_LinkLabel ?? (System.Windows.Forms.Control)this.m_Button ?? (System.Windows.Forms.Control)this.m_Checkbox ?? (System.Windows.Forms.Control)this.m_NumericUpDown;
                int controlWidth = this.Width;

                if (this.m_ControlOrientation == enumControlOrientation.Horizontal)
                {
                    // Sets the caption width from LabelWidth times the scale factor, so in
                    // horizontal orientation any width set earlier in this method is overwritten.
                    this.lblVarLabel.Width = (int)(this.m_SizeFactor.Width * this.m_LabelWidth);

                    // The range label follows the caption directly, which puts it 2 pixels left of
                    // where the editor would start without a range.
                    this.lblRange.Left = this.lblVarLabel.Left + this.lblVarLabel.Width;
                    int x = 0;
                    // With the default layout (indicator 24 wide at 0, caption 180 wide, no range
                    // or units, Width 400), x is 24 + 180 + 2 = 206 and the editor is 194 wide. A
                    // Button keeps this offset even with the caption hidden; otherwise a hidden
                    // caption moves the editor to just after the indicator, or to 0 when the
                    // status is NotVisible.
                    if (this.m_LabelVisible || this.m_VariableControlType == enumVariableControlType.Button)
                    {
                        x = this.lblVarLabel.Left + this.lblVarLabel.Width + 2;
                    }
                    else if (this.m_StatusVisible != enumStatusVisibilty.NotVisible)
                    {
                        x = this.ctrlDeviceValueState.Left + this.ctrlDeviceValueState.Width;
                    }
                    // A visible 50-pixel range moves the editor in the default example to x 256,
                    // so the range occupies 204 to 254.
                    if (this.m_RangeVisible)
                    {
                        x += this.lblRange.Width;
                    }

                    controlWidth -= x;
                    // Visible 42-pixel units narrow the editor in the default example from 194 to
                    // 152 pixels.
                    if (this.m_UnitsVisible)
                    {
                        controlWidth -= this.lblUnits.Width;
                    }

                    if (control != null)
                    {
                        // Multiline editors fill the height minus 3 pixels at top and bottom; with
                        // Height 27 that gives 21 pixels starting at y 3.
                        if (this.m_VariableControlType == enumVariableControlType.MultilineTextBox)
                        {
                            control.Location = new System.Drawing.Point(x, 3);
                            control.Size = new System.Drawing.Size(controlWidth, this.Height - 6);
                        }
                        else
                        {
                            // Other editors keep their own height and are centred vertically: a
                            // 21-pixel editor in a 27-pixel control gets y = (27 - 21) / 2 = 3.
                            control.Location = new System.Drawing.Point(x, (this.Height - control.Height) / 2);
                            // Any exception from resizing is discarded, leaving the editor at its
                            // previous width.
                            try
                            {
                                control.Size = new System.Drawing.Size(controlWidth, control.Size.Height);
                            }
                            catch { }
                        }
                    }
                }
                else
                {
                    // Vertical layout ignores the caption width: the editor sits below the caption
                    // row and starts after the indicator unless the status is NotVisible.
                    int x = 0;
                    if (this.m_StatusVisible != enumStatusVisibilty.NotVisible)
                    {
                        x = this.ctrlDeviceValueState.Width;
                    }
                    // The editor's top equals the caption height set above from
                    // m_VerticalLabelHeight, so with the default 24 it occupies y 24 to 48.
                    control.Location = new Point(x, this.lblVarLabel.Height);
                    control.Height = this.m_VerticalLabelHeight;

                    if (this.m_UnitsVisible)
                    {
                        controlWidth -= this.lblUnits.Width;
                    }

                    // With Width 400, the indicator counted (x 24) and 42-pixel units visible, the
                    // editor is 400 - 42 - 24 = 334 wide.
                    control.Width = (controlWidth - x);
                }

                // Passes the editor's final width to the indicator after either orientation's
                // layout.
                this.ctrlDeviceValueState.ValueWidth = control.Width;
            }
            else
            {
                // With no editor the caption stretches across the width left after units and
                // range; exceptions from these assignments are discarded.
                try
                {
                    this.lblVarLabel.Width = width - this.lblVarLabel.Left;
                    this.lblRange.Left = this.lblVarLabel.Left + this.lblVarLabel.Width;
                }
                catch { }
            }
        }

        /// <summary>
        /// Chooses the caption's variable. With UseLabelVariable true it binds to LabelVariableName
        /// when that is non-empty, else to VariableName; with it false the caption gets an empty
        /// name. For example, VariableName "A" with an empty LabelVariableName binds the caption to
        /// "A".
        /// </summary>
        private void UpdateLabelVariable()
        {
            if (this.m_UseLabelVariable)
            {
                if (string.IsNullOrEmpty(this.m_LabelVariableName))
                {
                    this.lblVarLabel.VariableName = this.m_VariableName;
                }
                else
                {
                    this.lblVarLabel.VariableName = this.m_LabelVariableName;
                }
            }
            else
            {
                this.lblVarLabel.VariableName = "";
            }
        }

        #endregion

        #region " Overrides "

        /// <summary>
        /// Registers for visibility updates after the base initialisation, using the VariableName
        /// and Dataset current at this call; an empty name skips registration, so no visibility
        /// updates arrive.
        /// </summary>
        protected override void OnInitialised()
        {
            base.OnInitialised();

            if (this.m_VariableName != "")
            {
                this.DisplayManager.AddUIDataItem(this.m_Dataset, this.m_VariableName, UIDatatItem_Update, SELBERO.BaseUI.Classes.enumVarAttribute.Invisible);
            }
        }

        /// <summary>
        /// A resize raised before InitializeComponent has created the children would reach
        /// UpdateControlSize with null fields; the indicator is the last of the four designer
        /// children created, so checking it covers the others.
        /// </summary>
        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            if (this.ctrlDeviceValueState != null)
            {
                this.UpdateControlSize();
            }
        }

        /// <summary>
        /// Framework scaling is passed on so the factor is stored for the cached widths and the
        /// layout is rebuilt.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            this.SetScaleFacor(factor);
        }

        #endregion

        #region " Properties "

        /// <summary>
        /// Exposes the current combo box, which is null unless VariableControlType is ComboBox;
        /// hidden from code completion.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public BaseComboBoxEnhanced ComboBox
        {
            get
            {
                return this.m_ComboBox;
            }
        }

        /// <summary>
        /// Exposes the current text box, which is null unless the type is TextBox or
        /// MultilineTextBox.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public BaseTextBox TextBox
        {
            get
            {
                return this.m_TextBox;
            }
        }

        /// <summary>
        /// Rebuilds the caption font with Bold toggled while keeping Underline; other styles such
        /// as Italic are not carried into the new font.
        /// </summary>
        [DefaultValue(typeof(bool), "false")]
        public bool ControlLabelBold
        {
            get
            {
                return this.lblVarLabel.Font.Bold;
            }
            set
            {
                if (this.lblVarLabel.Font.Bold != value)
                {
                    FontStyle newStyle = FontStyle.Regular;
                    if (this.lblVarLabel.Font.Underline)
                    {
                        newStyle |= FontStyle.Underline;
                    }
                    if (value)
                    {
                        newStyle |= FontStyle.Bold;
                    }
                    this.lblVarLabel.Font = new System.Drawing.Font(this.lblVarLabel.Font, newStyle);
                }
            }
        }

        /// <summary>
        /// Always stored, but applied to the caption immediately only when the editor is not
        /// multiline; otherwise UpdateControlSize applies it once the type changes.
        /// </summary>
        [DefaultValue(typeof(System.Drawing.ContentAlignment), "MiddleLeft")]
        public System.Drawing.ContentAlignment ControlLabelTextAlign
        {
            get
            {
                return this.m_ControlLabelTextAlign;
            }
            set
            {
                if (this.m_ControlLabelTextAlign != value)
                {
                    this.m_ControlLabelTextAlign = value;
                    if (this.m_VariableControlType != enumVariableControlType.MultilineTextBox)
                    {
                        this.lblVarLabel.TextAlign = value;
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of ControlLabelBold: toggles Underline and keeps Bold, dropping other styles from
        /// the rebuilt font.
        /// </summary>
        [DefaultValue(typeof(bool), "false")]
        public bool LabelUnderline
        {
            get
            {
                return this.lblVarLabel.Font.Underline;
            }
            set
            {
                if (this.lblVarLabel.Font.Underline != value)
                {
                    FontStyle newStyle = FontStyle.Regular;
                    if (this.lblVarLabel.Font.Bold)
                    {
                        newStyle |= FontStyle.Bold;
                    }
                    if (value)
                    {
                        newStyle |= FontStyle.Underline;
                    }
                    this.lblVarLabel.Font = new System.Drawing.Font(this.lblVarLabel.Font, newStyle);
                }
            }
        }

        /// <summary>
        /// Hiding the caption lets the editor move left into its space, except for the Button type,
        /// which keeps the caption offset.
        /// </summary>
        [DefaultValue(typeof(Boolean), "true")]
        public bool LabelVisible
        {
            get
            {
                return this.m_LabelVisible;
            }
            set
            {
                if (this.m_LabelVisible != value)
                {
                    this.m_LabelVisible = value;
                    this.UpdateControlSize();
                }
            }
        }

        /// <summary>
        /// Unscaled width; the effective horizontal caption width is this times the current scale
        /// factor.
        /// </summary>
        [DefaultValue(typeof(int), "180")]
        public int LabelWidth
        {
            get
            {
                return this.m_LabelWidth;
            }
            set
            {
                if (value != this.m_LabelWidth)
                {
                    this.m_LabelWidth = value;
                    this.UpdateControlSize();
                }
            }
        }

        /// <summary>
        /// Rebinds the caption at once through UpdateLabelVariable.
        /// </summary>
        [DefaultValue(typeof(bool), "true")]
        public bool UseLabelVariable
        {
            get
            {
                return this.m_UseLabelVariable;
            }
            set
            {
                if (this.m_UseLabelVariable != value)
                {
                    this.m_UseLabelVariable = value;
                    this.UpdateLabelVariable();
                }
            }
        }

        /// <summary>
        /// Unscaled units width, multiplied by the scale factor during layout.
        /// </summary>
        [DefaultValue(typeof(int), "42")]
        public int UnitsWidth
        {
            get
            {
                return this.m_UnitsWidth;
            }
            set
            {
                if (this.m_UnitsWidth != value)
                {
                    this.m_UnitsWidth = value;
                    this.UpdateControlSize();
                }
            }
        }

        /// <summary>
        /// Writes the units label text directly; it does not trigger a relayout.
        /// </summary>
        [DefaultValue(typeof(string), "")]
        public string UnitsValue
        {
            get
            {
                return this.lblUnits.Text;
            }
            set
            {
                this.lblUnits.Text = value;
            }
        }

        /// <summary>
        /// Toggles the label itself here, since UpdateControlSize only positions the units and
        /// never changes their visibility.
        /// </summary>
        [DefaultValue(typeof(Boolean), "false")]
        public bool UnitsVisible
        {
            get
            {
                return this.m_UnitsVisible;
            }
            set
            {
                if (this.m_UnitsVisible != value)
                {
                    this.m_UnitsVisible = value;
                    this.lblUnits.Visible = value;
                    this.UpdateControlSize();
                }
            }
        }

        /// <summary>
        /// Toggles the range label directly as well; UpdateControlSize also sets its visibility
        /// from the same flag.
        /// </summary>
        [DefaultValue(typeof(Boolean), "false")]
        public bool RangeVisible
        {
            get
            {
                return this.m_RangeVisible;
            }
            set
            {
                if (this.m_RangeVisible != value)
                {
                    this.m_RangeVisible = value;
                    this.lblRange.Visible = value;
                    this.UpdateControlSize();
                }
            }
        }
        /// <summary>
        /// Unscaled range width, multiplied by the scale factor during layout.
        /// </summary>
        [DefaultValue(typeof(int), "50")]
        public int RangeWidth
        {
            get
            {
                return this.m_RangeWidth;
            }
            set
            {
                if (this.m_RangeWidth != value)
                {
                    this.m_RangeWidth = value;
                    this.UpdateControlSize();
                }
            }
        }

        /// <summary>
        /// Binds the range label separately, because the VariableName setter does not reach it.
        /// </summary>
        [DefaultValue(typeof(string), "")]
        public string RangeVariableName
        {
            get
            {
                return this.lblRange.VariableName;
            }
            set
            {
                this.lblRange.VariableName = value;
            }
        }
        /// <summary>
        /// Switching orientation moves the editor between the caption row and a row below it.
        /// </summary>
        [DefaultValue(typeof(enumControlOrientation), "Horizontal")]
        public enumControlOrientation ControlOrientation
        {
            get
            {
                return this.m_ControlOrientation;
            }
            set
            {
                if (this.m_ControlOrientation != value)
                {
                    this.m_ControlOrientation = value;
                    this.UpdateControlSize();
                }
            }
        }
        /// <summary>
        /// Reads false and ignores assignments, so the control keeps the size it is given and
        /// UpdateControlSize fits the children into it.
        /// </summary>
        [DefaultValue(typeof(bool), "false")]
        public override bool AutoSize
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// Passes through to the base ShowBorder; its false designer default matches what the
        /// constructor sets.
        /// </summary>
        [DefaultValue(typeof(bool), "false")]
        public bool ShowBorder
        {
            get
            {
                return base.ShowBorder;
            }
            set
            {
                base.ShowBorder = value;
            }
        }

        /// <summary>
        /// The value is copied to the caption as well, so the caption text follows Text; the
        /// attributes make the designer show and persist it.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(typeof(string), "")]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                this.lblVarLabel.Text = value;
                this.m_Text = value;
            }
        }

        /// <summary>
        /// Reaches only a text box editor; other editors do not use it.
        /// </summary>
        [DefaultValue(typeof(int), "32767")]
        public int MaxLength
        {
            get
            {
                return this.m_MaxLength;
            }
            set
            {
                if (this.m_MaxLength != value)
                {
                    this.m_MaxLength = value;
                    if (this.m_TextBox != null)
                    {
                        this.m_TextBox.MaxLength = this.m_MaxLength;
                    }
                }
            }
        }

        /// <summary>
        /// Reaches only a combo box editor, and is copied into a new combo box on creation.
        /// </summary>
        [DefaultValue(typeof(enumSDKShowEnumItems), "Variable")]
        public enumSDKShowEnumItems ShowEnumItems
        {
            get
            {
                return this.m_ShowEnumItems;
            }
            set
            {
                if (this.m_ShowEnumItems != value)
                {
                    this.m_ShowEnumItems = value;
                    if (this.m_ComboBox != null)
                    {
                        this.m_ComboBox.ShowEnumItems = value;
                    }
                }
            }
        }

        /// <summary>
        /// Combo box only, copied on creation and on change.
        /// </summary>
        [DefaultValue(typeof(ComboBoxStyle), "DropDown")]
        public ComboBoxStyle DropDownStyle
        {
            get
            {
                return this.m_DropDownStyle;
            }
            set
            {
                if (this.m_DropDownStyle != value)
                {
                    this.m_DropDownStyle = value;
                    if (this.m_ComboBox != null)
                    {
                        this.m_ComboBox.DropDownStyle = this.m_DropDownStyle;
                    }
                }
            }
        }

        /// <summary>
        /// Combo box only; supplies the variable for its items.
        /// </summary>
        [DefaultValue(typeof(string), "")]
        public string ComboBoxItemVariable
        {
            get
            {
                return this.m_ComboBoxItemVariable;
            }
            set
            {
                if (this.m_ComboBoxItemVariable != value)
                {
                    this.m_ComboBoxItemVariable = value;
                    if (this.m_ComboBox != null)
                    {
                        this.m_ComboBox.ItemVariable = this.m_ComboBoxItemVariable;
                    }
                }
            }
        }

        /// <summary>
        /// Applies to a Label or LinkLabel editor and is also copied into a Button when it is
        /// created, but a later change does not reach an existing Button.
        /// </summary>
        [DefaultValue(typeof(System.Drawing.ContentAlignment), "MiddleLeft")]
        public System.Drawing.ContentAlignment LabelTextAlign
        {
            get
            {
                return this.m_LabelTextAlign;
            }
            set
            {
                if (this.m_LabelTextAlign != value)
                {
                    this.m_LabelTextAlign = value;
                    if (this.m_Label != null)
                    {
                        this.m_Label.TextAlign = this.m_LabelTextAlign;
                    }
                    if (this.m_LinkLabel != null)
                    {
                        this.m_LinkLabel.TextAlign = this.m_LabelTextAlign;
                    }
                }
            }
        }

        /// <summary>
        /// Background for a Label or LinkLabel editor; it replaces their fixed creation color.
        /// </summary>
        [DefaultValue(typeof(System.Drawing.Color), "Control")]
        public System.Drawing.Color LabelBackColor
        {
            get
            {
                return this.m_LabelBackColor;
            }
            set
            {
                if (this.m_LabelBackColor != value)
                {
                    this.m_LabelBackColor = value;
                    if (this.m_Label != null)
                    {
                        this.m_Label.BackColor = this.m_LabelBackColor;
                    }
                    if (this.m_LinkLabel != null)
                    {
                        this.m_LinkLabel.BackColor = this.m_LabelBackColor;
                    }
                }
            }
        }

        /// <summary>
        /// Ellipsis handling for a Label or LinkLabel editor.
        /// </summary>
        [DefaultValue(typeof(EnumEllipsisMode), "Auto")]
        public EnumEllipsisMode LabelEllipsisMode
        {
            get
            {
                return this.m_LabelEllipsisMode;
            }
            set
            {
                if (this.m_LabelEllipsisMode != value)
                {
                    this.m_LabelEllipsisMode = value;
                    if (this.m_Label != null)
                    {
                        this.m_Label.EllipsisMode = this.m_LabelEllipsisMode;
                    }
                    if (this.m_LinkLabel != null)
                    {
                        this.m_LinkLabel.EllipsisMode = this.m_LabelEllipsisMode;
                    }
                }
            }
        }

        /// <summary>
        /// Validation variable for a text box editor only; the combo box has its own below.
        /// </summary>
        [DefaultValue(typeof(string), "")]
        public string ValidationVariableName
        {
            get
            {
                return this.m_ValidationVariableName;
            }
            set
            {
                if (this.m_ValidationVariableName != value)
                {
                    this.m_ValidationVariableName = value;
                    if (this.m_TextBox != null)
                    {
                        this.m_TextBox.ValidationVariableName = this.m_ValidationVariableName;
                    }
                }
            }
        }

        /// <summary>
        /// Validation variable for a combo box editor, kept apart from the text box one.
        /// </summary>
        [DefaultValue(typeof(string), "")]
        public string ComboBoxValidationVariableName
        {
            get
            {
                return this.m_ComboBoxValidationVariableName;
            }
            set
            {
                if (this.m_ComboBoxValidationVariableName != value)
                {
                    this.m_ComboBoxValidationVariableName = value;
                    if (this.m_ComboBox != null)
                    {
                        this.m_ComboBox.ValidationVariableName = this.m_ComboBoxValidationVariableName;
                    }
                }
            }
        }

        /// <summary>
        /// Goes to the status indicator, not to the editor.
        /// </summary>
        [DefaultValue(typeof(string), "")]
        public string WriteVariableName
        {
            get
            {
                return this.m_WriteVariableName;
            }
            set
            {
                if (this.m_WriteVariableName != value)
                {
                    this.m_WriteVariableName = value;
                    this.ctrlDeviceValueState.WriteVariableName = this.m_WriteVariableName;
                }
            }
        }

        /// <summary>
        /// The indicator is shown only for Visible, while the layout frees its space only for
        /// NotVisible.
        /// </summary>
        [DefaultValue(typeof(enumStatusVisibilty), "Visible")]
        public enumStatusVisibilty StatusVisible
        {
            get
            {
                return this.m_StatusVisible;
            }
            set
            {
                if (this.m_StatusVisible != value)
                {
                    this.m_StatusVisible = value;
                    this.ctrlDeviceValueState.Visible = value == enumStatusVisibilty.Visible;
                    this.UpdateControlSize();
                }
            }
        }

        /// <summary>
        /// Read only when a Label or LinkLabel editor is created; changing it later does not affect
        /// an existing one.
        /// </summary>
        [DefaultValue(typeof(SELBERO.BaseUI.GenericControl.EnumBaseLabelType), "TextBoxLabel")]
        public EnumBaseLabelType LabelType
        {
            get
            {
                return this.m_SDKLabelType;
            }
            set
            {
                this.m_SDKLabelType = value;
            }
        }

        /// <summary>
        /// Has no equality check, so each assignment is forwarded to a text box editor.
        /// </summary>
        [DefaultValue(typeof(string), "")]
        public string ValidCharacters
        {
            get
            {
                return this.m_ValidCharacters;
            }
            set
            {
                this.m_ValidCharacters = value;
                if (this.m_TextBox != null)
                {
                    this.m_TextBox.ValidCharacters = value;
                }
            }
        }

        /// <summary>
        /// Switching type tears down the current editor and builds a new one; assigning the current
        /// value again does nothing.
        /// </summary>
        [DefaultValue(typeof(enumVariableControlType), "None")]
        public enumVariableControlType VariableControlType
        {
            get
            {
                return this.m_VariableControlType;
            }
            set
            {
                if (this.m_VariableControlType != value)
                {
                    // The old type still held in the field selects which editor to remove, so this
                    // switch must run before the field is overwritten; TextBox and
                    // MultilineTextBox share m_TextBox.
                    switch (this.m_VariableControlType)
                    {
                        case enumVariableControlType.TextBox:
                        case enumVariableControlType.MultilineTextBox:
                            // The editor is removed from Controls before it is disposed, and the
                            // field is nulled so the forwarding code stops seeing it. Handlers
                            // added earlier through DataChanged, GotFocus or OnChanged leave with
                            // the disposed editor.
                            this.Controls.Remove(this.m_TextBox);
                            this.m_TextBox.Dispose();
                            this.m_TextBox = null;
                            break;
                        case enumVariableControlType.ComboBox:
                            this.Controls.Remove(this.m_ComboBox);
                            this.m_ComboBox.Dispose();
                            this.m_ComboBox = null;
                            break;
                        case enumVariableControlType.Label:
                            this.Controls.Remove(this.m_Label);
                            this.m_Label.Dispose();
                            this.m_Label = null;
                            break;
                        case enumVariableControlType.LinkLabel:
                            this.Controls.Remove(this.m_LinkLabel);
                            this.m_LinkLabel.Dispose();
                            this.m_LinkLabel = null;
                            break;
                        case enumVariableControlType.Button:
                            this.Controls.Remove(this.m_Button);
                            this.m_Button.Dispose();
                            this.m_Button = null;
                            break;
                        case enumVariableControlType.CheckBox:
                            this.Controls.Remove(this.m_Checkbox);
                            this.m_Checkbox.Dispose();
                            this.m_Checkbox = null;
                            break;
                        case enumVariableControlType.NumericUpDown:
                            this.Controls.Remove(this.m_NumericUpDown);
                            this.m_NumericUpDown.Dispose();
                            this.m_NumericUpDown = null;
                            break;
                    }

                    this.m_VariableControlType = value;
                    System.Windows.Forms.Control control = null;
                    switch (this.m_VariableControlType)
                    {
                        case enumVariableControlType.TextBox:
                        case enumVariableControlType.MultilineTextBox:
                            // The text box starts read-only, and every cached setting is copied in
                            // so values assigned before the type was chosen take effect.
                            this.m_TextBox = new BaseTextBox();
                            this.m_TextBox.BackColor = System.Drawing.Color.FromArgb(230, 234, 236);
                            this.m_TextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                            this.m_TextBox.Name = "txtVar";
                            this.m_TextBox.ReadOnly = true;
                            this.m_TextBox.ReadOnlyBackColor = System.Drawing.Color.FromArgb(230, 234, 236);
                            this.m_TextBox.TabIndex = 0;
                            this.m_TextBox.TabStop = true;
                            this.m_TextBox.VariableName = this.m_VariableName;
                            this.m_TextBox.Dataset = this.m_Dataset;
                            this.m_TextBox.MaxLength = this.m_MaxLength;
                            this.m_TextBox.ValidationVariableName = this.m_ValidationVariableName;
                            // Focus entering the editor is re-raised as this control's Enter event
                            // through Control_Enter.
                            this.m_TextBox.Enter += new System.EventHandler(this.Control_Enter);
                            this.m_TextBox.WriteValueMode = this.m_WriteValueMode;
                            this.m_TextBox.ShowToBeWrittenState = this.m_ShowToBeWrittenState;
                            this.m_TextBox.ValidCharacters = this.m_ValidCharacters;

                            // Multiline is the only difference between the two text box types at
                            // creation; their layout differences come from UpdateControlSize.
                            if (this.m_VariableControlType == enumVariableControlType.MultilineTextBox)
                            {
                                this.m_TextBox.Multiline = true;
                            }
                            // The indicator's label type follows the editor: COMBOBOXLABEL for the
                            // combo box and TEXTBOXLABEL for every other editor.
                            this.ctrlDeviceValueState.LabelType = EnumBaseLabelType.TEXTBOXLABEL;
                            control = this.m_TextBox;
                            break;
                        case enumVariableControlType.ComboBox:
                            // Sorting is off and the mouse wheel is disabled; the combo box takes
                            // its own validation variable instead of the text box one.
                            this.m_ComboBox = new BaseComboBoxEnhanced();
                            this.m_ComboBox.BackColor = System.Drawing.Color.FromArgb(230, 234, 236);
                            this.m_ComboBox.Name = "cmbVar";
                            this.m_ComboBox.TabIndex = 0;
                            this.m_ComboBox.TabStop = true;
                            this.m_ComboBox.VariableName = this.m_VariableName;
                            this.m_ComboBox.ShowEnumItems = this.m_ShowEnumItems;
                            this.m_ComboBox.DropDownStyle = this.m_DropDownStyle;
                            this.m_ComboBox.ItemVariable = this.m_ComboBoxItemVariable;
                            this.m_ComboBox.ValidationVariableName = this.m_ComboBoxValidationVariableName;
                            this.m_ComboBox.Dataset = this.m_Dataset;
                            this.m_ComboBox.Sorted = false;
                            this.m_ComboBox.DisableMouseWheel = true;
                            this.m_ComboBox.Enter += new System.EventHandler(this.Control_Enter);
                            this.m_ComboBox.WriteValueMode = this.m_WriteValueMode;
                            this.m_ComboBox.ShowToBeWrittenState = this.m_ShowToBeWrittenState;
                            this.m_ComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                            this.ctrlDeviceValueState.LabelType = EnumBaseLabelType.COMBOBOXLABEL;
                            control = this.m_ComboBox;
                            break;
                        case enumVariableControlType.Label:
                            // The fixed back color is overwritten by LabelBackColor a few lines
                            // below; label type, alignment and ellipsis mode come from the cached
                            // label settings.
                            this.m_Label = new BaseLabel();
                            this.m_Label.BackColor = System.Drawing.Color.FromArgb(230, 234, 236);
                            this.m_Label.Name = "lblVar";
                            this.m_Label.VariableName = this.m_VariableName;
                            this.m_Label.LabelType = this.m_SDKLabelType;
                            this.m_Label.Dataset = this.m_Dataset;
                            this.m_Label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                            this.m_Label.TextAlign = this.m_LabelTextAlign;
                            this.m_Label.BackColor = this.m_LabelBackColor;
                            this.m_Label.EllipsisMode = this.m_LabelEllipsisMode;
                            this.m_Label.ShowToBeWrittenState = this.m_ShowToBeWrittenState;
                            this.ctrlDeviceValueState.LabelType = EnumBaseLabelType.TEXTBOXLABEL;
                            control = this.m_Label;
                            break;
                        case enumVariableControlType.LinkLabel:
                            // The link label has no border, its read-only handling is set to
                            // Visible and handling is switched on; otherwise it is set up like the
                            // label.
                            this.m_LinkLabel = new BaseLinkLabel();
                            this.m_LinkLabel.BackColor = System.Drawing.Color.FromArgb(230, 234, 236);
                            this.m_LinkLabel.Name = "lblVar";
                            this.m_LinkLabel.VariableName = this.m_VariableName;
                            this.m_LinkLabel.LabelType = this.m_SDKLabelType;
                            this.m_LinkLabel.Dataset = this.m_Dataset;
                            this.m_LinkLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
                            this.m_LinkLabel.TextAlign = this.m_LabelTextAlign;
                            this.m_LinkLabel.BackColor = this.m_LabelBackColor;
                            this.m_LinkLabel.EllipsisMode = this.m_LabelEllipsisMode;
                            this.m_LinkLabel.ShowToBeWrittenState = this.m_ShowToBeWrittenState;
                            this.m_LinkLabel.ReadonlyHandlingMode = BaseUI.enumReadonlyHandlingMode.Visible;
                            this.m_LinkLabel.UseHandling = true;
                            this.ctrlDeviceValueState.LabelType = EnumBaseLabelType.TEXTBOXLABEL;
                            control = this.m_LinkLabel;
                            break;
                        case enumVariableControlType.Button:
                            // The button gets no Enter handler, WriteValueMode or
                            // ShowToBeWrittenState at creation; those setters only reach it when
                            // changed later.
                            this.m_Button = new BaseButton();
                            this.m_Button.BackColor = System.Drawing.Color.FromArgb(230, 234, 236);
                            this.m_Button.Name = "btVar";
                            this.m_Button.VariableName = this.m_VariableName;
                            this.m_Button.Dataset = this.m_Dataset;
                            this.m_Button.TextAlign = this.m_LabelTextAlign;
                            this.ctrlDeviceValueState.LabelType = EnumBaseLabelType.TEXTBOXLABEL;
                            control = this.m_Button;
                            break;
                        case enumVariableControlType.CheckBox:
                            // The check box's own label usage is set to NotDefined; it otherwise
                            // takes the same cached settings as the text box.
                            this.m_Checkbox = new BaseCheckBox();
                            this.m_Checkbox.BackColor = System.Drawing.Color.FromArgb(230, 234, 236);
                            this.m_Checkbox.Name = "chkVar";
                            this.m_Checkbox.TabIndex = 0;
                            this.m_Checkbox.TabStop = true;
                            this.m_Checkbox.VariableName = this.m_VariableName;
                            this.m_Checkbox.LabelUsage = BaseUI.enumLabelUsage.NotDefined;
                            this.m_Checkbox.Dataset = this.m_Dataset;
                            this.m_Checkbox.Enter += new System.EventHandler(this.Control_Enter);
                            this.m_Checkbox.WriteValueMode = this.m_WriteValueMode;
                            this.m_Checkbox.ShowToBeWrittenState = this.m_ShowToBeWrittenState;
                            this.ctrlDeviceValueState.LabelType = EnumBaseLabelType.TEXTBOXLABEL;
                            control = this.m_Checkbox;
                            break;
                        case enumVariableControlType.NumericUpDown:
                            // Set up like the check box, including the Enter handler and cached
                            // write settings.
                            this.m_NumericUpDown = new BaseNumericUpDown();
                            this.m_NumericUpDown.BackColor = System.Drawing.Color.FromArgb(230, 234, 236);
                            this.m_NumericUpDown.Name = "chkVar";
                            this.m_NumericUpDown.TabIndex = 0;
                            this.m_NumericUpDown.TabStop = true;
                            this.m_NumericUpDown.VariableName = this.m_VariableName;
                            this.m_NumericUpDown.Dataset = this.m_Dataset;
                            this.m_NumericUpDown.Enter += new System.EventHandler(this.Control_Enter);
                            this.m_NumericUpDown.WriteValueMode = this.m_WriteValueMode;
                            this.m_NumericUpDown.ShowToBeWrittenState = this.m_ShowToBeWrittenState;
                            this.ctrlDeviceValueState.LabelType = EnumBaseLabelType.TEXTBOXLABEL;
                            control = this.m_NumericUpDown;
                            break;
                    }
                    // Control stays null for None or any type not handled above; then nothing is
                    // added and the caption takes the remaining width.
                    if (control != null)
                    {
                        // Set the help context.
                        if (control is IBaseHelp)
                        {
                            ((IBaseHelp)control).HelpContextId = this.m_HelpContextId;
                            ((IBaseHelp)control).HelpAnchor = this.m_HelpAnchor;
                        }
                        // Added after configuration; the layout call below then positions it,
                        // since a new editor starts at the default location.
                        this.Controls.Add(control);
                    }

                    this.UpdateControlSize();
                    
                    // Hook for derived classes, raised after the new editor exists and has been
                    // laid out.
                    this.OnVariableControlTypeChanged();
                }
            }
        }
        /// <summary>
        /// Re-raises Enter from a child editor as this control's own Enter.
        /// </summary>
        private void Control_Enter(object sender, System.EventArgs e)
        {
            this.OnEnter(e);
        }
        #endregion

        #region " Protected "

        /// <summary>
        /// Called by the Dataset setter after every existing editor has received the new value.
        /// </summary>
        protected virtual void OnDatasetChanged() { }

        /// <summary>
        /// Called at the end of the VariableControlType setter.
        /// </summary>
        protected virtual void OnVariableControlTypeChanged() { }

        #endregion

        #region " Public "
        /// <summary>
        /// Set the scale factor for scaling the control.
        /// </summary>
        public void SetScaleFacor(System.Drawing.SizeF factor)
        {
            // Stores the factor and relays out immediately; also reached from ScaleControl.
            this.m_SizeFactor = factor;
            this.UpdateControlSize();
        }

        #endregion

        #region IBaseVariable Members

        /// <summary>
        /// Reports handling as always on; assigned values are discarded.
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
            }
        }

        /// <summary>
        /// Always reports None; assigned values are discarded.
        /// </summary>
        [DefaultValue(typeof(BaseUI.enumHandling), "None")]
        BaseUI.enumHandling IBaseVariable.Handling
        {
            get
            {
                return BaseUI.enumHandling.None;
            }
            set
            {
            }
        }

        /// <summary>
        /// Stores each handler in m_OnChangedEvent and attaches it to the editor: to the first
        /// existing of text box, combo box, label and button, then separately to a check box or
        /// numeric up-down. A link label editor does not receive it.
        /// </summary>
        event SELBERO.BaseUI.DelegateOnChanged IBaseVariable.OnChanged
        {
            add
            {
                this.m_OnChangedEvent = (SELBERO.BaseUI.DelegateOnChanged)Delegate.Combine(this.m_OnChangedEvent, value);
                if (this.m_TextBox != null)
                {
                    ((IBaseVariable)this.m_TextBox).OnChanged += value;
                }
                else if (this.m_ComboBox != null)
                {
                    ((IBaseVariable)this.m_ComboBox).OnChanged += value;
                }
                else if (this.m_Label != null)
                {
                    ((IBaseVariable)this.m_Label).OnChanged += value;
                }
                else if (this.m_Button != null)
                {
                    ((IBaseVariable)this.m_Button).OnChanged += value;
                }
                if (this.m_Checkbox != null)
                {
                    ((IBaseVariable)this.m_Checkbox).OnChanged += value;
                }
                if (this.m_NumericUpDown != null)
                {
                    ((IBaseVariable)this.m_NumericUpDown).OnChanged += value;
                }
            }
            // Mirrors add, so the handler is detached from the same editor it was attached to if
            // that editor is still present.
            remove
            {
                this.m_OnChangedEvent = (SELBERO.BaseUI.DelegateOnChanged)Delegate.Remove(this.m_OnChangedEvent, value);
                if (this.m_TextBox != null)
                {
                    ((IBaseVariable)this.m_TextBox).OnChanged -= value;
                }
                else if (this.m_ComboBox != null)
                {
                    ((IBaseVariable)this.m_ComboBox).OnChanged -= value;
                }
                else if (this.m_Label != null)
                {
                    ((IBaseVariable)this.m_Label).OnChanged -= value;
                }
                else if (this.m_Button != null)
                {
                    ((IBaseVariable)this.m_Button).OnChanged -= value;
                }
                if (this.m_Checkbox != null)
                {
                    ((IBaseVariable)this.m_Checkbox).OnChanged -= value;
                }
                if (this.m_NumericUpDown != null)
                {
                    ((IBaseVariable)this.m_NumericUpDown).OnChanged -= value;
                }
            }
        }

        /// <summary>
        /// Always returns false without checking anything.
        /// </summary>
        public bool ValidateVariable()
        {
            return false;
        }

        /// <summary>
        /// Rebinds the caption through UpdateLabelVariable, the current editor, the indicator and
        /// the units label; there is no equality check, so every assignment is pushed through.
        /// </summary>
        [DefaultValue(typeof(string), "")]
        public string VariableName
        {
            get
            {
                return this.m_VariableName;
            }
            set
            {
                this.m_VariableName = value;
                this.UpdateLabelVariable();

                if (this.m_TextBox != null)
                {
                    this.m_TextBox.VariableName = value;
                }
                if (this.m_ComboBox != null)
                {
                    this.m_ComboBox.VariableName = value;
                }
                if (this.m_Label != null)
                {
                    this.m_Label.VariableName = value;
                }
                if (this.m_LinkLabel != null)
                {
                    this.m_LinkLabel.VariableName = value;
                }
                if (this.m_Button != null)
                {
                    this.m_Button.VariableName = value;
                }
                if (this.m_Checkbox != null)
                {
                    this.m_Checkbox.VariableName = value;
                }
                if (this.m_NumericUpDown != null)
                {
                    this.m_NumericUpDown.VariableName = value;
                }

                this.ctrlDeviceValueState.VariableName = value;
                this.lblUnits.VariableName = value;
            }
        }

        /// <summary>
        /// Rebinds the caption at once; an empty name makes the caption fall back to VariableName.
        /// </summary>
        [DefaultValue(typeof(string), "")]
        public string LabelVariableName
        {
            get
            {
                return this.m_LabelVariableName;
            }
            set
            {
                this.m_LabelVariableName = value;
                this.UpdateLabelVariable();
            }
        }

        /// <summary>
        /// The indicator is active only for BaseDataSet; the value then goes to every existing
        /// editor before OnDatasetChanged runs.
        /// </summary>
        [DefaultValue(typeof(SELBERO.BaseUI.enumDataset), "0")]
        public SELBERO.BaseUI.enumDataset Dataset
        {
            get
            {
                return this.m_Dataset;
            }
            set
            {
                if (this.m_Dataset != value)
                {
                    this.ctrlDeviceValueState.Active = value == SELBERO.BaseUI.enumDataset.BaseDataSet;
                    this.m_Dataset = value;
                    if (this.m_TextBox != null)
                    {
                        this.m_TextBox.Dataset = value;
                    }
                    if (this.m_ComboBox != null)
                    {
                        this.m_ComboBox.Dataset = value;
                    }
                    if (this.m_Label != null)
                    {
                        this.m_Label.Dataset = value;
                    }
                    if (this.m_LinkLabel != null)
                    {
                        this.m_LinkLabel.Dataset = value;
                    }
                    if (this.m_Button != null)
                    {
                        this.m_Button.Dataset = value;
                    }
                    if (this.m_Checkbox != null)
                    {
                        this.m_Checkbox.Dataset = value;
                    }
                    if (this.m_NumericUpDown != null)
                    {
                        this.m_NumericUpDown.Dataset = value;
                    }
                    this.OnDatasetChanged();
                }
            }
        }

        /// <summary>
        /// Copied into new editors except the button, and forwarded on change to whichever editor
        /// exists.
        /// </summary>
        [DefaultValue(typeof(bool), "true")]
        public bool ShowToBeWrittenState
        {
            get
            {
                return m_ShowToBeWrittenState;
            }
            set
            {
                if (this.m_ShowToBeWrittenState != value)
                {
                    this.m_ShowToBeWrittenState = value;
                    if (this.m_TextBox != null)
                    {
                        this.m_TextBox.ShowToBeWrittenState = value;
                    }
                    if (this.m_ComboBox != null)
                    {
                        this.m_ComboBox.ShowToBeWrittenState = value;
                    }
                    if (this.m_Label != null)
                    {
                        this.m_Label.ShowToBeWrittenState = value;
                    }
                    if (this.m_LinkLabel != null)
                    {
                        this.m_LinkLabel.ShowToBeWrittenState = value;
                    }
                    if (this.m_Button != null)
                    {
                        this.m_Button.ShowToBeWrittenState = value;
                    }
                    if (this.m_Checkbox != null)
                    {
                        this.m_Checkbox.ShowToBeWrittenState = value;
                    }
                    if (this.m_NumericUpDown != null)
                    {
                        this.m_NumericUpDown.ShowToBeWrittenState = value;
                    }
                }
            }
        }

        /// <summary>
        /// Always reads NotDefined and ignores assignments.
        /// </summary>
        [DefaultValue(SELBERO.BaseUI.enumLabelUsage.NotDefined)]
        public SELBERO.BaseUI.enumLabelUsage LabelUsage
        {
            get
            {
                return BaseUI.enumLabelUsage.NotDefined;
            }
            set
            {
            }
        }

        /// <summary>
        /// Copied into text box, combo box, check box and numeric editors on creation, and
        /// forwarded to any existing editor on change.
        /// </summary>
        [DefaultValue(typeof(enumWriteValueMode), "NotDefined")]
        public SELBERO.BaseUI.enumWriteValueMode WriteValueMode
        {
            get
            {
                return this.m_WriteValueMode;
            }
            set
            {
                if (this.m_WriteValueMode != value)
                {
                    this.m_WriteValueMode = value;
                    if (this.m_TextBox != null)
                    {
                        this.m_TextBox.WriteValueMode = value;
                    }
                    if (this.m_ComboBox != null)
                    {
                        this.m_ComboBox.WriteValueMode = value;
                    }
                    if (this.m_Label != null)
                    {
                        this.m_Label.WriteValueMode = value;
                    }
                    if (this.m_LinkLabel != null)
                    {
                        this.m_LinkLabel.WriteValueMode = value;
                    }
                    if (this.m_Button != null)
                    {
                        this.m_Button.WriteValueMode = value;
                    }
                    if (this.m_Checkbox != null)
                    {
                        this.m_Checkbox.WriteValueMode = value;
                    }
                    if (this.m_NumericUpDown != null)
                    {
                        this.m_NumericUpDown.WriteValueMode = value;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true without doing any work.
        /// </summary>
        public bool WriteValue()
        {
            return true;
        }

        /// <summary>
        /// Only consulted by the visibility update from the registered data item.
        /// </summary>
        [DefaultValue(typeof(Boolean), "true")]
        public bool UseValidity
        {
            get
            {
                return m_UseValidity;
            }
            set
            {
                this.m_UseValidity = value;
            }
        }

        /// <summary>
        /// Returns false without doing any work.
        /// </summary>
        public bool DiscardUnsavedChanges()
        {
            return false;
        }

        /// <summary>
        /// Reads from the first existing editor in the order text box, combo box, label, button,
        /// check box, numeric up-down. A link label is not consulted, and with no such editor the
        /// result is false and value is left unchanged.
        /// </summary>
        public bool GetValue(ref object value)
        {
            bool retval = false;
            if (this.m_TextBox != null)
            {
                retval = this.m_TextBox.GetValue(ref value);
            }
            else if (this.m_ComboBox != null)
            {
                retval = this.m_ComboBox.GetValue(ref value);
            }
            else if (this.m_Label != null)
            {
                retval = this.m_Label.GetValue(ref value);
            }
            else if (this.m_Button != null)
            {
                retval = this.m_Button.GetValue(ref value);
            }
            else if (this.m_Checkbox != null)
            {
                retval = this.m_Checkbox.GetValue(ref value);
            }
            else if (this.m_NumericUpDown != null)
            {
                retval = this.m_NumericUpDown.GetValue(ref value);
            }
            return retval;
        }

        /// <summary> 
        /// Reads data out representing a value.
        /// </summary>
        /// <param name="defvalue">Default value to be return if no value exists.</param>
        /// <returns>Returns the value typed with <c>defvalue</c>.</returns>
        public T GetValue<T>(T defvalue)
        {
            // defvalue is returned when the read fails or yields null; otherwise the object is
            // cast directly, so its runtime type must match T: a boxed int read as long throws
            // InvalidCastException.
            T value = defvalue;
            object objVal = null;
            if (this.GetValue(ref objVal))
            {
                if (objVal != null)
                {
                    value = (T)objVal;
                }
            }
            return value;
        }

        /// <summary>
        /// Hands the value to the first existing editor, here including the link label; the result
        /// is true whatever the editor did, even when no editor exists.
        /// </summary>
        public bool SetValue(object value)
        {
            if (this.m_TextBox != null)
            {
                this.m_TextBox.SetValue(value);
            }
            else if (this.m_ComboBox != null)
            {
                this.m_ComboBox.SetValue(value);
            }
            else if (this.m_Label != null)
            {
                this.m_Label.SetValue(value);
            }
            else if (this.m_LinkLabel != null)
            {
                this.m_LinkLabel.SetValue(value);
            }
            else if (this.m_Button != null)
            {
                this.m_Button.SetValue(value);
            }
            else if (this.m_Checkbox != null)
            {
                this.m_Checkbox.SetValue(value);
            }
            else if (this.m_NumericUpDown != null)
            {
                this.m_NumericUpDown.SetValue(value);
            }
            return true;
        }

        #endregion

        #region IBaseHelp Members

        /// <summary>
        /// Cached for editors created later and forwarded to the current editor when it implements
        /// IBaseHelp.
        /// </summary>
        [DefaultValue((string)null)]
        public string HelpContextId
        {
            get
            {
                return this.m_HelpContextId;
            }
            set
            {
                if (this.m_HelpContextId != value)
                {
                    this.m_HelpContextId = value;
                    // Finds the current editor through the coalescing chain; a null result means
                    // there is no editor or it does not implement IBaseHelp.
                    IBaseHelp control = this.m_TextBox ?? this.m_ComboBox ?? this.m_Label as IBaseHelp
                        ?? this.m_LinkLabel as IBaseHelp ?? this.m_Button as IBaseHelp ?? this.m_Checkbox as IBaseHelp
                        ?? this.m_NumericUpDown as IBaseHelp;
                    if (control != null)
                    {
                        control.HelpContextId = this.m_HelpContextId;
                    }
                }
            }
        }

        /// <summary>
        /// Handled like HelpContextId: cached, then forwarded to the current editor if it
        /// implements IBaseHelp.
        /// </summary>
        [DefaultValue((string)null)]
        public string HelpAnchor
        {
            get
            {
                return this.m_HelpAnchor;
            }
            set
            {
                if (this.m_HelpAnchor != value)
                {
                    this.m_HelpAnchor = value;
                    IBaseHelp control = this.m_TextBox ?? this.m_ComboBox ?? this.m_Label as IBaseHelp
                        ?? this.m_LinkLabel as IBaseHelp ?? this.m_Button as IBaseHelp ?? this.m_Checkbox as IBaseHelp
                        ?? this.m_NumericUpDown as IBaseHelp;
                    if (control != null)
                    {
                        control.HelpAnchor = this.m_HelpAnchor;
                    }
                }
            }
        }

        #endregion

        #region " UI Data Managment "

        /// <summary>
        /// Receives visibility updates registered in OnInitialised, possibly from another thread. A
        /// disposed control is skipped; off the UI thread the call is queued with BeginInvoke and
        /// re-enters this method on the UI thread without the caller waiting.
        /// </summary>
        private void UIDatatItem_Update(BaseUI.Classes.UIDataItem item, BaseUI.Classes.enumVarAttribute attribute)
        {
            if (!this.IsDisposed)
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new Action<BaseUI.Classes.UIDataItem, BaseUI.Classes.enumVarAttribute>(this.UIDatatItem_Update), new object[] { item, attribute });
                }
                else
                {
                    // Only the Invisible attribute is acted on, and only while UseValidity is
                    // true; Visible then follows the item's IsVisible.
                    if (attribute == BaseUI.Classes.enumVarAttribute.Invisible && this.m_UseValidity)
                    {
                        this.Visible = item.IsVisible;
                    }
                }
            }
        }
        #endregion

    }
}
