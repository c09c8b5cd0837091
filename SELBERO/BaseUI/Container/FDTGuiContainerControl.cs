/*
 * Hosts a DTM's user interface as an ActiveX control inside an FDT frame and mirrors the DTM's
 * connection and status reports in an optional status bar. The frame calls Init, which gets the
 * GUI connector from the DTM, lets the connector initialise, registers this control as its
 * informer and then runs the subclass hook. PrepareToRelease asks the subclass hook before the
 * connector, and drops the references once both agree. Informer callbacks may arrive off the UI
 * thread, so each one checks that the control is alive, the connector is held and a status bar
 * exists, then posts the work to the UI thread, where the same checks run again. Without a call to
 * AddStatusBar from a subclass, every status callback does nothing; the static registry helpers
 * add or remove the COM control keys for a derived type's CLSID.
 */
namespace SELBERO.BaseUI.Container
{
	extern alias IDTMFDT100;

	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using Microsoft.Win32;
	using SELBERO.BaseUI.Classes;

	/// <summary>
	/// FDT GUI container control
	/// </summary>
	public class FDTGuiContainerControl : System.Windows.Forms.UserControl, 
		IDTMFDT100::Jigfdt.Fdt100.IDtmActiveXControl, CWBASEINTERFACESLib.ICWGUIInformer, CWBASEINTERFACESLib.ICWGUILicense
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Created only by AddStatusBar; while it is null, StatusPanelVisible reads false and every
		/// status callback is dropped.
		/// </summary>
		private StatusBar m_StatusBar = null;
		/// <summary>
		/// Index 0 of DoSetStatusPart and also the panel that shows the connection state text;
		/// m_Panel1 to m_Panel7 match indices 1 to 7.
		/// </summary>
		private StatusBarPanel m_ConnectPanel = null;
		private StatusBarPanel m_Panel1 = null;
		private StatusBarPanel m_Panel2 = null;
		private StatusBarPanel m_Panel3 = null;
		private StatusBarPanel m_Panel4 = null;
		private StatusBarPanel m_Panel5 = null;
		private StatusBarPanel m_Panel6 = null;
		private StatusBarPanel m_Panel7 = null;
		/// <summary>
		/// Kept from the Init call; PrepareToRelease hands the invoke id back to the connector.
		/// </summary>
		private string m_InvokeId = "";
		private string m_FunctionCall = "";
		private IDTMFDT100::Jigfdt.Fdt100.IDtm m_Dtm = null;
		/// <summary>
		/// Gate for all informer callbacks: it is non-null from the point Init obtains it until
		/// PrepareToRelease succeeds or a failure clears it.
		/// </summary>
		private CWBASEINTERFACESLib.ICWGUIConnector m_GuiConnector = null;

		/// <summary>
		/// Left offset of panel 6 inside the status bar, summed by AddStatusBar and used by
		/// OnResize to stretch that panel.
		/// </summary>
		private int m_Panel6Left = 0;
		private System.Reflection.Assembly m_ResourceAssembly = null;

		/// <summary>
		/// Connection state codes that DoOnStateChanged shows with their own text; any other code
		/// shows "No connection".
		/// </summary>
		private const int STATE_CONNECTING = 7;
		private const int STATE_OPENED = 8;
		private const int STATE_CLOSING = 9;
		private const int STATE_CHECK_DEVICE = 12;

		public FDTGuiContainerControl()
		{
			// Dieser Aufruf ist für den Windows.Forms-Komponenten-Designer erforderlich.
			InitializeComponent();

			// GetExecutingAssembly returns the assembly holding this base class, so even for a
			// derived control the panel icons are read from this assembly's resources.
			this.m_ResourceAssembly = System.Reflection.Assembly.GetExecutingAssembly();

		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// CWFDTGuiContainer
			// 
			this.Name = "CWFDTGuiContainer";
			this.Size = new System.Drawing.Size(456, 150);
			this.ResumeLayout(false);

		}
		#endregion

		#region Overrides
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		/// <summary>
		/// returns the FDTGuiConnector's invoke id
		/// </summary>
		public string InvokeId
		{
			get
			{
				return this.m_InvokeId;
			}
		}

		/// <summary>
		/// returns the GuiConnector object
		/// </summary>
		public CWBASEINTERFACESLib.ICWGUIConnector GuiConnector
		{
			get
			{
				return this.m_GuiConnector;
			}
		}

		/// <summary>
		/// returns/sets whether the status panel is visible or not, 
		/// use in design mode to show/hide the panel
		/// </summary>
		[DefaultValue(true)]
		public bool StatusPanelVisible
		{
			// Reads false when no status bar was added; the setter is then ignored.
			get
			{
				return ((m_StatusBar != null) && m_StatusBar.Visible);
			}
			set
			{
				if(m_StatusBar != null)
				{
					m_StatusBar.Visible = value;
				}
			}
		}

		#region coclass registration

		protected static void ComRegisterGui(Type t)
		{
			// The CLSID key must already exist, because OpenSubKey returns null for a missing key
			// and the next line would then fail; format "B" writes the GUID in braces.
			string strKeyCLSID = @"CLSID\" + t.GUID.ToString("B");
			using(RegistryKey key = Registry.ClassesRoot.OpenSubKey(strKeyCLSID, true))
			{
				key.CreateSubKey("Control").Close();

				using(RegistryKey subkey = key.CreateSubKey("MiscStatus"))
				{
					subkey.SetValue("", "131457");
				}
				using(RegistryKey subkey = key.CreateSubKey("TypeLib"))
				{
					try
					{
						Guid guidLib = Marshal.GetTypeLibGuidForAssembly(t.Assembly);
						subkey.SetValue("", guidLib.ToString("B"));
					}
					catch(NotImplementedException)	// Mono lacks it: an id from the assembly's name
					{
						// An MD5 hash is 16 bytes, exactly a Guid's size, so the same assembly
						// full name always yields the same type library id.
						subkey.SetValue("", new Guid(System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(t.Assembly.FullName))).ToString("B"));
					}
				}
				using(RegistryKey subkey = key.CreateSubKey("Version"))
				{
					Version version = t.Assembly.GetName().Version;
					string strVersion = String.Format("{0}.{1}", version.Major, version.Minor);
					if(strVersion == "0.0")
					{
						strVersion = "1.0";
					}
					subkey.SetValue("", strVersion);
				}
			}
		}

		protected static void ComUnregisterGui(Type t)
		{
			string strKeyCLSID = @"CLSID\" + t.GUID.ToString("B");
			// Removes the whole CLSID key, including the subkeys that ComRegisterGui added;
			// DeleteSubKeyTree throws if the key is absent.
			Registry.ClassesRoot.DeleteSubKeyTree(strKeyCLSID);
		}
		#endregion

		/// <summary>
		/// called from the FDT container to initialize the gui container
		/// </summary>
		bool IDTMFDT100::Jigfdt.Fdt100.IDtmActiveXControl.Init(string invokeId, string functionCall, IDTMFDT100::Jigfdt.Fdt100.IDtm dtm)
		{
			bool bResult = false;

			// A DTM that does not provide a GUI connector gets false at once, with no state
			// changed and no message shown.
			if(dtm is CWBASEINTERFACESLib.ICWGUIConnProvider)
			{
				try
				{
					CWBASEINTERFACESLib.ICWGUIConnProvider iGuiConnProvider = dtm as CWBASEINTERFACESLib.ICWGUIConnProvider;
					this.m_GuiConnector = iGuiConnProvider.GetGuiConnector();
					// A null connector leaves bResult false, so the subclass hook is skipped and
					// false is returned without a message.
					if(this.m_GuiConnector != null)
					{
						this.m_InvokeId = invokeId;
						this.m_FunctionCall = functionCall;
						this.m_Dtm = dtm;

						bResult = m_GuiConnector.OnInit(invokeId, functionCall);
						if(bResult)
						{
							// set this as the gui information sink
							CWBASEINTERFACESLib.ICWGUIConnector2 iGuiConnector2 = this.m_GuiConnector as CWBASEINTERFACESLib.ICWGUIConnector2;
							if(iGuiConnector2 != null)
							{
								// Only connectors that also implement ICWGUIConnector2 get this
								// control as informer; with others, Init never registers it.
								iGuiConnector2.SetGuiInformer(invokeId, this);
							}
						}
						else
						{
							MessageBox.Show("IDtmActiveXControl.Init failed: GuiConnector.OnInit failed");
							// remove references
							this.m_Dtm = null;
							this.m_GuiConnector = null;
						}


					}

					// init ui if needed
					if(bResult)
					{
						// The subclass hook runs last, after the connector accepted the init, so a
						// derived control can rely on GuiConnector and InvokeId being set; if the
						// hook returns false, the references are unwound.
						bResult = OnActiveXControlInit();
						if(!bResult)
						{
							// remove references
							this.m_Dtm = null;
							this.m_GuiConnector = null;
						}
					}
				}
				catch(Exception e)
				{
					// Any exception, whether from the connector or from the hook, leaves the
					// control without references and shows the message in a dialog.
					this.m_Dtm = null;
					this.m_GuiConnector = null;
					bResult = false;
					MessageBox.Show("IDtmActiveXControl.Init failed: " + e.Message);
				}
			}
			return bResult;
		}

		/// <summary>
		/// called from the FDT container to request release approval for the gui container
		/// </summary>
		bool IDTMFDT100::Jigfdt.Fdt100.IDtmActiveXControl.PrepareToRelease()
		{
			bool bResult = false;
			// The subclass may refuse release first; the connector is then not asked and false is
			// returned.
			if(OnActiveXControlPrepareToRelease())
			{
				try
				{
					// Without a connector, as after a failed Init or an earlier release, the
					// result stays false.
					if(this.m_GuiConnector != null)
					{
						bResult = m_GuiConnector.OnPrepareToRelease(this.m_InvokeId);
						// Dropping the connector here also turns every later informer callback
						// into a no-op.
						if(bResult)
						{
							// remove references
							this.m_GuiConnector = null;
							this.m_Dtm = null;
						}
					}
				}
				catch(Exception e)
				{
					this.m_Dtm = null;
					this.m_GuiConnector = null;
					bResult = false;
					MessageBox.Show("IDtmActiveXControl.PrepareToRelease failed: " + e.Message);
				}
			}
			return bResult;
		}

		/// <summary>
		/// set a custom lock on the gui container (CRWUI)
		/// </summary>
		void CWBASEINTERFACESLib.ICWGUIInformer.SetCustomLock(byte colBGRed, byte colBGGreen, byte colBGBlue, string bstrImagePath, bool bTransparent)
		{
		}

		/// <summary>
		/// Runs on the UI thread through BeginInvoke and repeats the caller's checks, because the
		/// control may be disposed or released between posting and running.
		/// </summary>
		private void DoSetStatusPart(int iPart, int idIcon, string bstrText)
		{
			if(!this.IsDisposed)
			{
				if(this.m_GuiConnector != null)
				{
					if(m_StatusBar != null)
					{
						try
						{
							// Index 0 selects the connection panel and 1 to 7 the numbered panels;
							// any other index leaves panel null, so nothing changes.
							StatusBarPanel panel = null;
							switch(iPart)
							{
								case 0:
									panel = m_ConnectPanel;
									break;
								case 1:
									panel = m_Panel1;
									break;
								case 2:
									panel = m_Panel2;
									break;
								case 3:
									panel = m_Panel3;
									break;
								case 4:
									panel = m_Panel4;
									break;
								case 5:
									panel = m_Panel5;
									break;
								case 6:
									panel = m_Panel6;
									break;
								case 7:
									panel = m_Panel7;
									break;
							}
							if(panel != null)
							{
								// Icon ids map to resource names, e.g. idIcon 5 loads
								// SELBERO.BaseUI.Resources.ICON_5.ico; if no such resource exists,
								// the panel's icon is cleared.
								this.SetPanel(panel, bstrText, "ICON_" + idIcon.ToString() + ".ico");
							}
						}
						catch(Exception)
						{
						}
					}
				}
			}
		}

		/// <summary>
		/// set status part on the gui container (CRWUI)
		/// </summary>
		void CWBASEINTERFACESLib.ICWGUIInformer.SetStatusPart(int iPart, int idIcon, string bstrText)
		{
			if(!this.IsDisposed)
			{
				if(this.m_GuiConnector != null)
				{
					if(m_StatusBar != null)
					{
						try
						{
							// The callback may come from another thread, so the update is posted;
							// BeginInvoke throws while the window handle does not exist yet, and
							// that failure is swallowed here.
							this.BeginInvoke(new DelegateSetStatusPart(DoSetStatusPart), new object[] { iPart, idIcon, bstrText });
						}
						catch
						{
						}
					}
				}
			}
		}

		/// <summary>
		/// set a custom status part on the gui container (CRWUI)
		/// </summary>
		void CWBASEINTERFACESLib.ICWGUIInformer.SetCustomStatusPart(int iPart, string bstrIconPath, string bstrText, int nWidth)
		{
		}

		/// <summary>
		/// UI-thread half of OnStateChanged; any code other than the four known states also clears
		/// the text and icon of panel 1.
		/// </summary>
		private void DoOnStateChanged(int iState)
		{
			if(!this.IsDisposed)
			{
				if(this.m_GuiConnector != null)
				{
					if(m_StatusBar != null)
					{
						try
						{
							switch(iState)
							{
								case STATE_CONNECTING:
									this.SetPanel(m_ConnectPanel, "Connecting...", "connect.ico");
									break;
								case STATE_OPENED:
									this.SetPanel(m_ConnectPanel, "Connected", "connected.ico");
									break;
								case STATE_CLOSING:
									this.SetPanel(m_ConnectPanel, "Disconnecting...", "end_connection.ico");
									break;
								case STATE_CHECK_DEVICE:
									this.SetPanel(m_ConnectPanel, "Checking device...", "connect.ico");
									break;
								default:
									this.SetPanel(m_ConnectPanel, "No connection", "no_connection.ico");
									this.SetPanel(m_Panel1, "", "");
									break;
							}
						}
						catch(Exception)
						{
						}
					}
				}
			}
		}

		/// <summary>
		/// called when the connection state has been changed
		/// </summary>
		void CWBASEINTERFACESLib.ICWGUIInformer.OnStateChanged(int iState)
		{
			if(!this.IsDisposed)
			{
				if(this.m_GuiConnector != null)
				{
					if(m_StatusBar != null)
					{
						// Posted to the UI thread for the same reason as SetStatusPart.
						this.BeginInvoke(new DelegateOnStateChanged(DoOnStateChanged), new object[] { iState });
					}
				}
			}
		}

		/// <summary>
		/// sets a lock on the gui container (CRWUI, not supported yet)
		/// </summary>
		void CWBASEINTERFACESLib.ICWGUIInformer.SetLock(bool bLock)
		{
			// not supported yet

		}

		/// <summary>
		/// sets the license status
		/// </summary>
		void CWBASEINTERFACESLib.ICWGUILicense.SetLicenseStatus(bool bShowStatus, int iStatusHeight, 
			bool bUseExternBitmap, string bstrImagePath, int iTextXPos, string bstrText, 
			int colFGRed, int colFGGreen, int colFGBlue, 
			int colBGRed, int colBGGreen, int colBGBlue, string strFontName, 
			int iFontHeight, bool bBold, bool bItalic)
		{
			// not supported yet
		}

		/// <summary>
		/// performs a resize of the status bar
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			if(m_Panel6 != null)
			{
				try
				{
					if((this.Width - m_Panel6Left) > 0)
					{
						// After AddStatusBar, m_Panel6Left is 340 (panels 120, 22, 120, 22, 22 and
						// 22 wide, each plus 2); a 456-pixel control gives panel 6 a width of 456
						// - 340 - 30 = 86, where 30 equals panel 7's width of 28 plus the 2-pixel
						// gap.
						this.m_Panel6.Width = this.Width - m_Panel6Left - 30;
					}
				}
				catch(Exception)
				{
				}
			}

		}

		/// <summary>
		/// Sets the text and swaps the icon; an empty icon name or a missing resource leaves the
		/// panel without an icon, and the old icon is disposed only after the new one is assigned.
		/// </summary>
		private void SetPanel(StatusBarPanel panel, string text, string iconname)
		{
			Icon icon = null;
			panel.Text = text;
			if((m_ResourceAssembly != null) && (iconname != ""))
			{
				using(System.IO.Stream strm = m_ResourceAssembly.GetManifestResourceStream("SELBERO.BaseUI.Resources." + iconname))
				{
					if(strm != null)
					{
						icon = new Icon(strm);
					}
				}
			}
			Icon oldIcon = panel.Icon;
			panel.Icon = icon;
			if(oldIcon != null)
			{
				oldIcon.Dispose();
			}
		}

		/// <summary>
		/// adds an own gui status bar to the container
		/// </summary>
		protected void AddStatusBar()
		{
			if(m_StatusBar == null)
			{
				// Built at most once per control, since the field is never reset; the location and
				// size fill the bottom 20 pixels of the default 456x150 size.
				m_StatusBar = new System.Windows.Forms.StatusBar();
				this.SuspendLayout();

				m_StatusBar.Location = new System.Drawing.Point(0, 130);
				m_StatusBar.Name = "StatusBar";
				m_StatusBar.ShowPanels = true;
				m_StatusBar.Size = new System.Drawing.Size(456, 20);
				m_StatusBar.TabIndex = 0;

				m_ConnectPanel = new StatusBarPanel();
				m_ConnectPanel.Width = 120;
				m_StatusBar.Panels.Add(m_ConnectPanel);
				// Each panel placed before panel 6 adds its width plus 2 to m_Panel6Left.
				m_Panel6Left = m_Panel6Left + m_ConnectPanel.Width + 2;

				m_Panel1 = new StatusBarPanel();
				m_Panel1.Width = 22;
				m_StatusBar.Panels.Add(m_Panel1);
				m_Panel6Left = m_Panel6Left + m_Panel1.Width + 2;

				m_Panel2 = new StatusBarPanel();
				m_Panel2.Width = 120;
				m_StatusBar.Panels.Add(m_Panel2);
				m_Panel6Left = m_Panel6Left + m_Panel2.Width + 2;

				m_Panel3 = new StatusBarPanel();
				m_Panel3.Width = 22;
				m_StatusBar.Panels.Add(m_Panel3);
				m_Panel6Left = m_Panel6Left + m_Panel3.Width + 2;

				m_Panel4 = new StatusBarPanel();
				m_Panel4.Width = 22;
				m_StatusBar.Panels.Add(m_Panel4);
				m_Panel6Left = m_Panel6Left + m_Panel4.Width + 2;

				m_Panel5 = new StatusBarPanel();
				m_Panel5.Width = 22;
				m_StatusBar.Panels.Add(m_Panel5);
				m_Panel6Left = m_Panel6Left + m_Panel5.Width + 2;

				m_Panel6 = new StatusBarPanel();
				m_Panel6.Width = 22;
				m_StatusBar.Panels.Add(m_Panel6);

				m_Panel7 = new StatusBarPanel();
				m_Panel7.Width = 28;
				m_StatusBar.Panels.Add(m_Panel7);

				this.Controls.Add(m_StatusBar);
				this.ResumeLayout(false);
			}
		}

		/// <summary>
		/// called from the framework whenever the control should be initialized
		/// </summary>
		protected virtual bool OnActiveXControlInit()
		{
			// Override point for derived controls; returning false makes Init fail and drop its
			// references.
			return true;
		}

		/// <summary>
		/// called from the framework whenever the framework wants to release the gui container
		/// </summary>
		protected virtual bool OnActiveXControlPrepareToRelease()
		{
			// Returning false in an override stops the release before the connector is asked.
			return true;
		}

		/// <summary>
		/// Delegate types used to post the two informer callbacks through BeginInvoke.
		/// </summary>
		private delegate void DelegateOnStateChanged(int iState);
		private delegate void DelegateSetStatusPart(int iPart, int idIcon, string bstrText);
	}
}
