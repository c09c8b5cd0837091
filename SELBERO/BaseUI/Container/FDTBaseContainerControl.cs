/*
 * Hosts device-parameter UI controls and drives every nested control through recursive walks of
 * the Controls tree: initialization, lock and unlock, validation, writing, discarding, value
 * lookup, and connection and language changes. Named display panels (BaseDisplayControl) are
 * hidden and shown so that at most one named display is active, and ActiveDisplay falls back to
 * DefaultDisplay. Writes and method starts map the Dataset to an SDK access type, resolve object
 * IDs through SDKManager, and run either directly through SDKProcessing or as jobs on a lazily
 * created job manager. UIDatatItem_Update receives asynchronous variable updates for the tooltip
 * text, the help file path and validation results, and ValidateValues waits on that shared error
 * state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using SELBERO.BaseUI.GenericControl;
using SELBERO.BaseUI.General;
using SELBERO.BaseUI.Classes;
using CodeWrights.JobManager;
using SELBERO.BaseUI.Jobs;
using Jigfdt.Fdt100;

namespace SELBERO.BaseUI.Container
{
	public class FDTBaseContainerControl : FDTCWSDKGuiContainer, IBaseDisplayManager, IBaseVariableWriter
	{
		private System.ComponentModel.Container components;
		private System.Windows.Forms.ToolTip BaseToolTip;
		/// <summary>
		/// Empty means no display is active, and ActiveDisplay then returns m_DefaultDisplay.
		/// </summary>
		private string m_ActiveDisplay = "";
		private string m_DefaultDisplay = "";
		private string m_WriteMenuName = "";
		/// <summary>
		/// Separates "never set or reset with null" from an explicit name, so SetWriteMenu("")
		/// still overrides the active display.
		/// </summary>
		private bool m_WriteMenuNameSet = false;
		private bool m_HandleDisplays = true;
		/// <summary>
		/// Kept in step with m_Dataset by the Dataset setter and used by StartMethod to resolve
		/// object IDs.
		/// </summary>
		private SDKTYPELIBLib.enumSDKAccessType m_UsedSDKAccessType = SDKTYPELIBLib.enumSDKAccessType.OfflineDevice;
		private enumDataset m_Dataset = enumDataset.Offline;
		private CodeWrights.JobManager.clsJobManager m_JobManager;
		private string m_KeyEnterTooltipText = "Press [Enter] to accept the new value.";
		private string m_KeyEnterTooltipVariable = "";
		private string m_HelpfileName = "";
		private string m_HelpfileVariable = "";
		/// <summary>
		/// Raw text of the last error-item value; UIDatatItem_Update compares against it so a
		/// repeated identical value is not parsed again.
		/// </summary>
		private string m_LastErrorValue = "";
		/// <summary>
		/// Shared with ValidateValues, which polls it until the validated variable's name appears
		/// here.
		/// </summary>
		private string m_LastErrorVariable = "";
		private bool m_LastErrorFail = false;

		private enumWriteValueMode m_DefaultWriteValueMode;

		/// <summary>
		/// Display handling is on by default.
		/// </summary>
		public FDTBaseContainerControl() : this(true)
		{
			
		}

		public FDTBaseContainerControl(bool handledisplays)
		{
			m_HandleDisplays = handledisplays;
			
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();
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
			}

			// Cleared so the JobManager getter would build a new manager if it were read after
			// disposal.
			m_JobManager = null;

			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.BaseToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.Name = "CWFDTGuiControlContainer";
			this.Size = new System.Drawing.Size(524, 396);
		}
		#endregion

		protected override void OnInitialized()
		{
			// Children are initialized before the tooltip and help variables are registered, and
			// before the first connection state is pushed to them.
			InitControls(this);

			if(m_KeyEnterTooltipVariable != "")
			{
				AddUIDataItem(m_Dataset,m_KeyEnterTooltipVariable,new General.Action<UIDataItem,enumVarAttribute>(UIDatatItem_Update),enumVarAttribute.Label);
			}

			if(m_HelpfileVariable != "")
			{
				AddUIDataItem(m_Dataset,m_HelpfileVariable,new General.Action<UIDataItem,enumVarAttribute>(UIDatatItem_Update),enumVarAttribute.Value);
			}

			// Pushes the current state once so children start out consistent without waiting for a
			// state change.
			OnConnectionStateChange(this.CurrentConnectionState != SDKTYPELIBLib.enumSDKConnectionState.Offline);
		}

		private void OnLock(Control ctrlcontainer)
		{
			foreach(Control ctrl in ctrlcontainer.Controls)
			{
				if(ctrl is IBaseVariableManager)
				{
					((IBaseVariableManager)ctrl).Lock();
				}
				// Recurses into every child, so managers nested inside other controls are reached
				// as well.
				OnLock(ctrl);
			}
		}

		protected override void OnLock()
		{
			OnLock(this);
			// Children are locked before the base class handles the lock.
			base.OnLock ();
		}

		private void OnUnlock(Control ctrlcontainer)
		{
			foreach(Control ctrl in ctrlcontainer.Controls)
			{
				if(ctrl is IBaseVariableManager)
				{
					((IBaseVariableManager)ctrl).Unlock();
				}
				OnUnlock(ctrl);
			}
		}

		protected override void OnUnlock()
		{
			OnUnlock(this);
			base.OnUnlock ();
		}

		public bool ShowHelp(string helpcontextid)
		{
			bool help = false;
			if(m_HelpfileName != "")
			{
				// the topic file of the help folder, opened as the help file is (Mono's ShowHelp ignores HelpNavigator.Topic);
				// without a topic the help file itself
				Help.ShowHelp(this,string.IsNullOrEmpty(helpcontextid)?m_HelpfileName:System.IO.Path.GetDirectoryName(m_HelpfileName)+"/"+helpcontextid.Replace('\\','/'));
				help = true;
			}

			// False only when no help file name has been received through the help variable.
			return help;
		}


		/// <summary>
		/// Validates all controls
		/// </summary>
		/// <param name="errorvariable">Variable name which contains the error information</param>
		/// <returns>true, if validation was successful</returns>
		public bool ValidateValues(string errorvariable)
		{
			UIDataItem erroritem = null;
			if(errorvariable != "")
			{
				// The error item is registered only for the length of this call, so results on it
				// reach UIDatatItem_Update while the tree is walked.
				erroritem = AddUIDataItem(m_Dataset,errorvariable,new General.Action<UIDataItem,enumVarAttribute>(UIDatatItem_Update),enumVarAttribute.Value);
			}
			// Resetting the shared error state first keeps a result from an earlier validation
			// from being read as this one.
			m_LastErrorVariable = "";
			m_LastErrorValue = "";
			m_LastErrorFail = false;
			ValidateValues(this,erroritem);
			if(erroritem != null)
			{
				RemoveUIDataItem(erroritem);
			}

			return !m_LastErrorFail;
		}

		private bool ShowDisplay(Control ctrlcontainer, string displayname)
		{
			bool displayshown = false;
			foreach(Control ctrl in ctrlcontainer.Controls)
			{
				if(ctrl is BaseDisplayControl)
				{
					if(((BaseDisplayControl)ctrl).DisplayName == displayname)
					{
						ctrl.Visible = true;
						displayshown = true;
					}
				}
				// The walk goes on after a match, so every display anywhere in the tree with the
				// same name becomes visible.
				displayshown = displayshown || ShowDisplay(ctrl,displayname);
			}
			// Only the outermost call, with the container itself, raises OnShowDisplay, and only
			// once per request.
			if(displayshown && ctrlcontainer == this)
			{
				OnShowDisplay(displayname);
			}
			return displayshown;
		}

		private void MakeInvisible(Control ctrlcontainer)
		{
			foreach(Control ctrl in ctrlcontainer.Controls)
			{
				if(ctrl is BaseDisplayControl)
				{
					ctrl.Visible = false;
				}
				MakeInvisible(ctrl);
			}
		}

		public virtual bool ShowDisplay(string displayname)
		{
			bool showndisplay = false;
			// When display handling is off, the name is only recorded and reported as shown; no
			// visibility changes.
			if(m_HandleDisplays)
			{
				this.SuspendLayout();
				// Every display is hidden first, so an unknown name leaves all displays hidden and
				// returns false.
				MakeInvisible(this);
				m_ActiveDisplay = "";
				if(displayname != "")
				{
					showndisplay = ShowDisplay(this,displayname);
					if(showndisplay)
					{
						m_ActiveDisplay = displayname;
					}
				}
				else 
				{
					// An empty name means "show none": all displays stay hidden and the call
					// counts as successful.
					showndisplay = true;
				}
				// Layout is suspended around the visibility changes so the container lays out
				// once.
				this.ResumeLayout(true);
			}
			else
			{
				m_ActiveDisplay = displayname;
				showndisplay = true;
			}

			return showndisplay;

		}

		public bool WriteValues()
		{
			return WriteValues(this);
		}

		public string ActiveDisplay
		{
			get
			{
				string retval = "";
				if(m_ActiveDisplay != "")
				{
					retval = m_ActiveDisplay;
				}
				else
				{
					retval = m_DefaultDisplay;
				}
				return retval;
			}
		}

		[DefaultValue(enumDataset.Offline)]
		public enumDataset Dataset
		{
			get
			{
				return m_Dataset;
			}
			set
			{
				m_Dataset = value;
				// Any dataset other than Offline selects the online device access type.
				if(m_Dataset == enumDataset.Offline)
				{
					m_UsedSDKAccessType = SDKTYPELIBLib.enumSDKAccessType.OfflineDevice;
				}
				else
				{
					m_UsedSDKAccessType = SDKTYPELIBLib.enumSDKAccessType.OnlineDevice;
				}
			}
		}

		public string DefaultDisplay
		{
			get
			{
				return m_DefaultDisplay;
			}
			set
			{
				m_DefaultDisplay = value;
			}
		}

		public CodeWrights.JobManager.clsJobManager JobManager
		{
			get
			{
				if(m_JobManager == null)
				{
					string fullasmname = this.GetType().Assembly.FullName;
					// The text before the first comma of the assembly's full name is its simple
					// name, for example "MyAsm" from "MyAsm, Version=…".
					m_JobManager = new CodeWrights.JobManager.clsJobManager(false,-1,this.GetType(),fullasmname.Substring(0,fullasmname.IndexOf(',')));
				}
				return m_JobManager;
			}
		}

		public bool CloseUI()
		{
			// Returns whether the destroy job could be queued, not whether the module was closed.
			return JobManager.QueueJob(new CJobDestroyModule(SDKManager,ModuleID,new delAsyncJobExecute(CJobDestroyModule.DestroyModuleJobExecuter)));
		}

		public bool StartMethod(string method)
		{
			bool validmethod = false;
			SDKTYPELIBLib.ISDKDDObjectID menuid = null;
			SDKTYPELIBLib.ISDKDDObjectID itemid = null;

			// An unknown method name returns false without queuing anything.
			itemid = SDKManager.GetObjectID(m_UsedSDKAccessType,method);
			validmethod = (itemid != null);
			if(validmethod)
			{
				// The active display, or the default display when none is active, is passed as the
				// menu the method runs under.
				menuid = SDKManager.GetObjectID(m_UsedSDKAccessType,ActiveDisplay);
			}
			if(validmethod)
			{
				validmethod = JobManager.QueueJob(new CJobStartMethod(SDKManager,menuid,itemid,new delAsyncJobExecute(CJobStartMethod.StartMethodJobExecuter)));
			}

			return validmethod;
		}

		public bool DiscardUnsavedChanges()
		{
			bool ret = false;
			// True if any control in the tree reported discarded changes; subclasses are told the
			// result through OnDiscardUnsavedChanges.
			ret = DiscardUnsavedChanges(this);
			OnDiscardUnsavedChanges(ret);
			return ret;
		}

		public bool GetCurrentValue(string variablename, ref object value)
		{
			return GetCurrentValue(this,variablename,ref value);
		}

		public enumWriteValueMode DefaultWriteValueMode
		{
			get
			{
				return m_DefaultWriteValueMode;
			}
			set
			{
				// UseContainerSetting is ignored, because the container itself has no container to
				// defer to.
				if(value != enumWriteValueMode.UseContainerSetting)
				{
					m_DefaultWriteValueMode = value;
				}
			}
		}

		#region IBaseManager Members

		void IBaseDisplayManager.SetTooltip(Control control, string text)
		{
			BaseToolTip.SetToolTip(control,text);
		}

		string IBaseDisplayManager.KeyEnterTooltip
		{
			get
			{
				return m_KeyEnterTooltipText;
			}
		}

		ToolTip IBaseDisplayManager.ToolTip
		{
			get
			{
				return BaseToolTip;
			}
		}

		public string WriteMenuName
		{
			get
			{
				// When no write menu was set, the active display name is returned, which may be
				// empty; the default display is not used here.
				string ret = null;
				if(m_WriteMenuNameSet)
				{
					ret = m_WriteMenuName;
				}
				else
				{
					ret = m_ActiveDisplay;
				}
				return ret;
			}
		}

		public void SetWriteMenu(string menuname)
		{
			// Passing null goes back to following the active display.
			if(menuname == null)
			{
				m_WriteMenuNameSet = false;
			}
			else
			{
				m_WriteMenuName = menuname;
				m_WriteMenuNameSet = true;
			}
		}
		void IBaseDisplayManager.ShowErrorMessage(string text)
		{
			// Errors go through the SDK's user interaction when SDKManager provides it; otherwise
			// a message box titled with ModuleID is shown.
			SDKTYPELIBLib.ISDKUserInteraction sdkui = SDKManager as SDKTYPELIBLib.ISDKUserInteraction;
			if(sdkui != null)
			{
				sdkui.ErrorMessage(this.ModuleID,text);
			}
			else
			{
				MessageBox.Show(text,ModuleID);
			}

		}

		#endregion

		#region IBaseVariableWriter Members

		public bool WriteVariable(enumDataset dataset, string displayname,
			string variablename, object newvalue)
		{
			return WriteVariable(dataset,displayname,variablename,newvalue,null);
		}

		public bool WriteVariable(enumDataset dataset, string displayname, string variablename, object newvalue, SDKTYPELIBLib.ISDKAsyncStatus status)
		{
			bool success = false;

			if(SDKManager != null)
			{
				// Only Online maps to the online device; any other dataset is written offline.
				SDKTYPELIBLib.enumSDKAccessType accesstype = dataset == enumDataset.Online ? SDKTYPELIBLib.enumSDKAccessType.OnlineDevice : SDKTYPELIBLib.enumSDKAccessType.OfflineDevice;
				try
				{
					SDKTYPELIBLib.ISDKDDObjectID menuid = null;

					success = true;
					// With an empty display name no menu is resolved, and the variable is executed
					// with a null menu and no menu enter or exit calls.
					if(displayname != "")
					{
						menuid = SDKManager.GetObjectID(accesstype,displayname);
						// A display name that cannot be resolved fails the write before the
						// variable is looked up.
						success = (menuid != null);
					}

					if(success)
					{
						SDKTYPELIBLib.ISDKDDObjectID variableid = SDKManager.GetObjectID(accesstype,variablename);

						// success stays true when the variable ID or SDKProcessing is missing, so
						// the call returns true without writing.
						if((variableid != null) && (SDKProcessing != null))
						{
							if(menuid != null)
							{
								SDKProcessing.StartMenu(menuid,null);
								SDKProcessing.EnterMenuObject(menuid,variableid,null);
							}
							try
							{
								SDKProcessing.ExecuteMenuObject(menuid,variableid,newvalue,status);
							}
							finally
							{
								// The exit calls run in finally, pairing every StartMenu and
								// EnterMenuObject even when the execution throws.
								if(menuid != null)
								{
									SDKProcessing.ExitMenuObject(menuid,variableid,null);
									SDKProcessing.ExitMenu(menuid,null);
								}
							}
						}
					}
				}
				catch
				{
					// Any exception from the SDK turns into a false result instead of reaching the
					// caller.
					success = false;
				}
			}

			return success;
		}

		#endregion

		public virtual void OnChanged(object sender, bool changed)
		{

		}

		protected virtual void OnShowDisplay(string displayname)
		{

		}

		protected virtual void OnDiscardUnsavedChanges(bool success)
		{

		}
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			
			//if the display handling is active, each registered display gets deactivated 
			//right after the control is being loaded
			if(this.m_HandleDisplays)
			{
				// Only direct children are hidden here, unlike MakeInvisible, which walks the
				// whole tree.
				foreach(Control displaycontrol in this.Controls)
				{
					if(displaycontrol is BaseDisplayControl)
					{
						displaycontrol.Visible = false;
					}
				}
			}

		}
		protected override void OnConnectionStateChange(bool connected)
		{
			OnConnectionStateChange(this,connected);
			// Children are notified before the base class; for language changes the order is the
			// other way round.
			base.OnConnectionStateChange (connected);
		}
		protected override void OnLangIDChange(string strNewLangId)
		{
			base.OnLangIDChange (strNewLangId);
			OnLangIDChange(this,strNewLangId);
		}
		private bool WriteValues(Control pctrl)
		{
			bool allwritessuccessful = true;
			foreach(Control ctrl in pctrl.Controls)
			{
				if(ctrl is IBaseVariable)
				{
					if(!((IBaseVariable)ctrl).WriteValue())
					{
						allwritessuccessful = false;
					}
				}
				else if(ctrl is BaseDisplayControl)
				{
					// A display control writes its own values and is then walked again by the
					// recursive call below.
					if(!((BaseDisplayControl)ctrl).WriteValues())
					{
						allwritessuccessful = false;
					}
				}
				// Failures never stop the walk; every control is asked to write and one failure
				// makes the overall result false.
				if(!WriteValues(ctrl))
				{
					allwritessuccessful = false;
				}
			}
			return allwritessuccessful;
		}

		private void ValidateValues(Control pctrl, UIDataItem erroritem)
		{
			foreach(Control ctrl in pctrl.Controls)
			{
				if(ctrl is IBaseVariable)
				{
					// A true result from ValidateVariable means a result is expected on the error
					// item, which this loop waits for.
					if(((IBaseVariable)ctrl).ValidateVariable())
					{
						if(erroritem != null)
						{
							string myvariable = ((IBaseVariable)ctrl).VariableName;
							DateTime waituntil = DateTime.Now;
							// Message pumping with Application.DoEvents lets UIDatatItem_Update
							// set m_LastErrorVariable; after 3000 ms without the name appearing
							// the validation counts as failed.
							while(m_LastErrorVariable != myvariable)
							{
								TimeSpan ts = (DateTime.Now - waituntil);
								if(ts.TotalMilliseconds >= 3000)
								{
									m_LastErrorFail = true;
									break;
								}
								Application.DoEvents();									
							}
						}
					}
					// The first failure ends the walk, so controls after it are not validated.
					if(m_LastErrorFail)
					{
						return;
					}
				}
				ValidateValues(ctrl,erroritem);
				if(m_LastErrorFail)
				{
					return;
				}
			}

		}

		private bool DiscardUnsavedChanges(Control pctrl)
		{
			bool ret = false;
			foreach(Control ctrl in pctrl.Controls)
			{
				if(ctrl is IBaseVariable)
				{
					if(((IBaseVariable)ctrl).DiscardUnsavedChanges())
					{
						ret = true;
					}
				}
				else if(ctrl is BaseDisplayControl)
				{
					if(((BaseDisplayControl)ctrl).DiscardUsavedChanges())
					{
						ret = true;
					}
				}
				if(DiscardUnsavedChanges(ctrl))
				{
					ret = true;
				}
			}
			return ret;
		}

		private bool GetCurrentValue(Control pctrl, string variablename, ref object value)
		{
			bool ret = false;
			foreach(Control ctrl in pctrl.Controls)
			{
				if(ctrl is IBaseVariable)
				{
					bool match = (((IBaseVariable)ctrl).VariableName == variablename);
					// Labels match only when they display the value, so a caption label bound to
					// the same variable is skipped.
					if(match && ctrl is BaseLabel)
					{
						match = ((BaseLabel)ctrl).LabelType == EnumBaseLabelType.Value;
					}
					if(match && ((IBaseVariable)ctrl).GetValue(ref value))
					{
						ret = true;
						// The search is depth first and stops at the first control that returns a
						// value.
						break;
					}
				}
				else if(ctrl is BaseDisplayControl)
				{
					if(((BaseDisplayControl)ctrl).GetCurrentValue(variablename,ref value))
					{
						ret = true;
						break;
					}
				}
				if(GetCurrentValue(ctrl,variablename,ref value))
				{
					ret = true;
					break;
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Each manager receives this container, which it can use as display manager and variable
		/// writer.
		/// </summary>
		private void InitControls(Control ctrlcontainer)
		{
			foreach(Control ctrl in ctrlcontainer.Controls)
			{
				if(ctrl is IBaseVariableManager)
				{
					((IBaseVariableManager)ctrl).InitializeControl(this);
				}
				InitControls(ctrl);
			}
		}

		private void OnConnectionStateChange(Control ctrlcontainer, bool connected)
		{
			foreach(Control ctrl in ctrlcontainer.Controls)
			{
				if(ctrl is IBaseVariableManager2)
				{
					((IBaseVariableManager2)ctrl).OnConnectionStatusChange(connected);
				}
				OnConnectionStateChange(ctrl,connected);
			}

		}

		private void OnLangIDChange(Control ctrlcontainer, string languageid)
		{
			foreach(Control ctrl in ctrlcontainer.Controls)
			{
				if(ctrl is IBaseVariableManager2)
				{
					((IBaseVariableManager2)ctrl).OnLanguageIdChange(languageid);
				}
				OnLangIDChange(ctrl,languageid);
			}
		}
		[DefaultValue("")]
		public string VariableKeyEnterTooltip
		{
			get
			{
				return m_KeyEnterTooltipVariable;
			}
			set
			{
				m_KeyEnterTooltipVariable = value;
			}
		}

		[DefaultValue("")]
		public string VariableHelpfile
		{
			get
			{
				return m_HelpfileVariable;
			}
			set
			{
				m_HelpfileVariable = value;
			}
		}
		#region IBaseVariableManager2 Members

		public string LanguageId
		{
			get
			{
				return this.CurrentLanguageId;
			}
		}

		public bool Connected
		{
			get
			{
				return (this.CurrentConnectionState != SDKTYPELIBLib.enumSDKConnectionState.Offline);
			}
		}
		#endregion

		private void UIDatatItem_Update(UIDataItem item, enumVarAttribute attribute)
		{
			// Updates arriving after disposal are dropped, and calls from other threads are
			// re-queued onto the UI thread with BeginInvoke.
			if(!this.IsDisposed)
			{
				if(InvokeRequired)
				{
					BeginInvoke(new General.Action<UIDataItem,enumVarAttribute>(UIDatatItem_Update),new object[]{item,attribute});
					return;
				}
		
				// Routing is by variable name, with the tooltip variable checked first; any other
				// variable is treated as the error item from ValidateValues.
				if(item.VariableName == m_KeyEnterTooltipVariable)
				{
					switch(attribute)
					{
						case enumVarAttribute.Label:
							m_KeyEnterTooltipText = item.Label;
							break;
					}
				}
				else if(item.VariableName == m_HelpfileVariable)
				{
					switch(attribute)
					{
						case enumVarAttribute.Value:
							// The value becomes the help file path that ShowHelp uses.
							m_HelpfileName = item.Value.ToString();
							break;
					}
				}
				else
				{
					switch(attribute)
					{
						case enumVarAttribute.Value:
							string values = item.Value.ToString();
							if(values != m_LastErrorValue) // only handle new changes
							{
								m_LastErrorValue = values;
								// Whatever NextString returns becomes the variable the result
								// belongs to, and the text it leaves in values decides success.
								m_LastErrorVariable = CToolFunctions.NextString(ref values,":");
								// Only a remainder of exactly "+" counts as success; for "Var1:+"
								// this would require NextString to leave "+", and any other
								// remainder marks the validation as failed.
								m_LastErrorFail = values != "+";
							}
							break;
					}
				}
			}
		}
	}
}
