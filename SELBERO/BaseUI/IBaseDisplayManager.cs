/*
 * Contract a display host offers its controls: registering UI data items with change callbacks,
 * switching and closing displays, and writing, validating and discarding values. It also exposes a
 * job manager, tooltips, help, language and connection state.
 */
using SELBERO.BaseUI.Classes;
using System.Windows.Forms;
using CodeWrights.JobManager;
using SDKTYPELIBLib;
using SELBERO.BaseUI.General;
using SELBERO.Language;


namespace SELBERO.BaseUI
{
	/// <summary>
	/// Keeps this interface hidden from COM clients even when the assembly is COM-visible.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public interface IBaseDisplayManager
	{
		/// <summary>
		/// The callback receives the item and an attribute, and attributelist may be omitted
		/// because it is params.
		/// </summary>
		UIDataItem AddUIDataItem(enumDataset dataset, string variable, Action<UIDataItem, enumVarAttribute> updatecallback, params enumVarAttribute[] attributelist);
		UIDataItem AddUIDataItem(enumDataset dataset, string variable, string scope,  Action<UIDataItem, enumVarAttribute> updatecallback,  params enumVarAttribute[] attributelist);
		void AddUIDataItem(UIDataItem item);
		void RemoveUIDataItem(UIDataItem item);
        bool ShowDisplay(string displayname);
        string ActiveDisplay { get;}
		bool WriteValues();
        bool ValidateValues(string errorvariable);
		enumDataset Dataset {get; set;} 
        string WriteMenuName { get;}
        void SetWriteMenu(string menuname);
        clsJobManager JobManager { get;}
        bool CloseUI();
        bool StartMethod(string method);
        bool DiscardUnsavedChanges();
        /// <summary>
        /// The bool reports success, and value is passed by ref, so the caller must assign it
        /// before the call.
        /// </summary>
        bool GetCurrentValue(string variablename,  ref object value);
        enumWriteValueMode DefaultWriteValueMode { get; set; }
        void SetTooltip(Control control, string text);
        string KeyEnterTooltip { get; }
        ToolTip ToolTip { get;}
        void ShowErrorMessage(string text);
        bool ShowHelp(string helpcontextid);
        string LanguageId { get;}
        bool Connected {get;}
        DianavLoc DianavLoc {get;}
    }
}
