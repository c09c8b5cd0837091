/*
 * Value-entry control whose write and validation variables are fixed to the DTM's write-value and
 * validate-variable names. It shows only the validation status and never the to-be-written state.
 */
using System.ComponentModel;
using System.Windows.Forms;
using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.VIM3.Dtm;

namespace SELBERO.PF.VIM3.UI.Controls
{
    class ctrlDTMVariableControl : ctrlVariableControl
    {
        public ctrlDTMVariableControl()
        {
            base.WriteVariableName = VAR.VarWriteValue.ToString();
            base.ValidationVariableName = VAR.VarValidateVariable.ToString();
            ShowToBeWrittenState = false;
            StatusVisible = enumStatusVisibilty.Validation;
        }
        /// <summary>
        /// This and WriteVariableName hide the base properties behind getter-only versions that are
        /// absent from the designer and never serialized. The names set in the constructor
        /// therefore cannot be changed through this type.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [BrowsableAttribute(false)]
        public new string ValidationVariableName
        {
            get { return base.ValidationVariableName; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [BrowsableAttribute(false)]
        public new string WriteVariableName
        {
            get { return base.WriteVariableName; }
        }
    }
}
