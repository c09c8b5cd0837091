using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using SELBERO.BaseUI.GenericControl; using SELBERO.PF.VIM3.Dtm;
namespace SELBERO.PF.VIM3.UI.Controls
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ctrlPlug : BaseVariableControl
    {
        private const int CRAND = 50;
        private const float CAREALINEWIDTH = 3f;

        #region Field Members

        private enumPlugType m_PlugType;
        private int? m_HighlightIndex = null;
        private string m_Caption = "";
        private enumPlugPins m_PlugPins = enumPlugPins.Eight;
        #endregion

        public ctrlPlug()
            : base()
        {
            InitializeComponent();

            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.Selectable, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ctrlEchoDiagramm
            // 
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Name = "ctrlEchoDiagramm";
            this.Size = new System.Drawing.Size(341, 122);
            this.ResumeLayout(false);
        }
        #region Drawing Methods

        private void DrawPlug(Graphics gr)
        {
            int nWidth = this.Width;
            int nHeight = this.Height;
            int nDiameter = 0;
            double nSpaceLefRig = 0.94;
            double nTop = 0;
            if(!string.IsNullOrEmpty(this.m_Caption))
            {
                nSpaceLefRig = 0.7;
                nTop = 0.1;
            }

            if (nWidth > nHeight)
            {
                nDiameter = (int)(nSpaceLefRig * nHeight);
            }
            else
            {
                nDiameter = (int)(nSpaceLefRig * nWidth);
            }

            System.Drawing.Rectangle rect = new Rectangle((nWidth - nDiameter) / 2,
                (nHeight - nDiameter) / 2 + (int)(nTop * nDiameter), nDiameter, nDiameter);

            using (SolidBrush brushWhite = new SolidBrush(Color.White))
            {
                gr.FillEllipse(brushWhite, rect);

                if (!string.IsNullOrEmpty(this.m_Caption))
                {
                    using (Font font = new Font(this.Font.FontFamily, 10.0f, FontStyle.Bold))
                    {
                        StringFormat sf = new StringFormat();
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Center;
                        gr.DrawString(this.m_Caption, font, brushWhite, 0.5f * this.Width, 0.1f * nDiameter, sf);
                        sf.Dispose();
                    }
                }

            }

            using (Pen pen = new Pen(Color.LightGray, 4f))
            {
                gr.DrawEllipse(pen, rect);
                rect.Inflate(-(int)(0.1 * nDiameter), -(int)(0.1 * nDiameter));
                gr.DrawEllipse(pen, rect);
            }

            rect.Inflate(-(int)(0.1 * nDiameter), -(int)(0.1 * nDiameter));

            using (SolidBrush brushGray = new SolidBrush(Color.Gray))
            {
                gr.FillEllipse(brushGray, rect);
            }

            using (Pen pen = new Pen(Color.DimGray, 3f))
            {
                gr.DrawEllipse(pen, rect);
            }

            for (int i = 0; i < (int)(this.m_PlugPins); i++)
            {
                DrawPin(gr, i, rect);
            }
            if (this.m_PlugPins == enumPlugPins.Four)
            {
                DrawNibble(gr, rect);
            }
        }

        private void DrawNibble(Graphics gr, Rectangle rect)
        {
            PointF nibbleCenter = PointF.Empty;

            double angle = 0.0;
            double distance = (double)(rect.Width) * 0.45;

            angle = -0.7853981633974483;

            nibbleCenter = new PointF((float)(rect.Left + rect.Width / 2
                    + distance * Math.Cos(angle)), (float)(rect.Top + rect.Height / 2
                    + distance * Math.Sin(angle)));

            if (nibbleCenter != PointF.Empty)
            {
                float diameter = rect.Width * 0.1f;
                RectangleF rectPin = new RectangleF(
                    nibbleCenter.X - diameter / 2,
                    nibbleCenter.Y - diameter / 2,
                    diameter, diameter);
                using (SolidBrush brush = new SolidBrush(Color.DimGray)) {
                      gr.FillEllipse(brush, rectPin);
                    } 
            }
        }

        private void DrawPin(Graphics gr, int index, Rectangle rect)
        {
            if (index < 0 || index >= (int)(this.m_PlugPins))
            {
                return;
            }

            PointF pinCenter = PointF.Empty;
            PointF labelCenter = PointF.Empty;

            double angle = 0.0;

            if (this.m_PlugPins != enumPlugPins.Four && index == (int)(this.m_PlugPins) - 1)
            {
                pinCenter = new PointF((float)(rect.Left + rect.Width / 2), (float)(rect.Top + rect.Height / 2));
                labelCenter = new PointF((float)(rect.Left + (float)rect.Width * 0.65), (float)(rect.Top + rect.Height / 2));
            }
            else
            {
                double pinDistance;
                double labelDistance;

                switch (this.m_PlugPins)
                {
                    case enumPlugPins.Four:
                        pinDistance = rect.Width * 0.25;
                        labelDistance = rect.Width * 0.41;
                        angle = -0.017453292519943295 * (index * 90);
                        break;
                    case enumPlugPins.Eight:
                        pinDistance = rect.Width * 0.3;
                        labelDistance = rect.Width * 0.425;
                        angle = 0.017453292519943295 * (index * 45 + 45);                       
                        break;
                    default:
                        pinDistance = rect.Width * 0.25;
                        labelDistance = rect.Width * 0.41;
                        angle = 0.017453292519943295 * (index * 90 + 45);
                        break;
                }

                pinCenter = new PointF((float)(rect.Left + rect.Width / 2
                    + pinDistance * Math.Cos(angle)), (float)(rect.Top + rect.Height / 2
                    + pinDistance * Math.Sin(angle)));

                labelCenter = new PointF((float)(rect.Left + rect.Width / 2
                    + labelDistance * Math.Cos(angle)), (float)(rect.Top + rect.Height / 2
                    + labelDistance * Math.Sin(angle)));
            }

            if (pinCenter != PointF.Empty)
            {
                float diameter;
                int intBorderWidth;
                if (this.m_PlugType == enumPlugType.Female)
                {
                    diameter = rect.Width * 0.1f;
                    intBorderWidth = 1;
                }
                else
                {
                    diameter = rect.Width * 0.07f;
                    intBorderWidth = 2;
                }
                RectangleF rectPin;
                
                if (this.m_HighlightIndex == index)
                {
                    float highlightDiameter = rect.Width * 0.4f;
                    rectPin = new RectangleF(
                        pinCenter.X - highlightDiameter / 2,
                        pinCenter.Y - highlightDiameter / 2,
                        highlightDiameter, highlightDiameter);
                    using (SolidBrush brush = new SolidBrush(DtmDefaults.GetValue(enumDtmColorValue.PlugPinHighlight)))
                    {
                        gr.FillEllipse(brush, rectPin);
                    }
                }
                rectPin = new RectangleF(
                pinCenter.X - diameter / 2,
                    pinCenter.Y - diameter / 2,
                    diameter, diameter);

                using (SolidBrush brush = new SolidBrush(Color.Orange))
                {
                    gr.FillEllipse(brush, rectPin);
                }

                using (Pen pen = new Pen(Color.Black, intBorderWidth))
                {
                    gr.DrawEllipse(pen, rectPin);
                }

                using (SolidBrush brush = new SolidBrush(Color.White))
                {
                    using (Font font = new Font(this.Font.FontFamily, 7, FontStyle.Regular))
                    {
                        StringFormat sf = new StringFormat();
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Center;
                        gr.DrawString((index + 1 )+ "", font, brush, labelCenter, sf);
                        sf.Dispose();
                    }
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics gr = e.Graphics;

            try {
                DrawPlug(gr);
                gr.ResetClip();
            }
            catch {
            }
        }

        #endregion

        #region Properties

        public string Caption
        {
            get { return this.m_Caption; }
            set
            {
                if (this.m_Caption != value)
                {
                    this.m_Caption = value;
                    this.Invalidate();
                }
            }
        }

        public enumPlugType PlugType
        {
            get { return this.m_PlugType; }
            set
            {
                if (this.m_PlugType != value)
                {
                    this.m_PlugType = value;
                    this.Invalidate();
                }
            }
        }

        public enumPlugPins PlugPins
        {
            get { return this.m_PlugPins; }
            set
            {
                if (this.m_PlugPins != value)
                {
                    this.m_PlugPins = value;
                    this.Invalidate();
                }
            }
        }

        public int? HighlightIndex
        {
            get { return this.m_HighlightIndex; }
            set
            {
                if (this.m_HighlightIndex != value)
                {
                    this.m_HighlightIndex = value;
                    this.Invalidate();
                }
            }
        }
        #endregion
    }
}
