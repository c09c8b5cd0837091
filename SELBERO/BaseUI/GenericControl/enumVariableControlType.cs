/*
 * Names the kinds of control a variable can be shown in. The names after NumericUpDown are
 * aliases, so Combo and ComboBoxRight map to Label, not to ComboBox.
 */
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
        NumericUpDown,
        STRING = TextBox,
        Value = TextBox,
        LabelUnitsLabel = TextBox,
        Combo = Label,
        Enum = ComboBox,
        StateComboBox = ComboBox,
        LabelEnumItemEnumItem = ComboBox,
        ComboBoxRight = Label
    }
}
