/*
 * Shows a small icon only while the device is connected, the control is active, and the live
 * (online) and stored (offline) values of one variable both exist and differ as text. After
 * initialisation it subscribes to both datasets through DisplayManager. Notifications are
 * marshalled to the UI thread, stored, and restart a 250 ms timer whose tick recomputes
 * visibility. Connection changes update the online flag and recompute visibility at once. Clicking
 * the icon opens a comparison dialog holding both values. Most IBaseVariable members return fixed
 * values and ignore what is assigned.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using SELBERO.BaseUI;
using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.BaseUi.UI.Forms;
using SELBERO.BaseUI.Classes;

namespace SELBERO.PF.BaseUi.UI.Controls
{
    [ComVisible(false)]
    public class ctrlDeviceValueState : BaseControl, IBaseVariable
    {
        #region Fields (14)

        private System.ComponentModel.IContainer components;
        private PictureBox picData;
        /// <summary>
        /// Holds the last value from the Online dataset. It stays null until the first
        /// notification, which keeps the icon hidden.
        /// </summary>
        private object m_OnlineValue;
        /// <summary>
        /// Holds the last value from the Offline dataset, with the same null rule as the online
        /// value.
        /// </summary>
        private object m_OfflineValue;
        /// <summary>
        /// Holds the connection state, set only in OnConnectionStatusChange. It is false until the
        /// first call, so the icon starts hidden.
        /// </summary>
        private bool m_Online;
        private string m_VariableName = "";
        private string m_WriteVariableName = "";
        private string m_Scope = "GLOBAL";
        private int m_ValueWidth;
        private bool m_UseValidity = true;
        private EnumBaseLabelType m_SDKLabelType = EnumBaseLabelType.ID;
        private bool m_UseUnit = true;
        private bool m_Active = true;
        private Timer timUpdate;

        #endregion Fields

        #region Constructors (1)

        public ctrlDeviceValueState()
        {
            InitializeComponent();
            picData.Click += new EventHandler(picData_Click);
            // The designer enables the timer. It is stopped here so no refresh runs until the
            // first value notification restarts it.
            timUpdate.Stop();
        }

        #endregion Constructors

        #region Methods (8)

        // Protected Methods (3) 

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Private Methods (5) 

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlDeviceValueState));
            this.picData = new System.Windows.Forms.PictureBox();
            this.timUpdate = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.picData)).BeginInit();
            this.SuspendLayout();
            // 
            // picData
            // 
            this.picData.Image = ((System.Drawing.Image)(resources.GetObject("picData.Image")));
            this.picData.Location = new System.Drawing.Point(0, 0);
            this.picData.Name = "picData";
            this.picData.Size = new System.Drawing.Size(24, 24);
            this.picData.TabIndex = 6;
            this.picData.TabStop = false;
            // 
            // timUpdate
            // 
            this.timUpdate.Enabled = true;
            this.timUpdate.Interval = 250;
            this.timUpdate.Tick += new System.EventHandler(this.timUpdate_Tick);
            // 
            // ctrlDeviceValueState
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.picData);
            this.Name = "ctrlDeviceValueState";
            this.Size = new System.Drawing.Size(24, 25);
            ((System.ComponentModel.ISupportInitialize)(this.picData)).EndInit();
            this.ResumeLayout(false);

        }

        private void UpdateVisibleState()
        {
            // Example: connected, active, online 12 and offline 15 give "12" != "15", so the icon
            // shows. Online 12 as an int and offline "12" as a string compare equal as text, so
            // the icon is hidden.
            bool isvisible = m_Online && m_Active;
            if (isvisible)
            {
                if (m_OnlineValue != null && m_OfflineValue != null)
                {
                    isvisible = m_OnlineValue.ToString() != m_OfflineValue.ToString();
                }
                else
                {
                    // A missing value on either side counts as no difference.
                    isvisible = false;
                }
            }

            picData.Visible = isvisible;
        }

        protected override void OnConnectionStatusChange(bool connected)
        {
            //switch thread if necessary
            if (InvokeRequired)
            {
                // Re-posts the call to the UI thread with the same argument and returns, so the
                // fields and the icon are only touched on the UI thread.
                BeginInvoke(new Action<bool>(OnConnectionStatusChange), connected);
                return;
            }

            base.OnConnectionStatusChange(connected);

            m_Online = connected;
            UpdateVisibleState();
        }


        protected override void OnInitialised()
        {
            base.OnInitialised();

            // With an empty variable name nothing is subscribed, both values stay null and the
            // icon never shows.
            if (m_VariableName != "")
            {
                // Both subscriptions share one callback, which tells them apart by item.Dataset.
                // Only the Offline subscription includes the Visible attribute, so validity-driven
                // visibility follows the stored dataset alone.
                DisplayManager.AddUIDataItem(enumDataset.Offline, m_VariableName,
                    UIDatatItem_Update, enumVarAttribute.Value, enumVarAttribute.Visible);

                DisplayManager.AddUIDataItem(enumDataset.Online, m_VariableName, UIDatatItem_Update, enumVarAttribute.Value);
            }
        }

        void picData_Click(object sender, EventArgs e)
        {
            // The dialog gets the values current at click time as constructor arguments. Later
            // notifications reach only this control's fields.
            ctrlDisplayDeviceValueState displayControl = new ctrlDisplayDeviceValueState(GetVariableWriter(Parent), DisplayManager.WriteMenuName,
                m_OfflineValue, m_OnlineValue, m_VariableName, m_WriteVariableName, m_ValueWidth, m_UseUnit);
            displayControl.LabelType = m_SDKLabelType;
            displayControl.VariableName = m_VariableName;

            // The dialog opens at the current mouse position.
            frmDisplayContainer.FactoryShowDialog(this, displayControl, Cursor.Position);
        }

        private void timUpdate_Tick(object sender, EventArgs e)
        {
            // Once started, the Windows Forms timer keeps firing every 250 ms. Visibility is
            // therefore rechecked periodically, which also picks up changes to Active.
            UpdateVisibleState();
        }



        /// <summary>
        /// UIDataItem notification sent by our display manager
        /// </summary>
        /// <param name="item">Changed data item</param>
        /// <param name="attribute">Changed attribute</param>
        private void UIDatatItem_Update(UIDataItem item, enumVarAttribute attribute)
        {
            // Notifications arriving after disposal are dropped. The marshalled call repeats this
            // check on the UI thread.
            if (!IsDisposed)
            {
                //redirect on gui thread
                if (InvokeRequired)
                {
                    BeginInvoke(new Action<UIDataItem, enumVarAttribute>(UIDatatItem_Update), item, attribute);
                    return;
                }

                switch (attribute)
                {
                    case enumVarAttribute.Value:
                        if (item.Dataset == enumDataset.Offline)
                        {
                            m_OfflineValue = item.Value;
                            // Stop then Start resets the countdown. A burst of updates less than
                            // 250 ms apart therefore delays the refresh until 250 ms after the
                            // last one.
                            timUpdate.Stop();
                            timUpdate.Start();
                        }
                        else
                        {
                            m_OnlineValue = item.Value;
                            timUpdate.Stop();
                            timUpdate.Start();
                        }
                        break;
                    case enumVarAttribute.Visible:
                        // This sets the visibility of the whole control, separate from the icon's
                        // own. With UseValidity false, validity notifications leave it untouched.
                        if (m_UseValidity)
                            Visible = item.IsVisible;
                        break;

                }
            }
        }

        #endregion Methods

        #region Properties (16)

        /// <summary>
        /// This and the other interface properties with empty setters always report a fixed value
        /// and discard whatever is assigned.
        /// </summary>
        [DefaultValue(DefaultValue.WriteValueModeDefault)]
        public enumWriteValueMode WriteValueMode
        {
            get
            {
                return DefaultValue.WriteValueModeDefault;
            }
            set { }
        }

        [DefaultValue(false)]
        public bool ShowToBeWrittenState
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// The OnChanged event accepts and drops handlers, so subscribers are never called.
        /// </summary>
        event DelegateOnChanged IBaseVariable.OnChanged { add { } remove { } }

        [DefaultValue(true)]
        public bool UseHandling
        {
            get { return true; }
            set { }
        }

        [DefaultValue(enumHandling.UseSelfHandling)]
        public enumHandling Handling
        {
            get { return enumHandling.UseSelfHandling; }
            set { }
        }

        /// <summary>
        /// ValidateVariable, WriteValue, DiscardUnsavedChanges, GetValue and SetValue only return
        /// constants and change no state.
        /// </summary>
        public bool ValidateVariable()
        {
            return false;
        }

        #region IBaseDataTransfer Members
        [DefaultValue("")]
        public string VariableName
        {
            get { return m_VariableName; }
            // VariableName is read for subscribing only in OnInitialised, so changing it
            // afterwards leaves the subscriptions as they were.
            set { m_VariableName = value; }
        }

        [DefaultValue(enumDataset.Offline)]
        public enumDataset Dataset
        {
            get { return enumDataset.Offline; }
            set { }
        }

        public bool ShowStatus
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        public enumLabelUsage LabelUsage
        {
            get
            {
                return enumLabelUsage.Unknown;
            }
            set
            {
            }
        }

        public bool AutoWrite
        {
            get { return true; }
            set { }
        }

        public bool WriteValue()
        {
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

        [DefaultValue("")]
        public string WriteVariableName
        {
            get { return m_WriteVariableName; }
            // Passed to the dialog along with VariableName. The subscriptions use only
            // VariableName.
            set { m_WriteVariableName = value; }
        }

        [DefaultValue(EnumBaseLabelType.ID)]
        public EnumBaseLabelType LabelType
        {
            get { return m_SDKLabelType; }
            set { m_SDKLabelType = value; }
        }

        [DefaultValue("GLOBAL")]
        public string Scope
        {
            get { return m_Scope; }
            set { m_Scope = value; }
        }

        [DefaultValue(0)]
        public int ValueWidth
        {
            get { return m_ValueWidth; }
            // Passed unchanged to the comparison dialog when the icon is clicked.
            set { m_ValueWidth = value; }
        }

        [DefaultValue(true)]
        public bool UseUnit
        {
            get { return m_UseUnit; }
            set { m_UseUnit = value; }
        }

        [DefaultValue(true)]
        public bool Active
        {
            get { return m_Active; }
            // Active is read only when visibility is recomputed, so a change takes effect at the
            // next timer tick or connection change.
            set { m_Active = value; }
        }

        #endregion Properties
    }
}
