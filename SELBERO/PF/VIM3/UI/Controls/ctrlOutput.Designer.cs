using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using SELBERO.DTM.General;
using SELBERO.BaseUI.Classes;
using SELBERO.BaseUI;
using SELBERO.PF.VIM3.Dtm;
using SELBERO.BaseUI.General;
using System.Runtime.InteropServices;
using SELBERO.BaseUI.GenericControl;

namespace SELBERO.PF.VIM3.UI.Controls
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ctrlOutput : BaseVariableControl
    {
        private System.ComponentModel.Container components = null;

        #region Variabeln

        VAR m_Var;
        VAR m_VarAmplitude;
        string m_LastTrendData;

        VAR m_VarSP1Mode;
        VAR m_VarSP11;
        VAR m_VarSP12;
        VAR m_VarSP1Logic;

        VAR m_VarSP2Mode;
        VAR m_VarSP21;
        VAR m_VarSP22;
        VAR m_VarSP2Logic;
        VAR m_VarZoom;

        float m_SP11;
        float m_SP12;
        float m_SP21;
        float m_SP22;

        DateTime m_StartDate;
        ctrlDTMVariableControl ctrlSP1State;
        ctrlDTMVariableControl ctrlSP2State;
        private BaseFlatButton btZoom;

        DateTime m_EndDate;
        int m_ZoomValue;
        List<EnumItem> m_ZoomItemList;
        private ctrlOutputConfiguration ctrlOutputConfiguration1;
        private ctrlOutputConfiguration ctrlOutputConfiguration2;
        private ChartControl chartData;
        private BaseLabel lblDistance;
        private System.Windows.Forms.Panel panelProcessData;
        private BaseLabel lblDiagramm;
        #endregion //Variables


        #region Constructor

        public ctrlOutput()
        {
            this.m_Var = VAR.Invalid;
            this.m_VarAmplitude = VAR.Invalid;
            this.m_LastTrendData = "";
            this.m_StartDate = DateTime.Now;
            this.m_EndDate = DateTime.Now.AddMinutes(2);

            InitializeComponent();
            System.Drawing.Color color1 = Color.FromArgb(228, 133, 19);
            this.chartData.Series[1].View.Color = color1;
            this.chartData.Series[2].View.Color = color1;
            this.ctrlOutputConfiguration1.LineColor = color1;

            System.Drawing.Color color2 = Color.FromArgb(204, 107, 211);
            this.chartData.Series[3].View.Color = color2;
            this.chartData.Series[4].View.Color = color2;
            this.ctrlOutputConfiguration2.LineColor = color2;

            this.btZoom.VariableName = VAR.ButtonZoom.ToString();
            this.btZoom.Click += new EventHandler(btZoom_Click);
        }

        #endregion //Constructor

        #region Methoden

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion //Dispose

        private void InitializeComponent()
        {
            DevExpress.XtraCharts.SwiftPlotDiagram swiftPlotDiagram1 = new DevExpress.XtraCharts.SwiftPlotDiagram();
            DevExpress.XtraCharts.SwiftPlotDiagramSecondaryAxisY swiftPlotDiagramSecondaryAxisY1 = new DevExpress.XtraCharts.SwiftPlotDiagramSecondaryAxisY();
            DevExpress.XtraCharts.SwiftPlotDiagramSecondaryAxisY swiftPlotDiagramSecondaryAxisY2 = new DevExpress.XtraCharts.SwiftPlotDiagramSecondaryAxisY();
            DevExpress.XtraCharts.SwiftPlotDiagramSecondaryAxisY swiftPlotDiagramSecondaryAxisY3 = new DevExpress.XtraCharts.SwiftPlotDiagramSecondaryAxisY();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel1 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel2 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel3 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel customAxisLabel4 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView1 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView2 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.Series series3 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView3 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.Series series4 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView4 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.Series series5 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView5 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView6 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            this.chartData = new DevExpress.XtraCharts.ChartControl();
            this.lblDistance = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblDiagramm = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.panelProcessData = new System.Windows.Forms.Panel();
            this.btZoom = new SELBERO.BaseUI.GenericControl.BaseFlatButton();
            this.ctrlSP2State = new ctrlDTMVariableControl();
            this.ctrlSP1State = new ctrlDTMVariableControl();
            this.ctrlOutputConfiguration2 = new ctrlOutputConfiguration();
            this.ctrlOutputConfiguration1 = new ctrlOutputConfiguration();
            ((System.ComponentModel.ISupportInitialize)(this.chartData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotDiagramSecondaryAxisY1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotDiagramSecondaryAxisY2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotDiagramSecondaryAxisY3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView6)).BeginInit();
            this.panelProcessData.SuspendLayout();
            this.SuspendLayout();
            // 
            // chartData
            // 
            this.chartData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chartData.BackColor = System.Drawing.Color.Transparent;
            this.chartData.BorderOptions.Color = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.chartData.CrosshairOptions.HighlightPoints = false;
            this.chartData.CrosshairOptions.ShowCrosshairLabels = false;
            this.chartData.CrosshairOptions.ShowGroupHeaders = false;
            this.chartData.CrosshairOptions.ShowOnlyInFocusedPane = false;
            swiftPlotDiagram1.AxisX.DateTimeGridAlignment = DevExpress.XtraCharts.DateTimeMeasurementUnit.Second;
            swiftPlotDiagram1.AxisX.DateTimeMeasureUnit = DevExpress.XtraCharts.DateTimeMeasurementUnit.Second;
            swiftPlotDiagram1.AxisX.DateTimeOptions.Format = DevExpress.XtraCharts.DateTimeFormat.Custom;
            swiftPlotDiagram1.AxisX.DateTimeOptions.FormatString = "hh:mm:ss";
            swiftPlotDiagram1.AxisX.Range.ScrollingRange.SideMarginsEnabled = true;
            swiftPlotDiagram1.AxisX.Range.SideMarginsEnabled = true;
            swiftPlotDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            swiftPlotDiagram1.AxisY.Range.AlwaysShowZeroLevel = false;
            swiftPlotDiagram1.AxisY.Range.Auto = false;
            swiftPlotDiagram1.AxisY.Range.MaxValueSerializable = "10.01";
            swiftPlotDiagram1.AxisY.Range.MinValueSerializable = "2.69";
            swiftPlotDiagram1.AxisY.Range.ScrollingRange.Auto = false;
            swiftPlotDiagram1.AxisY.Range.ScrollingRange.MaxValueSerializable = "20";
            swiftPlotDiagram1.AxisY.Range.ScrollingRange.MinValueSerializable = "-10";
            swiftPlotDiagram1.AxisY.Range.ScrollingRange.SideMarginsEnabled = true;
            swiftPlotDiagram1.AxisY.Range.SideMarginsEnabled = true;
            swiftPlotDiagram1.AxisY.Visible = false;
            swiftPlotDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            swiftPlotDiagram1.DefaultPane.BackColor = System.Drawing.Color.Transparent;
            swiftPlotDiagram1.DefaultPane.EnableAxisYZooming = DevExpress.Utils.DefaultBoolean.True;
            swiftPlotDiagram1.EnableAxisXScrolling = true;
            swiftPlotDiagramSecondaryAxisY1.Alignment = DevExpress.XtraCharts.AxisAlignment.Near;
            swiftPlotDiagramSecondaryAxisY1.AxisID = 0;
            swiftPlotDiagramSecondaryAxisY1.Label.Angle = 270;
            swiftPlotDiagramSecondaryAxisY1.Name = "Distance";
            swiftPlotDiagramSecondaryAxisY1.Range.Auto = false;
            swiftPlotDiagramSecondaryAxisY1.Range.MaxValueSerializable = "1200";
            swiftPlotDiagramSecondaryAxisY1.Range.MinValueSerializable = "0";
            swiftPlotDiagramSecondaryAxisY1.Range.ScrollingRange.Auto = false;
            swiftPlotDiagramSecondaryAxisY1.Range.ScrollingRange.MaxValueSerializable = "1200";
            swiftPlotDiagramSecondaryAxisY1.Range.ScrollingRange.MinValueSerializable = "0";
            swiftPlotDiagramSecondaryAxisY1.Range.ScrollingRange.SideMarginsEnabled = true;
            swiftPlotDiagramSecondaryAxisY1.Range.SideMarginsEnabled = true;
            swiftPlotDiagramSecondaryAxisY1.Title.Font = new System.Drawing.Font("Tahoma", 8F);
            swiftPlotDiagramSecondaryAxisY1.Title.Text = "Amplitude";
            swiftPlotDiagramSecondaryAxisY1.Title.Visible = true;
            swiftPlotDiagramSecondaryAxisY1.VisibleInPanesSerializable = "-1";
            swiftPlotDiagramSecondaryAxisY2.AxisID = 1;
            swiftPlotDiagramSecondaryAxisY2.Label.Angle = 90;
            swiftPlotDiagramSecondaryAxisY2.Name = "Velocity";
            swiftPlotDiagramSecondaryAxisY2.Range.Auto = false;
            swiftPlotDiagramSecondaryAxisY2.Range.MaxValueSerializable = "800";
            swiftPlotDiagramSecondaryAxisY2.Range.MinValueSerializable = "0";
            swiftPlotDiagramSecondaryAxisY2.Range.ScrollingRange.Auto = false;
            swiftPlotDiagramSecondaryAxisY2.Range.ScrollingRange.MaxValueSerializable = "2.5";
            swiftPlotDiagramSecondaryAxisY2.Range.ScrollingRange.MinValueSerializable = "-0.5";
            swiftPlotDiagramSecondaryAxisY2.Range.ScrollingRange.SideMarginsEnabled = true;
            swiftPlotDiagramSecondaryAxisY2.Range.SideMarginsEnabled = true;
            swiftPlotDiagramSecondaryAxisY2.Title.Font = new System.Drawing.Font("Tahoma", 8F);
            swiftPlotDiagramSecondaryAxisY2.Title.Text = "State";
            swiftPlotDiagramSecondaryAxisY2.Title.Visible = true;
            swiftPlotDiagramSecondaryAxisY2.Visible = false;
            swiftPlotDiagramSecondaryAxisY2.VisibleInPanesSerializable = "-1";
            swiftPlotDiagramSecondaryAxisY3.AxisID = 2;
            customAxisLabel1.AxisValueSerializable = "0";
            customAxisLabel1.Name = "Insufficient";
            customAxisLabel2.AxisValueSerializable = "1";
            customAxisLabel2.Name = "Acceptable";
            customAxisLabel3.AxisValueSerializable = "2";
            customAxisLabel3.Name = "Good";
            customAxisLabel4.AxisValueSerializable = "3";
            customAxisLabel4.Name = "Excellent";
            swiftPlotDiagramSecondaryAxisY3.CustomLabels.AddRange(new DevExpress.XtraCharts.CustomAxisLabel[] {
            customAxisLabel1,
            customAxisLabel2,
            customAxisLabel3,
            customAxisLabel4});
            swiftPlotDiagramSecondaryAxisY3.Label.Angle = 90;
            swiftPlotDiagramSecondaryAxisY3.Name = "SignalQuality";
            swiftPlotDiagramSecondaryAxisY3.Range.Auto = false;
            swiftPlotDiagramSecondaryAxisY3.Range.MaxValueSerializable = "3.8";
            swiftPlotDiagramSecondaryAxisY3.Range.MinValueSerializable = "-0.8";
            swiftPlotDiagramSecondaryAxisY3.Range.ScrollingRange.Auto = false;
            swiftPlotDiagramSecondaryAxisY3.Range.ScrollingRange.MaxValueSerializable = "4.2";
            swiftPlotDiagramSecondaryAxisY3.Range.ScrollingRange.MinValueSerializable = "0.8";
            swiftPlotDiagramSecondaryAxisY3.Range.ScrollingRange.SideMarginsEnabled = true;
            swiftPlotDiagramSecondaryAxisY3.Range.SideMarginsEnabled = true;
            swiftPlotDiagramSecondaryAxisY3.Title.Font = new System.Drawing.Font("Tahoma", 8F);
            swiftPlotDiagramSecondaryAxisY3.Title.Text = "Parameter set";
            swiftPlotDiagramSecondaryAxisY3.Title.Visible = true;
            swiftPlotDiagramSecondaryAxisY3.Visible = false;
            swiftPlotDiagramSecondaryAxisY3.VisibleInPanesSerializable = "-1";
            swiftPlotDiagram1.SecondaryAxesY.AddRange(new DevExpress.XtraCharts.SwiftPlotDiagramSecondaryAxisY[] {
            swiftPlotDiagramSecondaryAxisY1,
            swiftPlotDiagramSecondaryAxisY2,
            swiftPlotDiagramSecondaryAxisY3});
            swiftPlotDiagram1.ZoomingOptions.UseKeyboard = false;
            swiftPlotDiagram1.ZoomingOptions.UseKeyboardWithMouse = false;
            swiftPlotDiagram1.ZoomingOptions.UseMouseWheel = false;
            swiftPlotDiagram1.ZoomingOptions.UseTouchDevice = false;
            this.chartData.Diagram = swiftPlotDiagram1;
            this.chartData.Legend.Visible = false;
            this.chartData.Location = new System.Drawing.Point(6, 28);
            this.chartData.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.chartData.LookAndFeel.UseDefaultLookAndFeel = false;
            this.chartData.Name = "chartData";
            series1.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series1.Name = "Amplitude";
            swiftPlotSeriesView1.AxisYName = "Distance";
            series1.View = swiftPlotSeriesView1;
            series2.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series2.Name = "SP11";
            swiftPlotSeriesView2.AxisYName = "Distance";
            swiftPlotSeriesView2.Color = System.Drawing.Color.Olive;
            series2.View = swiftPlotSeriesView2;
            series3.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series3.Name = "SP12";
            swiftPlotSeriesView3.AxisYName = "Distance";
            swiftPlotSeriesView3.Color = System.Drawing.Color.Olive;
            swiftPlotSeriesView3.LineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dash;
            series3.View = swiftPlotSeriesView3;
            series4.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series4.Name = "SP21";
            swiftPlotSeriesView4.AxisYName = "Distance";
            swiftPlotSeriesView4.Color = System.Drawing.Color.Purple;
            series4.View = swiftPlotSeriesView4;
            series5.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series5.Name = "SP22";
            swiftPlotSeriesView5.AxisYName = "Distance";
            swiftPlotSeriesView5.Color = System.Drawing.Color.Purple;
            swiftPlotSeriesView5.LineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dash;
            series5.View = swiftPlotSeriesView5;
            this.chartData.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series1,
        series2,
        series3,
        series4,
        series5};
            this.chartData.SeriesTemplate.View = swiftPlotSeriesView6;
            this.chartData.Size = new System.Drawing.Size(280, 237);
            this.chartData.TabIndex = 2;
            this.chartData.TabStop = false;
            // 
            // lblDistance
            // 
            this.lblDistance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDistance.BackColor = System.Drawing.Color.Transparent;
            this.lblDistance.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblDistance.Dataset = SELBERO.BaseUI.enumDataset.Monitor;
            this.lblDistance.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDistance.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.ValueLabel;
            this.lblDistance.Location = new System.Drawing.Point(6, 273);
            this.lblDistance.Name = "lblDistance";
            this.lblDistance.Size = new System.Drawing.Size(280, 54);
            this.lblDistance.TabIndex = 3;
            this.lblDistance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDistance.UseMnemonic = false;
            // 
            // lblDiagramm
            // 
            this.lblDiagramm.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDiagramm.Location = new System.Drawing.Point(11, 5);
            this.lblDiagramm.Name = "lblDiagramm";
            this.lblDiagramm.Size = new System.Drawing.Size(187, 20);
            this.lblDiagramm.TabIndex = 149;
            this.lblDiagramm.Text = "#Diagramm#";
            this.lblDiagramm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDiagramm.UseMnemonic = false;
            // 
            // panelProcessData
            // 
            this.panelProcessData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelProcessData.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(149)))), ((int)(((byte)(206)))), ((int)(((byte)(188)))));
            this.panelProcessData.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelProcessData.Controls.Add(this.btZoom);
            this.panelProcessData.Controls.Add(this.ctrlSP2State);
            this.panelProcessData.Controls.Add(this.ctrlSP1State);
            this.panelProcessData.Controls.Add(this.lblDiagramm);
            this.panelProcessData.Controls.Add(this.lblDistance);
            this.panelProcessData.Controls.Add(this.chartData);
            this.panelProcessData.Location = new System.Drawing.Point(274, 21);
            this.panelProcessData.Name = "panelProcessData";
            this.panelProcessData.Size = new System.Drawing.Size(292, 333);
            this.panelProcessData.TabIndex = 150;
            // 
            // btZoom
            // 
            this.btZoom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btZoom.Location = new System.Drawing.Point(226, 2);
            this.btZoom.Name = "btZoom";
            this.btZoom.OnlyLabelObserver = true;
            this.btZoom.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btZoom.Size = new System.Drawing.Size(60, 23);
            this.btZoom.TabIndex = 152;
            this.btZoom.TabStop = false;
            this.btZoom.Text = "#Zoom#";
            this.btZoom.UseVisualStyleBackColor = true;
            this.btZoom.ValueColor = System.Drawing.Color.Empty;
            // 
            // ctrlSP2State
            // 
            this.ctrlSP2State.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ctrlSP2State.ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlSP2State.Dataset = SELBERO.BaseUI.enumDataset.Monitor;
            this.ctrlSP2State.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlSP2State.LabelBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(179)))), ((int)(((byte)(236)))), ((int)(((byte)(218)))));
            this.ctrlSP2State.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ctrlSP2State.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.StateLabel;
            this.ctrlSP2State.LabelWidth = 60;
            this.ctrlSP2State.Location = new System.Drawing.Point(168, 301);
            this.ctrlSP2State.MaxLength = 6;
            this.ctrlSP2State.Name = "ctrlSP2State";
            this.ctrlSP2State.ShowToBeWrittenState = false;
            this.ctrlSP2State.Size = new System.Drawing.Size(112, 24);
            this.ctrlSP2State.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.DisplayOnly;
            this.ctrlSP2State.TabIndex = 151;
            this.ctrlSP2State.TabStop = false;
            this.ctrlSP2State.Text = "#SSC1#";
            this.ctrlSP2State.UnitsWidth = 115;
            this.ctrlSP2State.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.StateComboBox;
            this.ctrlSP2State.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.DirectVariable;
            // 
            // ctrlSP1State
            // 
            this.ctrlSP1State.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ctrlSP1State.ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlSP1State.Dataset = SELBERO.BaseUI.enumDataset.Monitor;
            this.ctrlSP1State.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlSP1State.LabelBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(179)))), ((int)(((byte)(236)))), ((int)(((byte)(218)))));
            this.ctrlSP1State.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ctrlSP1State.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.StateLabel;
            this.ctrlSP1State.LabelWidth = 60;
            this.ctrlSP1State.Location = new System.Drawing.Point(168, 275);
            this.ctrlSP1State.MaxLength = 6;
            this.ctrlSP1State.Name = "ctrlSP1State";
            this.ctrlSP1State.ShowToBeWrittenState = false;
            this.ctrlSP1State.Size = new System.Drawing.Size(112, 24);
            this.ctrlSP1State.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.DisplayOnly;
            this.ctrlSP1State.TabIndex = 150;
            this.ctrlSP1State.TabStop = false;
            this.ctrlSP1State.Text = "#SSC1#";
            this.ctrlSP1State.UnitsWidth = 115;
            this.ctrlSP1State.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.StateComboBox;
            this.ctrlSP1State.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.DirectVariable;
            // 
            // ctrlOutputConfiguration2
            // 
            this.ctrlOutputConfiguration2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctrlOutputConfiguration2.Location = new System.Drawing.Point(0, 181);
            this.ctrlOutputConfiguration2.Name = "ctrlOutputConfiguration2";
            this.ctrlOutputConfiguration2.Padding = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.ctrlOutputConfiguration2.ShowBorder = false;
            this.ctrlOutputConfiguration2.Size = new System.Drawing.Size(275, 175);
            this.ctrlOutputConfiguration2.SP1Visible = true;
            this.ctrlOutputConfiguration2.SP2Visible = true;
            this.ctrlOutputConfiguration2.TabIndex = 1;
            // 
            // ctrlOutputConfiguration1
            // 
            this.ctrlOutputConfiguration1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctrlOutputConfiguration1.Location = new System.Drawing.Point(0, 0);
            this.ctrlOutputConfiguration1.Name = "ctrlOutputConfiguration1";
            this.ctrlOutputConfiguration1.Padding = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.ctrlOutputConfiguration1.ShowBorder = false;
            this.ctrlOutputConfiguration1.Size = new System.Drawing.Size(275, 176);
            this.ctrlOutputConfiguration1.SP1Visible = true;
            this.ctrlOutputConfiguration1.SP2Visible = true;
            this.ctrlOutputConfiguration1.TabIndex = 0;
            // 
            // ctrlOutput
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.panelProcessData);
            this.Controls.Add(this.ctrlOutputConfiguration2);
            this.Controls.Add(this.ctrlOutputConfiguration1);
            this.Name = "ctrlOutput";
            this.Padding = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.Size = new System.Drawing.Size(566, 360);
            ((System.ComponentModel.ISupportInitialize)(swiftPlotDiagramSecondaryAxisY1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotDiagramSecondaryAxisY2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotDiagramSecondaryAxisY3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartData)).EndInit();
            this.panelProcessData.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        protected override void OnConnectionStatusChange(bool connected)
        {
            base.OnConnectionStatusChange(connected);

            if (!connected)
            {
                this.ClearTrend();
            }
        }

        protected override void OnVariableNameChanged()
        {
            base.OnVariableNameChanged();
            lblDiagramm.VariableName = this.VariableName;
            this.m_Var = ToolFunctions.ParseEnum<VAR>(this.VariableName, VAR.Invalid);
            int off = 1;
            this.m_VarAmplitude = this.m_Var + off; off++;
            this.lblDistance.VariableName = (m_Var + off).ToString(); off++;

            this.ctrlOutputConfiguration1.VariableName = (m_Var + off).ToString();
            this.ctrlSP1State.VariableName = (m_Var + off + 1).ToString();
            this.m_VarSP1Mode = m_Var + off + 2;
            this.m_VarSP1Logic = m_Var + off + 3;
            this.m_VarSP11 = m_Var + off + 4;
            this.m_VarSP12 = m_Var + off + 5;
            off += 7;

            this.ctrlOutputConfiguration2.VariableName = (m_Var + off).ToString();
            this.ctrlSP2State.VariableName = (m_Var + off + 1).ToString();
            this.m_VarSP2Mode = m_Var + off + 2;
            this.m_VarSP2Logic = m_Var + off + 3;
            this.m_VarSP21 = m_Var + off + 4;
            this.m_VarSP22 = m_Var + off + 5;

            switch (m_Var)
            {
                case VAR.LabelMDC1: this.m_VarZoom = VAR.VarMDC1Zoom; this.btZoom.Visible = true; break;
                case VAR.LabelMDC2: this.m_VarZoom = VAR.VarMDC2Zoom; this.btZoom.Visible = true; break;
                case VAR.LabelMDC3: this.m_VarZoom = VAR.VarMDC3Zoom; this.btZoom.Visible = true; break;
                default: this.m_VarZoom = VAR.Invalid; this.btZoom.Visible = false; m_ZoomValue = 80; break;
            }
        }

        protected override void OnInitialised()
        {
            base.OnInitialised();
            this.DisplayManager.AddUIDataItem(enumDataset.Observer, this.m_VarAmplitude.ToString(), this.UIDatatItem_Update, SELBERO.BaseUI.Classes.enumVarAttribute.Label);
            this.DisplayManager.AddUIDataItem(enumDataset.Monitor, VAR.VarTrendData.ToString(), this.UIDatatItem_Update, new SELBERO.BaseUI.Classes.enumVarAttribute[] { SELBERO.BaseUI.Classes.enumVarAttribute.CheckValue });
            this.DisplayManager.AddUIDataItem(enumDataset.Observer, this.m_VarSP1Mode.ToString(), this.UIDatatItem_Update, new SELBERO.BaseUI.Classes.enumVarAttribute[] { SELBERO.BaseUI.Classes.enumVarAttribute.CheckValue });
            this.DisplayManager.AddUIDataItem(enumDataset.Observer, this.m_VarSP11.ToString(), this.UIDatatItem_Update, new SELBERO.BaseUI.Classes.enumVarAttribute[] { SELBERO.BaseUI.Classes.enumVarAttribute.CheckValue });
            this.DisplayManager.AddUIDataItem(enumDataset.Observer, this.m_VarSP12.ToString(), this.UIDatatItem_Update, new SELBERO.BaseUI.Classes.enumVarAttribute[] { SELBERO.BaseUI.Classes.enumVarAttribute.CheckValue });
            this.DisplayManager.AddUIDataItem(enumDataset.Observer, this.m_VarSP2Mode.ToString(), this.UIDatatItem_Update, new SELBERO.BaseUI.Classes.enumVarAttribute[] { SELBERO.BaseUI.Classes.enumVarAttribute.CheckValue });
            this.DisplayManager.AddUIDataItem(enumDataset.Observer, this.m_VarSP21.ToString(), this.UIDatatItem_Update, new SELBERO.BaseUI.Classes.enumVarAttribute[] { SELBERO.BaseUI.Classes.enumVarAttribute.CheckValue });
            this.DisplayManager.AddUIDataItem(enumDataset.Observer, this.m_VarSP22.ToString(), this.UIDatatItem_Update, new SELBERO.BaseUI.Classes.enumVarAttribute[] { SELBERO.BaseUI.Classes.enumVarAttribute.CheckValue });
            if (this.m_VarZoom != VAR.Invalid)
            {
                this.DisplayManager.AddUIDataItem(enumDataset.Observer, this.m_VarZoom.ToString(), this.UIDatatItem_Update, SELBERO.BaseUI.Classes.enumVarAttribute.CheckValue, SELBERO.BaseUI.Classes.enumVarAttribute.EnumItems);
            }
            this.ClearTrend();
        }

        private DateTime AddDataToTrend(string data, bool fromfile)
        {
            DateTime t = DateTime.MinValue;
            var list = data.Split('|');
            if (list.Length > 1)
            {
                t = DateTime.MinValue;
                int idx = 0;
                try { t = DateTime.ParseExact(list[idx], "yyyy/MM/dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture); }
                catch { }
                if (t > DateTime.MinValue)
                {
                    idx++;
                    //distance
                    int idxValue1 = -1;
                    switch (this.m_Var)
                    {
                        case VAR.LabelMDC1: idxValue1 = idx; break;
                        case VAR.LabelMDC2: idxValue1 = idx + 1; break;
                        case VAR.LabelMDC3: idxValue1 = idx + 2; break;
                        case VAR.LabelMDC4: idxValue1 = idx + 3; break;
                    }

                    if (idxValue1 >= 0 && idxValue1 < list.Length)
                    {
                        bool success;
                        double value1 = 0.0;
                        try { value1 = Double.Parse(list[idxValue1], System.Globalization.CultureInfo.InvariantCulture.NumberFormat); success = true; }
                        catch { success = false; }
                        if (success)
                        {
                            var s = this.chartData.Series[0];
                            s.Points.Add(new SeriesPoint(t, value1));

                            //Distance SP11, SP12, SP21, SP22
                            var a = ((SwiftPlotSeriesViewBase)(SwiftPlotSeriesView)s.View).AxisX;
                            var ts = ((DateTime)a.Range.MaxValue - (DateTime)a.Range.MinValue);
                            int intervallMS = (int)(0.041666 * ts.TotalMilliseconds);
                            var endDate = t.AddMilliseconds(intervallMS);
                            if ((DateTime)a.Range.MaxValue <= t)
                            {
                                var ts1 = endDate - (DateTime)a.Range.MaxValue;
                                try
                                {
                                    a.Range.MaxValue = endDate;
                                    a.Range.ScrollingRange.MaxValue = endDate;
                                    a.Range.MinValue = (DateTime)a.Range.MinValue + ts1;
                                    a.Range.ScrollingRange.MinValue = (DateTime)a.Range.MinValue;
                                }
                                catch { }
                                this.m_EndDate = endDate;
                                s = this.chartData.Series[1];
                                s.Points.Add(new SeriesPoint(this.m_EndDate, this.m_SP11));
                                s = this.chartData.Series[2];
                                s.Points.Add(new SeriesPoint(this.m_EndDate, this.m_SP12));
                                s = this.chartData.Series[3];
                                s.Points.Add(new SeriesPoint(this.m_EndDate, this.m_SP21));
                                s = this.chartData.Series[4];
                                s.Points.Add(new SeriesPoint(this.m_EndDate, this.m_SP22));
                            }
                        }
                    }
                }
            }

            return t;
        }

        private void ClearTrend()
        {
            this.m_StartDate = DateTime.Now;
            this.m_EndDate = m_StartDate.AddMinutes(2);

            var s = this.chartData.Series[0];
            var a = ((SwiftPlotSeriesViewBase)(SwiftPlotSeriesView)s.View).AxisX;
            s.Points.Clear();
            a.Range.ScrollingRange.SetMinMaxValues(this.m_StartDate, this.m_StartDate.AddMinutes(2));
            a.Range.SetMinMaxValues(this.m_StartDate, this.m_EndDate);

            //Distance
            var b = ((SwiftPlotSeriesViewBase)(SwiftPlotSeriesView)s.View).AxisY;
            switch (m_Var)
            {
                case VAR.LabelMDC1: b.Range.SetMinMaxValues(0, 130); break;
                case VAR.LabelMDC2: b.Range.SetMinMaxValues(0, 14.1); break;
                case VAR.LabelMDC3: b.Range.SetMinMaxValues(0, 14.1); break;
                case VAR.LabelMDC4: b.Range.SetMinMaxValues(-50, 100); break;
            }

            //SP1
            s = this.chartData.Series[1];
            s.Points.Clear();
            s.Points.Add(new SeriesPoint(this.m_StartDate, this.m_SP11));
            s.Points.Add(new SeriesPoint(this.m_EndDate, this.m_SP11));
            s = this.chartData.Series[2];
            s.Points.Clear();
            s.Points.Add(new SeriesPoint(this.m_StartDate, this.m_SP12));
            s.Points.Add(new SeriesPoint(this.m_EndDate, this.m_SP12));

            //SP2
            s = this.chartData.Series[3];
            s.Points.Clear();
            s.Points.Add(new SeriesPoint(this.m_StartDate, this.m_SP21));
            s.Points.Add(new SeriesPoint(this.m_EndDate, this.m_SP21));
            s = this.chartData.Series[4];
            s.Points.Clear();
            s.Points.Add(new SeriesPoint(this.m_StartDate, this.m_SP22));
            s.Points.Add(new SeriesPoint(this.m_EndDate, this.m_SP22));
        }

        private void UpdateZoom()
        {
            var a = ((SwiftPlotSeriesViewBase)(SwiftPlotSeriesView)this.chartData.Series[0].View).AxisY;
            try
            {
                a.Range.MaxValue = this.m_ZoomValue;
                a.Range.ScrollingRange.MaxValue = this.m_ZoomValue;
            }
            catch { }
        }

        void btZoom_Click(object sender, EventArgs e)
        {
            if (m_ZoomItemList != null && m_ZoomItemList.Count > 0)
            {
                ContextMenuStrip cm = new ContextMenuStrip();
                foreach (var item in this.m_ZoomItemList)
                {
                    ToolStripMenuItem menuItem = (ToolStripMenuItem)cm.Items.Add(item.Text, null, this.ZoomPopup_Click);
                    menuItem.Tag = item.Id;
                    if (item.Id == this.m_ZoomValue)
                        menuItem.Checked = true;
                }
                cm.Closed += (s, ev) => this.BeginInvoke(new MethodInvoker(cm.Dispose));
                cm.Show(Cursor.Position);
            }
        }
        void ZoomPopup_Click(object sender, EventArgs e)
        {
            var itemMenu = sender as ToolStripMenuItem;
            if (itemMenu != null)
            {
                m_ZoomValue = (int)itemMenu.Tag;
                this.WriteVariable(enumDataset.Observer, this.m_VarZoom.ToString(), m_ZoomValue);
                this.UpdateZoom();
            }
        }

        private void UIDatatItem_Update(UIDataItem item, SELBERO.BaseUI.Classes.enumVarAttribute attribute)
        {
            if (!IsDisposed)
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new System.Action<UIDataItem, SELBERO.BaseUI.Classes.enumVarAttribute>(UIDatatItem_Update), item, attribute); return;
                }

                if (item.VariableName == VAR.VarTrendData.ToString())
                {
                    var data = item.Value.ToString();
                    if (data != m_LastTrendData)
                    {
                        this.m_LastTrendData = data;
                        this.AddDataToTrend(data, false);
                    }
                    return;
                }

                if (item.VariableName == this.m_VarSP1Mode.ToString())
                {
                    bool b1 = false; bool b2 = false;
                    switch (Convert.ToInt32(item.Value))
                    {
                        case 1: b1 = true; break;
                        case 2: b1 = true; b2 = true; break;
                    }

                    this.chartData.Series[1].Visible = b1;
                    this.chartData.Series[2].Visible = b2;
                    this.ctrlOutputConfiguration1.SP1Visible = b1;
                    this.ctrlOutputConfiguration1.SP2Visible = b2;
                    return;
                }
                else if (item.VariableName == this.m_VarSP2Mode.ToString())
                {
                    bool b1 = false; bool b2 = false;
                    switch (Convert.ToInt32(item.Value))
                    {
                        case 1: b1 = true; break;
                        case 2: b1 = true; b2 = true; break;
                    }

                    this.chartData.Series[3].Visible = b1;
                    this.chartData.Series[4].Visible = b2;
                    this.ctrlOutputConfiguration2.SP1Visible = b1;
                    this.ctrlOutputConfiguration2.SP2Visible = b2;
                    return;
                }
                else if (item.VariableName == this.m_VarSP11.ToString())
                {
                    m_SP11 = Convert.ToSingle(item.Value);

                    var s = this.chartData.Series[1];
                    s.Points.Clear();
                    s.Points.Add(new SeriesPoint(this.m_StartDate, this.m_SP11));
                    s.Points.Add(new SeriesPoint(this.m_EndDate, this.m_SP11));
                    return;
                }
                else if (item.VariableName == this.m_VarSP12.ToString())
                {
                    m_SP12 = Convert.ToSingle(item.Value);

                    var s = this.chartData.Series[2];
                    s.Points.Clear();
                    s.Points.Add(new SeriesPoint(this.m_StartDate, this.m_SP12));
                    s.Points.Add(new SeriesPoint(this.m_EndDate, this.m_SP12));
                    return;
                }
                else if (item.VariableName == this.m_VarSP21.ToString())
                {
                    m_SP21 = Convert.ToSingle(item.Value);

                    var s = this.chartData.Series[3];
                    s.Points.Clear();
                    s.Points.Add(new SeriesPoint(this.m_StartDate, this.m_SP21));
                    s.Points.Add(new SeriesPoint(this.m_EndDate, this.m_SP21));
                    return;
                }
                else if (item.VariableName == this.m_VarSP22.ToString())
                {
                    m_SP22 = Convert.ToSingle(item.Value);

                    var s = this.chartData.Series[4];
                    s.Points.Clear();
                    s.Points.Add(new SeriesPoint(this.m_StartDate, this.m_SP22));
                    s.Points.Add(new SeriesPoint(this.m_EndDate, this.m_SP22));
                    return;
                }
                else if (item.VariableName == this.m_VarZoom.ToString())
                {
                    if (attribute == SELBERO.BaseUI.Classes.enumVarAttribute.CheckValue)
                    {
                        this.m_ZoomValue = Convert.ToInt32(item.Value);
                        this.UpdateZoom();
                    }
                    else
                    {
                        this.m_ZoomItemList = new List<EnumItem>(item.EnumItemList);
                    }
                    return;
                }

                ((SwiftPlotSeriesViewBase)(SwiftPlotSeriesView)this.chartData.Series[0].View).AxisY.Title.Text = item.Label;
            }
        }
        #endregion //Methoden

    }
}

#region emacs configuration
/*
 * Local Variables:
 * mode: c-sharp
 * coding: iso-8859-15-dos
 * tab-width: 4
 * c-basic-offset: 4
 * c-hanging-comment-ender-p: nil
 * End:
 */
#endregion emacs configuration
