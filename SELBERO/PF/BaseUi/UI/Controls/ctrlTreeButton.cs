/*
 * Renders a selectable navigation button with a 32-pixel icon at the left, bold text painted from
 * x 70, and a highlighted look while Checked. Clicking the control or its icon, or giving it
 * focus, sets Checked. Setting Checked first unchecks every other ctrlTreeButton under the same
 * parent, so siblings act as a single-choice group. Every check change goes through SetChecked,
 * which refreshes colours and icon through UpdateHighlight and raises CheckChanged. When
 * VariableName is set before InitializeControl, labels from the display manager replace the button
 * text, marshalled onto the UI thread.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using SELBERO.BaseUI;
using SELBERO.BaseUI.Classes;
using SELBERO.PF.BaseUi.General;

namespace SELBERO.PF.BaseUi.UI.Controls
{
    /// <summary>
    /// Most IBaseVariableManager members here return fixed values or do nothing; only
    /// InitializeControl and the label update change the control.
    /// </summary>
    public class ctrlTreeButton : ctrlUIBase, IBaseVariableManager, IBaseVariable
    {
        #region Variablendeklarationen
        // temporary variables
        private enumDataset m_Dataset;
        /// <summary>
        /// Empty means InitializeControl registers no data item.
        /// </summary>
        private string m_VariableName = "";
        /// <summary>
        /// Set by the first InitializeControl call; later calls leave it and the registration
        /// unchanged.
        /// </summary>
        private IBaseDisplayManager m_DisplayManager;
        private Color m_Color = UiConsts.CCOLOR_PFCOLOR;

        // properties
        private bool m_Checked;
        /// <summary>
        /// Holds the last value written through DifferentStateVisible; the icon shows only when
        /// this and m_SupportDifferentStateIcon are both true at that moment.
        /// </summary>
        private bool m_DifferentStateVisible;
        private bool m_SupportDifferentStateIcon = true;
        private Image m_Icon;                       // standard icon
        private Image m_HighlightIcon;              // highlighted icon

        private System.ComponentModel.IContainer components;        // required designer variable
        private PictureBox picIcon;
        #endregion

        #region Konstruktor
        public ctrlTreeButton(): base(true)
        {
            InitializeComponent();

            Text = "ctrlTreeButton";
           
            // Clicks on the child PictureBox do not raise this control's own Click, so the icon
            // gets its own handler that also sets Checked.
            picIcon.Click += picIcon_Click;
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Initialize Component
        private void InitializeComponent()
        {
            this.picIcon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // picIcon
            // 
            this.picIcon.BackColor = System.Drawing.Color.Transparent;
            this.picIcon.Image = global::SELBERO.PF.BaseUi.Properties.Resources.StandardIcon;
            this.picIcon.Location = new System.Drawing.Point(19, 12);
            this.picIcon.Margin = new System.Windows.Forms.Padding(0);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new System.Drawing.Size(32, 32);
            this.picIcon.TabIndex = 7;
            this.picIcon.TabStop = false;
            // 
            // ctrlTreeButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.picIcon);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ctrlTreeButton";
            this.Size = new System.Drawing.Size(273, 56);
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Methoden

        #region private methods

        /// <summary>
        /// Only a real change repaints, but the event is raised on every call, so CheckChanged also
        /// fires for siblings that are already unchecked and for a repeated Checked = true.
        /// </summary>
        private void SetChecked(bool value)
        {
            if (m_Checked != value)
            {
                m_Checked = value;

                UpdateHighlight();
            }

            // force event
            OnCheckChanged(new EventArgs());
        }

        /// <summary>
        /// Picks colours and icon from m_Checked; when checked without a HighlightIcon the normal
        /// Icon is kept, so a null HighlightIcon never blanks the picture. Invalidate then repaints
        /// the text and the border drawn in OnPaint.
        /// </summary>
        private void UpdateHighlight()
        {
            if (m_Checked)
            {
                ForeColor = UiConsts.CCOLOR_HIGHLIGHTTEXTCOLOR;
                BackColor = UiConsts.CCOLOR_HIGHLIGHTBACKCOLOR;

                if (m_HighlightIcon != null)
                    picIcon.Image = m_HighlightIcon;
                else
                    picIcon.Image = m_Icon;
            }
            else
            {
                ForeColor = UiConsts.CCOLOR_TEXTCOLOR;
                BackColor = UiConsts.CCOLOR_BACKCOLOR;

                picIcon.Image = m_Icon;
            }

            Invalidate();
        }
        #endregion

        #region protected methods

        #region event handling
        [SuppressMessage("Microsoft.Naming", "CA1708:IdentifiersShouldDifferByMoreThanCase")]
        public event EventHandler CheckChanged;

        /// <summary>
        /// The sender is always this control; with no subscribers the call does nothing.
        /// </summary>
        protected void OnCheckChanged(EventArgs e)
        {
            if (CheckChanged != null)
                CheckChanged(this, e);
        }
        #endregion

        #endregion

        #endregion

        #region Eigenschaften

        #region public

        /// <summary>
        /// The new icon is applied at once for the current check state, so it can be set before or
        /// after Checked.
        /// </summary>
        public Image Icon
        {
            set
            {
                m_Icon = value;
                UpdateHighlight();
            }
            get
            {
                return m_Icon;
            }
        }

        public Image HighlightIcon
        {
            set
            {
                m_HighlightIcon = value;
                UpdateHighlight();
            }
            get
            {
                return m_HighlightIcon;
            }
        }

        /// <summary>
        /// This flag is read only when DifferentStateVisible changes, so changing it alone does not
        /// show or hide the icon.
        /// </summary>
        public bool SupportDifferentStateIcon
        {
            get
            {
                return m_SupportDifferentStateIcon;
            }
            set
            {
                if (m_SupportDifferentStateIcon != value)
                {
                    m_SupportDifferentStateIcon = value;
                }
            }
        }

        /// <summary>
        /// if set the control will be highlighted
        /// </summary>
        public bool Checked
        {
            get
            {
                return m_Checked;
            }
            // Siblings are cleared only when this button goes from false to true and has a parent.
            // They are cleared through SetChecked directly, so their own sibling loops do not run.
            // Example: with buttons A, B and C and B checked, A.Checked = true calls
            // SetChecked(false) on B and C, each raising CheckChanged, and then SetChecked(true)
            // on A.
            set
            {
                // only set if changed
                if (m_Checked != value)
                {
                    // if we will be set to true
                    if (value && Parent != null)
                    {
                        // first reset all other siblings to false
                        foreach (Control itm in Parent.Controls)
                        {
                            // Other kinds of control under the same parent are skipped, so only
                            // ctrlTreeButton siblings form the group.
                            if (itm != this && itm is ctrlTreeButton)
                            {
                                ((ctrlTreeButton)itm).SetChecked(false);
                            }
                        }
                    }
                }

                // set this one
                SetChecked(value);
            }
        }

        public bool DifferentStateVisible
        {
            get
            {
                return m_DifferentStateVisible;
            }
            set {
                // The icon needs both flags; for example, true here with SupportDifferentStateIcon
                // false keeps the icon hidden.
                if (m_DifferentStateVisible != value)
                {
                    m_DifferentStateVisible = value;
                    
                    picIcon.Visible = (value && m_SupportDifferentStateIcon);
                }
            }

        }
        
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                // OnPaint draws the text itself, so each change needs a repaint.
                Invalidate();                       
            }
        }

       
        #endregion

        #region protected

        /// <summary>
        /// A button keeps its checked look when focus moves to any other kind of control; it
        /// unchecks itself only if another ctrlTreeButton under the same parent reports Focused.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            bool ok = true;
            if (Parent != null)
            {
                foreach (Control itm in Parent.Controls)
                {
                    if (itm != this && itm is ctrlTreeButton && itm.Focused)
                    {
                        ok = false;
                        break;
                    }
                }
            }

            // reset check state if another tree button has focus
            if (!ok)
                Checked = false;
        }

        /// <summary>
        /// Checked is set only when it is not already set, which avoids a second CheckChanged;
        /// siblings are cleared through the Checked setter.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            // show like in "selected" state
            if (!Checked)
                Checked = true;
        }

        /// <summary>
        /// Unlike OnGotFocus, this sets Checked unconditionally, so every click raises CheckChanged
        /// even on a button that is already checked.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // show like in "selected" state
            Checked = true;
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The DrawBorder arguments run left, top, right, bottom, so only the right edge gets a
            // solid 2-pixel line in the highlight border colour.
            if (Checked)
                ControlPaint.DrawBorder(e.Graphics, new Rectangle(0, 0, Width, Height), UiConsts.CCOLOR_HIGHLIGHTBORDERCOLOR, 0, ButtonBorderStyle.None, UiConsts.CCOLOR_HIGHLIGHTBORDERCOLOR, 0, ButtonBorderStyle.None, UiConsts.CCOLOR_HIGHLIGHTBORDERCOLOR, 2, ButtonBorderStyle.Solid, UiConsts.CCOLOR_HIGHLIGHTBORDERCOLOR, 0, ButtonBorderStyle.None);

            // The offset keeps the text clear of the icon, which spans x 19 to 51.
            int TextXOffset = 70;

            Graphics graph = e.Graphics;
            var strFormat = new StringFormat();

            // At the default size of 273 by 56, the text box is (70, 3, 197, 50); the text is
            // left-aligned and vertically centred in it.
            var displayRectangle = new Rectangle(TextXOffset, 3, ClientRectangle.Width - TextXOffset - 6, ClientRectangle.Height - 6);
            strFormat.LineAlignment = StringAlignment.Center;
            strFormat.Alignment = StringAlignment.Near;

            // A bold copy of the control font is created on each paint and disposed together with
            // the brush.
            using (var brush = new SolidBrush(ForeColor))
            using (var font = new Font(Font, FontStyle.Bold))
               graph.DrawString(Text, font, brush, displayRectangle, strFormat);

            strFormat.Dispose();
        }

        #endregion

        #region private

        private void picIcon_Click(object sender, EventArgs e)
        {
            Checked = true;
        }
        #endregion

        #endregion

        #region Interface Implementierungen

        #region IBaseVariableManager

        /// <summary>
        /// Registration happens only on the first call and only if VariableName is already
        /// non-empty, so VariableName must be set before this call. The item is subscribed for the
        /// Text attribute only.
        /// </summary>
        void IBaseVariableManager.InitializeControl(IBaseDisplayManager displaymanager)
        {
            if (m_DisplayManager == null)
            {
                m_DisplayManager = displaymanager;

                if (m_VariableName != "")
                    m_DisplayManager.AddUIDataItem(m_Dataset, m_VariableName, "GLOBAL", UIDatatItem_Update, enumVarAttribute.Text);
            }
        }

        void IBaseVariableManager.Lock()
        {
        }

        void IBaseVariableManager.Unlock()
        {
        }

        #endregion

        #region IBaseVariable UseHandling
        [System.ComponentModel.DefaultValue(true)]
        bool IBaseVariable.UseHandling
        {
            get { return true; }
            set { }
        }
        #endregion

        #region IBaseVariable Handling
        [System.ComponentModel.DefaultValue(enumHandling.ReadWrite)]
        enumHandling IBaseVariable.Handling
        {
            get { return enumHandling.ReadWrite; }
            set { }
        }
        #endregion

        #region IBaseVariable Member
        event DelegateOnChanged IBaseVariable.OnChanged
        {
            add { }
            remove { }
        }
        #endregion

        #endregion

        #region eigene Interface-Eigenschaften/methoden (public)

        #region public methods
        public bool ValidateVariable() { return false; }
        #endregion
        #region properties

        [System.ComponentModel.DefaultValue("")]
        public string VariableName
        {
            // A non-empty name puts a "#name#" placeholder in Text until the display manager
            // delivers a label; an empty name leaves Text as it is.
            set
            {
                m_VariableName = value;

                if (value != "")
                    Text = "#"+value+"#";
            }
            get { return m_VariableName; }
        }

        [System.ComponentModel.DefaultValue(enumDataset.Currentvalue)]
        public enumDataset Dataset
        {
            set
            {
                m_Dataset = value;
            }
            get { return m_Dataset; }
        }

    [System.ComponentModel.DefaultValue(false)]
    public bool ShowToBeWrittenState
    {
        get { return false; }
        set { }
    }

    [System.ComponentModel.DefaultValue(enumLabelUsage.NoLabel)]
        public enumLabelUsage LabelUsage
        {
            get { return enumLabelUsage.NoLabel; }
            set { }
        }

    [System.ComponentModel.DefaultValue(enumWriteValueMode.Undefined)]
    public enumWriteValueMode WriteValueMode
    {
        get { return enumWriteValueMode.Undefined; }
        set { }
    }

    #endregion
    #region public methods

    public bool WriteValue() { return true;}

    [System.ComponentModel.DefaultValue(false)]
    public bool UseValidity
    {
        get { return false; }
        set { }
    }

    public bool DiscardUnsavedChanges() { return false; }

    public bool GetValue(ref object value) { return false; }

    public bool SetValue(object value) { return false; }

    #endregion

        #endregion

        #region Hilfsroutinen


        #region Variableninterface

        /// <summary>
        /// The display manager may call from another thread. BeginInvoke reposts the call to the UI
        /// thread and returns at once, and IsDisposed is checked again when the posted call runs.
        /// Only the Text attribute is handled; all other attributes are ignored.
        /// </summary>
        private void UIDatatItem_Update(UIDataItem item, enumVarAttribute attribute)
        {
            if (!IsDisposed)
            {
                if (InvokeRequired)
                    BeginInvoke(new Action<UIDataItem, enumVarAttribute>(UIDatatItem_Update), item, attribute);
                else
                {
                    switch (attribute)
                    {
                        case enumVarAttribute.Text:                            
                            Text = item.Label;                            
                            Invalidate();
                            break;
                    }
                }
            }
        }
        #endregion

        #endregion
    }
}
