/*
 * Shows a two-line header, a title above a device name, next to a pair of stacked buttons that
 * toggle between expand and collapse and raise ExpandTree or ReduceTree. As a variable manager it
 * joins the display manager's binding only to receive one value. Setting VariableName shows a
 * placeholder, and InitializeControl registers that variable so that each update replaces the
 * device name on the UI thread. The other variable members return fixed values and ignore what is
 * assigned to them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SELBERO.BaseUI;
using SELBERO.BaseUI.General;
using SELBERO.BaseUI.Classes;

namespace SELBERO.PF.BaseUi.UI.Controls
{
    public partial class ctrlTreeHeader : ctrlUIBase, IBaseVariableManager, IBaseVariable
    {
        #region Fields

        /// <summary>
        /// The dataset in which the variable named by m_VariableName is registered.
        /// </summary>
        private enumDataset m_Dataset = enumDataset.inputmaps;
        private string m_VariableName = "";
        private IBaseDisplayManager m_DisplayManager = null;
        /// <summary>
        /// The second line of the header. It holds the placeholder built from VariableName until
        /// the first data update arrives.
        /// </summary>
        private string m_DeviceName = "";

        #endregion Fields

        #region ctor
        public ctrlTreeHeader() : base(true)
        {
            InitializeComponent();

            // User painting lets OnPaint draw both text lines itself.
            this.SetStyle(ControlStyles.UserPaint, true);

            this.Text = "My Device";
            // Both buttons sit at the same spot, so only the one in front is visible; the reduce
            // button starts on top.
            btReduceTree.BringToFront();
            btReduceTree.Click += new EventHandler(btReduceTree_Click);
            btExpandTree.Click += new EventHandler(btExpandTree_Click);
        }
        #endregion ctor

        #region Events

        /// <summary>
        /// Event fires when a expandtree button is clicked
        /// </summary>
        public event EventHandler ExpandTree;
        /// <summary>
        /// Event fires when a reducetree button is clicked
        /// </summary>
        public event EventHandler ReduceTree;

        #endregion Events

        #region Framework Overrides

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The text is painted in OnPaint rather than by the base control, so setting it must
        /// request a repaint.
        /// </summary>
        public override String Text
        {
            set
            {
                base.Text = value;
                Invalidate();
            }
            get
            {
                return base.Text;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            using (SolidBrush solidBrush = new SolidBrush(this.ForeColor))
            {
                StringFormat tmpFormat = new StringFormat();
                // The left 70 pixels are left free for the buttons, and the text gets the
                // remaining width minus a 5 pixel margin, split into two halves of the height. At
                // the designer size of 273 by 70, the title is bottom-aligned in a 198 by 35 box
                // and the device name is top-aligned in the box below it, so the two lines meet at
                // the middle.
                Rectangle tmpRect = new Rectangle(70, 0, this.ClientRectangle.Width - 70 - 5, this.ClientRectangle.Height / 2);
                tmpFormat.LineAlignment = StringAlignment.Far;
                tmpFormat.Alignment = StringAlignment.Near;
                using (Font tmpFont = new Font(this.Font, FontStyle.Bold))
                {
                    g.DrawString(this.Text, tmpFont, solidBrush, tmpRect, tmpFormat);
                }
                
                tmpFormat.LineAlignment = StringAlignment.Near;
                tmpRect.Offset(0, this.ClientRectangle.Height / 2);
                g.DrawString(this.m_DeviceName, this.Font, solidBrush, tmpRect, tmpFormat);
                tmpFormat.Dispose();
            }
        }

        #endregion
        #region Event Handler
        private void btExpandTree_Click(object sender, EventArgs e)
        {
            // Bringing the other button to the front makes each click flip which button is
            // visible: after expand the reduce button shows, and after reduce the expand button
            // shows again.
            this.btReduceTree.BringToFront();
            // The local copy keeps a handler removed between the check and the call from leaving a
            // null delegate to invoke.
            EventHandler exexpandtree = ExpandTree;
            if (exexpandtree != null)
            {
                exexpandtree(this, e);
            }
        }

        private void btReduceTree_Click(object sender, EventArgs e)
        {
            this.btExpandTree.BringToFront();
            EventHandler exreduce = ReduceTree;
            if (exreduce != null)
            {
                exreduce(this, e);
            }
        }

        #endregion

        #region IBaseUI connection
        /// <summary>
        /// These members satisfy the variable interface with fixed values. Assignments are ignored,
        /// and OnChanged keeps no subscribers, so it is never raised.
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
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
        [System.ComponentModel.DefaultValue(enumHandling.Undefined)]
        enumHandling IBaseVariable.Handling
        {
            set
            {
            }
            get
            {
                return enumHandling.Undefined;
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

        /// <summary>
        /// Each of these members returns a fixed result and changes nothing.
        /// </summary>
        public bool ValidateVariable()
        {
            return false;
        }

        /// <summary>
        /// Only the first display manager is kept, and later calls do nothing. VariableName and
        /// Dataset must be set before this call, because the device name value is registered only
        /// here and only when a name is set.
        /// </summary>
        void IBaseVariableManager.InitializeControl(IBaseDisplayManager displaymanager)
        {
            if (this.m_DisplayManager == null)
            {
                this.m_DisplayManager = displaymanager;
                if (this.m_VariableName != "")
                {
                    m_DisplayManager.AddUIDataItem(Dataset, this.m_VariableName, "GLOBAL", new SELBERO.BaseUI.General.Action<UIDataItem, enumVarAttribute>(UIDatatItem_Update), new enumVarAttribute[] { enumVarAttribute.Value });
                }
            }
        }

        [System.ComponentModel.DefaultValue("")]
        public string VariableName
        {
            set
            {
                this.m_VariableName = value;
                // An empty name leaves the shown device name unchanged. Any other name shows
                // between hash signs until a value arrives: "DevName" shows as "#DevName#".
                if (value != "")
                {
                    this.m_DeviceName = "#" + value + "#";
                }
            }
            get
            {
                return this.m_VariableName;
            }
        }

        [System.ComponentModel.DefaultValue(enumDataset.inputmaps)]
        public enumDataset Dataset
        {
            set
            {
                m_Dataset = value;
            }
            get
            {
                return this.m_Dataset;
            }
        }

        [System.ComponentModel.DefaultValue(false)]
        public bool ShowToBeWrittenState
        {
            set
            {
            }
            get
            {
                return false;
            }
        }

        [System.ComponentModel.DefaultValue(enumLabelUsage.useOSDCAD)]
        public enumLabelUsage LabelUsage
        {
            get
            {
                return enumLabelUsage.useOSDCAD;
            }
            set
            {
            }
        }

        [System.ComponentModel.DefaultValue(enumWriteValueMode.nodirectionusage)]
        public enumWriteValueMode WriteValueMode
        {
            get
            {
                return enumWriteValueMode.nodirectionusage;
            }
            set
            {
            }
        }

        public bool WriteValue()
        {
            return true;
        }

        void IBaseVariableManager.Lock()
        {
        }

        void IBaseVariableManager.Unlock()
        {
        }

        [System.ComponentModel.DefaultValue(false)]
        public bool UseValidity
        {
            set
            {
            }
            get
            {
                return false;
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
        #endregion


        #region AddOn
        private void UIDatatItem_Update(UIDataItem item, enumVarAttribute attribute)
        {
            // An update that arrives after the header is disposed is dropped.
            if (!this.IsDisposed)
            {
                // Updates may arrive off the UI thread. BeginInvoke queues this same method on the
                // UI thread and returns without waiting, and that queued call then takes the else
                // branch.
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new System.Action<UIDataItem, enumVarAttribute>(UIDatatItem_Update), new object[] { item, attribute });
                }
                else
                {
                    // The text of the value becomes the header's second line.
                    this.m_DeviceName = item.Value.ToString();
                    this.Invalidate();
                }
            }
        }

        #endregion

    }
}
