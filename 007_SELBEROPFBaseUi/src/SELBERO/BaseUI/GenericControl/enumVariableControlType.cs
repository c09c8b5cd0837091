namespace SELBERO.BaseUI.GenericControl
{
    public enum enumVariableControlType
    {
        None,
        TextBox,
        ComboBox,
        Label,
        Button,
        MultilineTextBox,
        CheckBox,
        LinkLabel,
        NumericUpDown
    }
}
