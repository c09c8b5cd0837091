using System.Windows.Forms;
using SELBERO.BaseUI;
namespace SELBERO.PF.BaseUi.UI.Controls {
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ctrlBar : System.Windows.Forms.UserControl, SELBERO.BaseUI.IBaseVariableManager, SELBERO.BaseUI.IBaseVariable {
	   private System.ComponentModel.Container components = null;
		public ctrlBar() {
			InitializeComponent();
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.Opaque, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			BackColor = System.Drawing.Color.Transparent;

		   // init color values
		   m_ColorValue = new System.Drawing.Color[6];
		   m_CenterColorValue = new System.Drawing.Color[6];
		   // 0 - Aus --> grau
		   m_ColorValue[0] = System.Drawing.Color.FromArgb(220,220,220);
		   m_CenterColorValue[0] = System.Drawing.Color.FromArgb(160,160,160);
		   // 1 - Ein --> gelb
		   m_ColorValue[1] = System.Drawing.Color.FromArgb(230,230,0);
		   m_CenterColorValue[1] = System.Drawing.Color.FromArgb(175,175,0);
		   // 2 - Exec --> gruen
		   m_ColorValue[2] = System.Drawing.Color.FromArgb(0,255,0);
		   m_CenterColorValue[2] = System.Drawing.Color.FromArgb(0,175,0);
		   // 3 - Set --> blau
		   m_ColorValue[3] = System.Drawing.Color.FromArgb(80,80,255);
		   m_CenterColorValue[3] = System.Drawing.Color.FromArgb(20,20,200);
		   // 4 - Pause --> weis
		   m_ColorValue[4] = System.Drawing.Color.FromArgb(255,255,255);
		   m_CenterColorValue[4] = System.Drawing.Color.FromArgb(200,200,200);
		   // 5 - Not_Exec --> rot
		   m_ColorValue[5] = System.Drawing.Color.FromArgb(255,0,0);
		   m_CenterColorValue[5] = System.Drawing.Color.FromArgb(140,0,0);
		}
	   /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

	   #region ‹ Vom Komponenten-Designer generierter Code 
	   //-----------------------------------------------------
	   //-------- Vom Komponenten-Designer generierter Code --
	   //-----------------------------------------------------

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			// 
			// CtrlLED1
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "CtrlLED1";
		}

		/// <summary>
		/// zeichnet den Balken
		/// </summary>
		/// <param name="graphic">System.Drawing.Graphic</param>
		private void DrawBar(System.Drawing.Graphics graphic) {
			int w = Width;
			int h = Height;
			int i = 0;
			System.Drawing.Rectangle rcEllipse;

			rcEllipse = new System.Drawing.Rectangle(0,0, w - 1, h - 1);
			if (!(m_ColorGray && m_GrayTransparent)) // draw only if not gray and transparent
			{
				if (Enabled) // draw emboss effect
				{
					System.Drawing.Drawing2D.GraphicsPath path;
					System.Drawing.Drawing2D.LinearGradientBrush brush = null;
					path = new System.Drawing.Drawing2D.GraphicsPath();
					path.AddRectangle(rcEllipse);
					brush = new System.Drawing.Drawing2D.LinearGradientBrush(rcEllipse, m_CenterColor,  m_Color, 0f);
					brush.SetSigmaBellShape(1,1);
					graphic.FillPath(brush, path);
					brush.Dispose();
					brush = null;

					path.Dispose();
					path = null;
				}
				else
				{
					System.Drawing.Brush brush;

					brush = new System.Drawing.SolidBrush(BackColor);
					graphic.FillRectangle(brush, rcEllipse);
					brush.Dispose();
					brush = null;
				}
			}
			// Umrandung zeichnen
			System.Drawing.Pen pen;
			pen = new System.Drawing.Pen(System.Drawing.Color.Black);
			if (m_DrawBorder)
			{
				graphic.DrawRectangle(pen, rcEllipse);
			}
			// Balkengrenzen einzeichnen
			for (i = 0; i < m_BarPos.Length; i++)
			{
				if (m_BarPos[i] > 0)
				{
					graphic.DrawLine(pen, m_BarPos[i], 0, m_BarPos[i], Height);
				}
			}

			pen.Dispose();
			pen = null; 
		}

		/// <summary>
		/// CreateParams
		/// </summary>
		protected override System.Windows.Forms.CreateParams CreateParams 
		{
			get
			{
				CreateParams pc;

				pc = base.CreateParams;            
				pc.ExStyle |= 0x20;// Turn on WS_EX_TRANSPARENT   
				return pc;
			}
		}

		/// <summary>
		/// OnPaint-Methode
		/// </summary>
		/// <param name="e">System.Windows.Forms.PaintEventArgs</param>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
			System.Drawing.Graphics graphic;

			graphic = e.Graphics;
			DrawBar(graphic);
		   base.OnPaint(e);
		}

	   //-----------------------------------------------------
	   //-------- Vom Komponenten-Designer generierter Code --
	   //-----------------------------------------------------
		#endregion
	   //------------------------------------
	   //-------- Properties ----------------
	   //------------------------------------
	   #region IBaseVariableManager Members

		void SELBERO.BaseUI.IBaseVariableManager.InitializeControl(SELBERO.BaseUI.IBaseDisplayManager displaymanager)
		{
			if (m_DisplayManager == null)
			{
				m_DisplayManager = displaymanager;
				if (m_VariableName != "")
				{
					m_DisplayManager.AddUIDataItem(m_Dataset, m_VariableName, 
					   new SELBERO.BaseUI.General.Action<SELBERO.BaseUI.Classes.UIDataItem, SELBERO.BaseUI.Classes.enumVarAttribute>(UIDatatItem_Update),
					   new SELBERO.BaseUI.Classes.enumVarAttribute[] {SELBERO.BaseUI.Classes.enumVarAttribute.VALUE, SELBERO.BaseUI.Classes.enumVarAttribute.VISIBLE});
				}
			}
		}

		void SELBERO.BaseUI.IBaseVariableManager.Lock()
		{
			// noop
		}

		void SELBERO.BaseUI.IBaseVariableManager.Unlock()
		{
			// noop
		}
		#endregion

		#region IBaseVariable Members

		[System.ComponentModel.DefaultValue(true)]
		bool SELBERO.BaseUI.IBaseVariable.UseHandling
		{
			get
			{
				return true;
			}
			set
			{
				// Value already fixed.
			}
		}

		[System.ComponentModel.DefaultValue(SELBERO.BaseUI.enumHandling.ALWAYS)]
		SELBERO.BaseUI.enumHandling SELBERO.BaseUI.IBaseVariable.Handling
		{
			get
			{
				return SELBERO.BaseUI.enumHandling.ALWAYS;
			}
			set
			{
				// Value already fixed.
			}
		}

		event SELBERO.BaseUI.DelegateOnChanged SELBERO.BaseUI.IBaseVariable.OnChanged
		{
			add
			{
			}
			remove
			{
			}
		}

	   [System.ComponentModel.DefaultValue(false)]
		public bool ShowToBeWrittenState 
		{
			get 
			{
				return false;
			}
			set 
			{
				// Value already fixed.
			}
		}

		[System.ComponentModel.DefaultValue(enumWriteValueMode.UNKNOWN)]
		public enumWriteValueMode WriteValueMode 
		{
			get 
			{
				return enumWriteValueMode.UNKNOWN;
			}
			set 
			{
				// Value already fixed.
			}
		}

		public bool ValidateVariable() 
		{
			return false;
		}

		#endregion

		/// <summary>
		/// Name der Variablen
		/// </summary>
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

		/// <summary>
		/// Liefert den Datensatz
		/// </summary>
		public SELBERO.BaseUI.enumDataset Dataset 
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

	   /// <summary>
	   /// Inhalt des Label anzeigen oder (doppelt) gegeben Text in Label anzeigen
	   /// </summary>
		public SELBERO.BaseUI.enumLabelUsage LabelUsage 
		{
			get 
			{
				return SELBERO.BaseUI.enumLabelUsage.WRITE_ONLY;
			}
			set 
			{
				// Wert steht fest
			}
		}

		/// <summary>
		/// legt fest ob ein automatisches schreiben durchgeführt werden soll
		/// </summary>
		public bool AutoWrite
		{
			get  
			{
				return true;
			}
			set 
			{
				// Feste Werte.
			}
		}
		/// <summary>
		/// schreibt den Wert (ohne Funktion)
		/// </summary>
		/// <returns>true -> für diese Klasse immer true</returns>
		public bool WriteValue() 
		{
		   return true;
		}

		/// <summary>
		/// Gueltigkeitsbehandlung der Variablen
		/// </summary>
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
		/// <summary>
		/// nicht zu verwendende Methode.
		/// </summary>
		public bool DiscardUnsavedChanges() 
		{
		   return false;
		}

		/// <summary>
		/// Liefert ein Objekt mit Signalinformationen zurueck
		/// <param name="value">
		/// Referenzparameter mit dem Signalinhalt und den Displayeinstellungen
		/// </param>
		/// <returns>Boolean: hat die Methode den Wert lesen koennen</returns>
		/// </summary>
		public bool GetValue(ref object value) 
		{
            return false;
		}
		/// <summary>
		/// Setzen eines Wertes wird nicht unterstuetzt.
		/// </summary>
		/// <param name="value">object</param>
		/// <returns>boolean</returns>
		public bool SetValue(object value) 
		{
            return false;
		}
        /// <summary>
        /// Position eines Balkens
        /// </summary>
        /// <param name="index">Index des Balkens</param>
        /// <param name="value">Balkenposition</param>
        public void SetBarPos(int index, int value)
        {
            if ((index >= 0) && (index < m_BarPos.Length))
            {
                m_BarPos[index] = value;
                Invalidate();
            }
        }

		/// <summary>
		/// Fester Farbwert, wird anstelle eines von 0 verschiedenen Variablenwerts verwendet
		/// 0 Aus --> grau
		/// 1 Ein --> gelb
		/// 2 Ausgeführt --> gruen
		/// 3 Setzen --> blau
		/// 4 Pausieren --> weis
		/// 5 Nicht ausgeführt --> rot
		/// </summary>
		[System.ComponentModel.DefaultValue(0)]
		public int FixColor
		{
			get
			{
				return m_FixColor;
			}
			set
			{
				m_FixColor = value;
			}
		}

		/// <summary>
		/// Control bei off unsichtbar
		/// </summary>
		[System.ComponentModel.DefaultValue(false)]
		public bool GrayTransparent
		{
			get
			{
				return m_GrayTransparent;
			}
			set
			{
				m_GrayTransparent = value;
			}
		}

        /// <summary>
        /// Rand des Balkens zeichnen
        /// </summary>
		[System.ComponentModel.DefaultValue(true)]
        public bool DrawBorder
        {
            get
            {
                return m_DrawBorder;
            }
            set
            {
                m_DrawBorder = value;
            }
        }

		/// <summary>
		/// wird der Datensatz upgedatet wird diese Methode aufgerufen
		/// </summary>
		/// <param name="item">SELBERO.BaseUI.Classes.UIDataItem</param>
		/// <param name="attribute">SELBERO.BaseUI.Classes.enumVarAttribute</param>
		private void UIDatatItem_Update(SELBERO.BaseUI.Classes.UIDataItem item, SELBERO.BaseUI.Classes.enumVarAttribute attribute) 
		{        
			if (IsDisposed) {return;}
			if (InvokeRequired)
			{
				BeginInvoke(new System.Action<SELBERO.BaseUI.Classes.UIDataItem, SELBERO.BaseUI.Classes.enumVarAttribute>(UIDatatItem_Update), item, attribute);
				return;
			}

			bool change = false;
		   int iValue = 0;
			switch (attribute)
			{
				case SELBERO.BaseUI.Classes.enumVarAttribute.VALUE:
					if (m_Value != System.Convert.ToInt32(item.Value))
					{
						m_Value = System.Convert.ToInt32(item.Value);
						if ((m_FixColor != 0) && (m_Value != 0))
						{
							iValue = m_FixColor;
						}
						else
						{
							iValue = m_Value;
						}
						change = true;
					}
					break;
				case SELBERO.BaseUI.Classes.enumVarAttribute.VISIBLE:
					m_Valid = item.IsVisible;
					iValue = ((m_FixColor != 0) && (m_Value != 0)) ? m_FixColor : m_Value;
					change = true;
					break;
			}
			if (change)
			{
				if (m_Valid)
				{
					m_ColorGray = false;
					switch (iValue & 0xf)
					{
						case 0: // 0 Aus --> grau
							m_ColorGray = true;
							m_Color = System.Drawing.Color.FromArgb(220,220,220);
							m_CenterColor = System.Drawing.Color.FromArgb(160,160,160);
							break;
						case 1: // 1 Ein --> gelb
							m_Color = System.Drawing.Color.FromArgb(230,230,0);
							m_CenterColor = System.Drawing.Color.FromArgb(175,175,0);
							break;
						case 2: // 2 Ausgeführt --> gruen
							m_Color = System.Drawing.Color.FromArgb(0,255,0);
							m_CenterColor = System.Drawing.Color.FromArgb(0,175,0);
							break;
						case 3: // 3 Setzen --> blau						
							m_Color = System.Drawing.Color.FromArgb(80,80,255);
							m_CenterColor = System.Drawing.Color.FromArgb(20,20,200);
							break;
						case 4: // 4 Pausieren --> weis
							m_Color = System.Drawing.Color.FromArgb(255,255,255);
							m_CenterColor = System.Drawing.Color.FromArgb(200,200,200);
							break;
						default:// 5 Nicht ausgeführt --> rot
							m_Color = System.Drawing.Color.FromArgb(255,0,0);
							m_CenterColor = System.Drawing.Color.FromArgb(140,0,0);
							break;
					}
				}
				else
				{
					m_ColorGray = true;
					m_Color = System.Drawing.Color.FromArgb(200,200,200);
					m_CenterColor = System.Drawing.Color.FromArgb(160,160,160);
				}
				if ((m_ColorGray) && (m_GrayTransparent))
				{
					if (Parent != null) 
					{
						Parent.Invalidate(Bounds, true);
					}
				}
				m_CurrentColor = m_Color;
				m_CurrentCenterColor = m_CenterColor;
				Invalidate();
			}			
		}

        private System.Drawing.Color m_Color = System.Drawing.Color.FromArgb(200, 200, 200);

        private System.Drawing.Color m_CenterColor = System.Drawing.Color.FromArgb(160, 160, 160);

        private System.Drawing.Color m_CurrentColor = System.Drawing.Color.FromArgb(200, 200, 200);

        private System.Drawing.Color m_CurrentCenterColor = System.Drawing.Color.FromArgb(160, 160, 160);

        private bool m_ColorGray = true;

        private string m_VariableName = "";

        private bool m_Valid = true;

        private bool m_DrawBorder = true;

	   private int[] m_BarPos = new int[4];

        private bool m_UseValidity = true;

        private SELBERO.BaseUI.IBaseDisplayManager m_DisplayManager;

        private int m_Value;

        private SELBERO.BaseUI.enumDataset m_Dataset;

	   private bool m_GrayTransparent;

	   private int m_FixColor;

		private System.Drawing.Color[] m_ColorValue;
		private System.Drawing.Color[] m_CenterColorValue;
    }
}
