/*
 * Hosts content in a panel with a title strip and a close image, and lets the user drag it by the
 * title. A mouse down on the title strip or title label stores the grab point. Later left-button
 * moves reposition the control, or its parent form, relative to that point. The close image, and
 * any application-wide mouse down outside the control while CloseOnLeave is on, both go through
 * OnHideControl, which hides the control and then raises HideControl.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.BaseUi.General;

namespace SELBERO.PF.BaseUi.UI.Display
{
   /// <summary>
   /// Base DisplayControl for ExtendedFunctions Controls.
   /// 
   /// Define a Displaycontrol with a titlebar.
   /// </summary>
   [System.Runtime.InteropServices.ComVisible(false)]
   public class ctrlBaseDisplayExtendedFunctions : BaseDisplayControl
   {
      #region ---------------------------------------------------------- members ---------------------------------------------------------
      private System.ComponentModel.Container components = null;
      private Panel              panelTitle;
      private BaseLabel          lblTitle;
      private Panel              panelRight;
      private Panel              panelFill;
      private PictureBox         picClose;
      /// <summary>
      /// Hosting code adds its own controls here; it fills the space below the title strip.
      /// </summary>
      public  Panel              panelData;
      private GlobalEventProvider globalEventProvider;

      #endregion
      #region ----------------------------------------------------- constructor, destructor -----------------------------------------------
      private ctrlBaseDisplayExtendedFunctions():this("","")
      {
      }
      public ctrlBaseDisplayExtendedFunctions(String displayname, string titlename = "")
         : base(displayname, true)
      {
         // This must run first because the handlers below attach to controls and the event
         // provider it creates.
         InitializeComponent();

         this.ForeColor							= UiConsts.CCOLOR_TEXTCOLOR;
         panelTitle.MouseDown             += new MouseEventHandler(SubCtrl_MouseDown);
         panelTitle.MouseMove += new MouseEventHandler(SubCtrl_MouseMove);
         lblTitle.MouseDown               += new MouseEventHandler(SubCtrl_MouseDown);
         lblTitle.MouseMove               += new MouseEventHandler(SubCtrl_MouseMove);
         
         // An empty or omitted title name makes the title use the display name.
         if (titlename == "")
         {
             lblTitle.VariableName = displayname;
         }
         else
         {
             lblTitle.VariableName = titlename;
         }

         // This is set before the title color so the title text matches the border.
         BorderColor                      = Color.FromArgb(100, 120, 137);
         lblTitle.ForeColor               = BorderColor;

         globalEventProvider.MouseDown    +=  globalEventProvider_MouseDown;
      }

      protected override void Dispose(bool disposing)
      {
         if(disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }
      #endregion

      #region ------------------------------------------------------ component initialize -------------------------------------------------
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources	= new System.ComponentModel.ComponentResourceManager(typeof(ctrlBaseDisplayExtendedFunctions));

         this.panelTitle = new System.Windows.Forms.Panel();
         this.panelFill = new System.Windows.Forms.Panel();
         this.lblTitle = new SELBERO.BaseUI.GenericControl.BaseLabel();
         this.panelRight = new System.Windows.Forms.Panel();
         this.picClose = new System.Windows.Forms.PictureBox();
         this.panelData = new System.Windows.Forms.Panel();
         this.globalEventProvider = new SELBERO.BaseUI.GenericControl.GlobalEventProvider();
         this.panelTitle.SuspendLayout();
         this.panelFill.SuspendLayout();
         this.panelRight.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.picClose)).BeginInit();
         this.SuspendLayout();
         // 
         // panelTitle
         // 
         this.panelTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(228)))), ((int)(((byte)(232)))));
         this.panelTitle.Controls.Add(this.panelFill);
         this.panelTitle.Controls.Add(this.panelRight);
         this.panelTitle.Dock = System.Windows.Forms.DockStyle.Top;
         this.panelTitle.Location = new System.Drawing.Point(2, 2);
         this.panelTitle.Name = "panelTitle";
         this.panelTitle.Size = new System.Drawing.Size(127, 36);
         this.panelTitle.TabIndex = 46;
         // 
         // panelFill
         // 
         this.panelFill.Controls.Add(this.lblTitle);
         this.panelFill.Dock = System.Windows.Forms.DockStyle.Fill;
         this.panelFill.Location = new System.Drawing.Point(0, 0);
         this.panelFill.Name = "panelFill";
         this.panelFill.Size = new System.Drawing.Size(110, 36);
         this.panelFill.TabIndex = 4;
         // 
         // lblTitle
         // 
         this.lblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
         this.lblTitle.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.lblTitle.Location = new System.Drawing.Point(0, 0);
         this.lblTitle.Name = "lblTitle";
         this.lblTitle.Size = new System.Drawing.Size(110, 36);
         this.lblTitle.TabIndex = 2;
         this.lblTitle.Text = "#Extended Functions#";
         this.lblTitle.UseMnemonic = false;
         this.lblTitle.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.WriteSingle;
         // 
         // panelRight
         // 
         this.panelRight.Controls.Add(this.picClose);
         this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
         this.panelRight.Location = new System.Drawing.Point(110, 0);
         this.panelRight.Name = "panelRight";
         this.panelRight.Size = new System.Drawing.Size(17, 36);
         this.panelRight.TabIndex = 3;
         // 
         // picClose
         // 
         this.picClose.Dock = System.Windows.Forms.DockStyle.Right;
         this.picClose.Image = ((System.Drawing.Image)(resources.GetObject("picClose.Image")));
         this.picClose.Location = new System.Drawing.Point(7, 0);
         this.picClose.Name = "picClose";
         this.picClose.Size = new System.Drawing.Size(10, 36);
         this.picClose.TabIndex = 1;
         this.picClose.TabStop = false;
         this.picClose.Click += new System.EventHandler(this.picClose_Click);
         // 
         // panelData
         // 
         this.panelData.Dock = System.Windows.Forms.DockStyle.Fill;
         this.panelData.Location = new System.Drawing.Point(2, 38);
         this.panelData.Name = "panelData";
         this.panelData.Size = new System.Drawing.Size(127, 127);
         this.panelData.TabIndex = 47;
         // 
         // ctrlBaseDisplayExtendedFunctions
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
         this.Controls.Add(this.panelData);
         this.Controls.Add(this.panelTitle);
         this.Name = "ctrlBaseDisplayExtendedFunctions";
         this.Padding = new System.Windows.Forms.Padding(2);
         this.Size = new System.Drawing.Size(131, 167);
         this.panelTitle.ResumeLayout(false);
         this.panelFill.ResumeLayout(false);
         this.panelRight.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.picClose)).EndInit();
         this.ResumeLayout(false);

      }
      #endregion

      #region ----------------------------------------------------- events and delegates --------------------------------------------------
      public event EventHandler<EventArgs> HideControl;
      protected void OnHideControl(EventArgs e)
      {
          // The control is hidden before the event is raised, so handlers already see it as not
          // visible.
          Hide();

          if (HideControl != null)
         {
          HideControl(this, e);
         }
      }

      private void picClose_Click(object sender, EventArgs e)
      {
         OnHideControl(new EventArgs());
      }
      void SubCtrl_MouseMove(object sender, MouseEventArgs e)
      {
         // Dragging happens only while the left button is held and a parent exists.
         if (Parent != null && e.Button == System.Windows.Forms.MouseButtons.Left)
         {
            int db_BaseControlX;
            int db_BaseControlY;
            if (Parent is Form)
            {
               // Coordinates are relative to the grabbed title control, which moves with this
               // control, so the offset from the grab point is the distance to move. Example: Left
               // 50, grabbed at X 10, move reported at X 25 gives a new Left of 65. A form parent
               // is moved without bounds checks.
               db_BaseControlX = (Parent.Left + e.X) - m_MouseDownPosition.X;
               db_BaseControlY = (Parent.Top + e.Y) - m_MouseDownPosition.Y;
               Parent.Location = new Point(db_BaseControlX, db_BaseControlY);
               return;
            }
            db_BaseControlX = (Left + e.X) - m_MouseDownPosition.X;
            db_BaseControlY = (Top + e.Y) - m_MouseDownPosition.Y;
            // This keeps the control inside the parent. Example: parent width 400, control width
            // 131, computed X 300 gives 431, so X becomes 269. If the control is wider than the
            // parent, X goes negative and the next check sets it to 0. Y works the same way.
            if (db_BaseControlX + Width > Parent.Width)
            {
               db_BaseControlX = Parent.Width - Width;
            }
            if (db_BaseControlX < 0)
            {
               db_BaseControlX = 0;
            }
            if (db_BaseControlY + Height > Parent.Height)
            {
               db_BaseControlY = Parent.Height - Height;
            }
            if (db_BaseControlY < 0)
            {
               db_BaseControlY = 0;
            }
            Location = new Point(db_BaseControlX, db_BaseControlY);
         }
      }
      void SubCtrl_MouseDown(object sender, MouseEventArgs e)
      {
         // Only left-button presses reset the grab point. Until the first press, it stays at
         // (0,0).
         if (e.Button == MouseButtons.Left)
            m_MouseDownPosition = e.Location;
      }
      #endregion
        #region ------------------------------------------------------- private properties ---------------------------------------------------
        /// <summary>
        /// Close Control on Leave.
        ///
        /// Use this if you want to auto close a control.  
        /// ctrls.CloseOnLeave = true;
        /// the control will close automatically if on mousedown the mousecursor is not on the control or 
        /// any child control.
        /// </summary>
        protected bool CloseOnLeave
        {
           get
           {
              return m_CloseOnLeave;
           }
           set
           {
              if(m_CloseOnLeave != value)
              {
                 m_CloseOnLeave = value;
              }
           }
        }
        #endregion

        #region ----------------------------------------------------- private members --------------------------------------------------------
        private Point              m_MouseDownPosition = Point.Empty;
        private bool               m_CloseOnLeave;

        // this event recieves all relevant events in the application for this control.
        // Respond to a mouse down in order to hide the control if CloseOnLeave is activated.
        void globalEventProvider_MouseDown(object sender, MouseEventArgs e)
        {
           if(m_CloseOnLeave)
           {
              // not for clicks in a dialog opened from here (file dialog, message box): on Windows these
              // run their own message loop, under Mono they reach the filter and closing would leave this form empty
              if(Visible && !IsDisposed && Form.ActiveForm == FindForm())
              {
                 // The current cursor position is compared with the client area mapped to screen
                 // coordinates. Child controls lie inside that area, so clicks on them do not
                 // close the control.
                 if(!RectangleToScreen(ClientRectangle).Contains(Cursor.Position))
                 {
                    OnHideControl(new EventArgs());
                 }
              }
           }
        }
        #endregion
   }
}
