/*
 * Describes one entry shown on a tile: a variable in a given dataset, with its label, value, unit
 * and visibility, and for enumerated values a table that maps raw values to texts. Initialize
 * registers the variable with the display manager once and requests only the attributes the value
 * type needs. Each incoming attribute update is stored. Where the value, the enum table or the
 * unit changed, DisplayValue is rebuilt, and ItemUpdated tells the owner that the entry changed.
 */
using System;
using System.Collections.Generic;
using SELBERO.BaseUI;
using SELBERO.BaseUI.Classes;

namespace SELBERO.PF.BaseUi.Classes
{
    /// <summary>
    /// A flag combination describing which parts of a tile entry are shown; ValueEnum is 3, so it
    /// contains the Value bit, and the tivt names are aliases for Value and ValueEnum.
    /// </summary>
    [Flags]
    public enum enumTileItemValueType
    {
        None = 0,
        Value = 1,
        ValueEnum = 1 + 2, 
        Label = 4,
        Unit = 8,
        tivtValue = Value,
        tivtPictureValuemapping = ValueEnum,
    }

    public class clsTileDescriptionItem
    {
        #region Constructors (1)

        public clsTileDescriptionItem(enumDataset dataset, string variablename, enumTileItemValueType labelvaluetype, bool showtitlelabel = true, int columnwidth = 100)
        {
            Dataset = dataset;
            VariableName = variablename;
            LabelValueType = labelvaluetype;
            ShowTitleLabel = showtitlelabel;
            ColumnWidth = columnwidth;
        }

        #endregion Constructors

        #region Properties (8)

        public int ColumnWidth
        {
            get; set;
        }

        public string DisplayValue
        {
            get; private set;
        } = "";

        public enumDataset Dataset
        {
            get; private set;
        }

        public Dictionary<string, string> EnumItemList
        {
            get; private set;
        } = new Dictionary<string, string>();

        public bool IsVisible
        {
            get; private set;
        } = true;

        public enumTileItemValueType LabelValueType
        {
            get; private set;
        }

        public string Label
        {
            get;private set;
        } = "";

        public bool ShowTitleLabel
        {
            get; private set;
        } = true;

        public string Unit
        {
            get; private set;
        }

        public string Value
        {
            get; private set;
        } = "";

        public string VariableName
        {
            get; private set;
        }

        #endregion Properties

        #region Events (1)

        public event System.EventHandler ItemUpdated;

        #endregion Events

        #region Methods (3)

        // Private Methods (2)

        private void OnItemUpdated()
        {
            EventHandler handler = this.ItemUpdated;
            if(handler!=null)
            {
                handler(this, new EventArgs());
            }
        }

        private void UIDatatItem_Update(UIDataItem item, enumVarAttribute attribute)
        {
            switch (attribute)
            {
                case enumVarAttribute.Value:
                    // Compares string forms, so an update whose text is unchanged raises no event.
                    if (this.Value != item.Value.ToString())
                    {
                        this.Value = item.Value.ToString();
                        UpdateDisplayValue();
                        this.OnItemUpdated();
                    }
                    break;
                case enumVarAttribute.EnumItems:
                    // Parses text such as "0=Off|1=On" into 0→Off and 1→On. Only the first '='
                    // separates key from text, so "2=a=b" maps 2 to "a=b". A segment without '='
                    // maps to an empty text, and a repeated key keeps its last text. Unlike the
                    // other cases, this one raises ItemUpdated on every update.
                    this.EnumItemList.Clear();
                    string[] split = item.EnumItems.Split('|');
                    foreach (string str in split)
                    {
                        string[] kv = str.Split('=');
                        string s = "";
                        for (int i = 1; i < kv.Length; i++)
                        {
                            s += (s != "" ? "=" : "") + kv[i];
                        }

                        this.EnumItemList[kv[0]] = s;
                    }
                    UpdateDisplayValue();
                    this.OnItemUpdated();
                    break;
                case enumVarAttribute.IsVisible:
                    if (this.IsVisible != item.IsVisible)
                    {
                        this.IsVisible = item.IsVisible;
                        this.OnItemUpdated();
                    }
                    break;
                case enumVarAttribute.Label:
                    if (this.Label != item.Label)
                    {
                        this.Label = item.Label;
                        this.OnItemUpdated();
                    }                    
                    break;
                case enumVarAttribute.Unit:
                    if (this.Unit != item.Unit)
                    {
                        this.Unit = item.Unit;
                        UpdateDisplayValue();
                        this.OnItemUpdated();
                    }                    
                    break;
                default:
                    break;
            }
        }

        private void UpdateDisplayValue()
        {
            // Starts from the raw value and replaces it with the enum text only when a mapping
            // exists, so unknown raw values are shown unchanged; with Unit set, a value "5" and
            // unit "mm" give "5 mm".
            this.DisplayValue = this.Value;
            // Any bit of ValueEnum passes this test, including the Value bit on its own.
            if ((this.LabelValueType & enumTileItemValueType.ValueEnum) != 0)
            {
                if (this.EnumItemList.ContainsKey(this.Value))
                {
                    this.DisplayValue = this.EnumItemList[this.Value];
                }
            }
            if ((this.LabelValueType & enumTileItemValueType.Unit) != 0)
            {
                this.DisplayValue += " " + this.Unit;
            }
        }

        // Public Methods (1)

        public void Initialize(IBaseDisplayManager displaymanager)
        {
            // The guard ensures the variable is registered at most once, however often Initialize
            // is called.
            if (!this.m_Initialized)
            {
                this.m_Initialized = true;

                // Label, Value and IsVisible are always requested; EnumItems and Unit are added
                // only when all bits of their flag are set in LabelValueType.
                List<enumVarAttribute> attr = new List<enumVarAttribute>();
                attr.Add(enumVarAttribute.Label);
                attr.Add(enumVarAttribute.Value);
                attr.Add(enumVarAttribute.IsVisible);
                if ((this.LabelValueType & enumTileItemValueType.ValueEnum) == enumTileItemValueType.ValueEnum)
                {
                    attr.Add(enumVarAttribute.EnumItems);
                }
                if ((this.LabelValueType & enumTileItemValueType.Unit) == enumTileItemValueType.Unit)
                {
                    attr.Add(enumVarAttribute.Unit);
                }

                displaymanager.AddUIDataItem(this.Dataset, VariableName, "GLOBAL", UIDatatItem_Update, attr.ToArray());
            }
        }

        #endregion Methods

        #region Fields (1)

        private bool m_Initialized = false;

        #endregion Fields
    }
}
