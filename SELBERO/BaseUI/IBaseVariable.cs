/*
 * Contract for a control bound to one variable of a dataset, covering reading, setting,
 * validating, writing and discarding its value and raising change events.
 */
using SELBERO.BaseUI.Interfaces;


namespace SELBERO.BaseUI
{
    [System.Runtime.InteropServices.ComVisible(false)]
	public interface IBaseVariable
	{
		string VariableName { get; set; }
		enumDataset Dataset { get; set; }
        bool ShowToBeWrittenState { get; set; }
        enumLabelUsage LabelUsage { get; set; }
        enumWriteValueMode WriteValueMode { get; set; }
        bool WriteValue();
        bool UseValidity { get; set; }
        bool UseHandling { get; set; }
        enumHandling Handling { get; set; }
        bool DiscardUnsavedChanges();
        /// <summary>
        /// Success comes back as the bool, and the value comes back through the ref argument.
        /// </summary>
        bool GetValue(ref object value);
        bool SetValue(object value);
        bool ValidateVariable();
        event DelegateOnChanged OnChanged;
	}
}
