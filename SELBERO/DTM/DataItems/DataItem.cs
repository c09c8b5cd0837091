/*
 * Wraps one business-object variable: settings made before the backing offline and online data
 * objects exist are stored in fields, then pushed into those objects when CreateGenericDataObject
 * runs. Communication set and release switch the objects' read-only handling according to the
 * ReadOnlyOffline and ReadOnlyOnline modes, and release can reset values to their defaults. Change
 * notifications from the business object go through OnGenericDataObjectChanged into virtual hooks
 * and then events. DataItem<T> adds typed casts. The subclasses are action items that run a
 * business-object operation when the UI writes them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CWGenericBase;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.Dtm;
using SELBERO.DTM.General;
using Jigfdt.Fdt100;

namespace SELBERO.DTM.DataItems
{
    public abstract class DataItem
    {
        #region members
        /// <summary>
        /// Kept here so a unit set before creation can be passed to the data object's constructor.
        /// </summary>
        private string m_Unit = "";
        
        /// <summary>
        /// Starts true and is pushed to both data objects at creation through the IsVisible setter.
        /// </summary>
        private bool m_IsVisible = true;
        /// <summary>
        /// Holds valid enums given before creation; stays null if none were given.
        /// </summary>
        private List<int> m_InitialValidEnums;
        enumReadOnlyHandling m_ReadOnlyOffline = enumReadOnlyHandling.ReadWrite;
        /// <summary>
        /// Under the handling rules below, the default online mode leaves the online object
        /// read-only when it is created and after release, and writable while communication is set.
        /// </summary>
        enumReadOnlyHandling m_ReadOnlyOnline = enumReadOnlyHandling.ReadOnlyOffline;
        /// <summary>
        /// Null means no factor was set; the getter then returns 1.0.
        /// </summary>
        private float? m_DefaultScaleFactor = null;

        #endregion

        #region properties

        /// <summary>
        /// This set of Application Domain ID defined the access right for reading or writing
        /// the item instrumentation of the DD (.ddp) are defining the available Application Domain IDs.
        /// </summary>
        public string ApplicationDomain { get; set; } = "";

        public enumExtensionVariable ExtensionVariable { get; set; } = enumExtensionVariable.None;

        /// <summary>
        /// It is sometimes required, that certain data items are not reset to default but to a
        /// variable dependent value. To be able to differentiate between the standard default reset 
        /// and the additional default reset of such data items, it can be set to false here.
        /// Default is true
        /// </summary>
        public bool SupportResetToDefault { get; set; } = true;
        /// <summary>
        /// Semantic ID according to the respective protocol specification To identify e.g. an IO-Link parameter in the
        /// parameter tree when exporting data to the cloud
        /// </summary>
        public string SemanticId { get; set; } = "";
        


        /// <summary>
        /// If set to true the online value is set to defaultvalueonline if communication is released.
        /// Default is true
        /// </summary>
        public bool ResetOnlineValueOnDisconnect { get; set; } = true;

        #endregion

        public DataItem(int id, string varname, Object defaultvalue, bool ispersistent, Object defaultvalueonline)
        {
            DefaultValueObject = defaultvalue;
            DefaultValueOnlineObject = defaultvalueonline;
            Id = id;
            IsPersistent = ispersistent;
            Name = varname;
            // Starts equal to ispersistent; it can be changed later on its own.
            SupportExternalDefaultValue = ispersistent;
        }

        public DataItem(Enum enumitem, Object defaultvalue, bool ispersistent, Object defaultvalueonline)
        {
            DefaultValueObject = defaultvalue;
            DefaultValueOnlineObject = defaultvalueonline;
            // Id is the enum's integer value and Name its member name, so a member Level = 7 gives
            // Id 7 and Name "Level".
            Id = Convert.ToInt32(enumitem);
            IsPersistent = ispersistent;
            Name = enumitem.ToString();
            SupportExternalDefaultValue = ispersistent;

        }

        /// <summary>
        /// Default value for >0 for float e.g after SetDevice command 
        /// </summary>
        public float DefaultScaleFactor
        {
            // With nothing set this returns 1.0; after setting 2.0 it returns 2.0 and
            // IsDefaultScaleFactorSet becomes true, even if the value set is 1.0.
            get { if (m_DefaultScaleFactor.HasValue) { return m_DefaultScaleFactor.Value; } else { return 1.0f; } }
            set { m_DefaultScaleFactor = value;}
        }

        public bool IsDefaultScaleFactorSet
        {
            // SetDefaultValue checks this to decide whether to scale parsed floats.
            get { return m_DefaultScaleFactor.HasValue;  }
        }

        /// <summary>
        /// Replaced by SetDefaultValue and written back to the offline value on release when
        /// ResetOfflineValueOnDisconnect is true.
        /// </summary>
        public Object DefaultValueObject { get; private set; }
        public Object DefaultValueOnlineObject { get; private set; }

        /// <summary>
        /// Both are null until CreateGenericDataObject runs; the online one stays null when the
        /// business object has no online variables.
        /// </summary>
        internal CWGenericDataType GenericDataObject { get; private set; }
        internal CWGenericDataType GenericDataObjectOnline { get; private set; }
        /// <summary>
        /// Reading gives false before creation; writing needs the object to exist, where true marks
        /// it MODIFIED and false marks it IS_VALID.
        /// </summary>
        public bool HasToBeWritten
        {
            get
            {
                return GenericDataObject?.Status == CWBaseDefinitions.OBJECT_STATUS.MODIFIED;
            }


            set
            {
                GenericDataObject.Status = value ? CWBaseDefinitions.OBJECT_STATUS.MODIFIED : CWBaseDefinitions.OBJECT_STATUS.IS_VALID;
            }
        }

        public int Id { get; private set; }

        /// <summary>
        /// All variables which are downloaded to the device should be marked as device variables
        /// </summary>
        public bool IsDeviceVariable { get; set; }


        /// <summary>
        /// Device variables, which are not allowed to be modified at the moment e.g. Pressure if external input is active
        /// </summary>
        public virtual bool IsValidForDeviceWrite => true;


        /// <summary>
        /// Read only at creation to choose PERSISTENT or NONPERSISTENT; a later change does not
        /// affect an object already created.
        /// </summary>
        public bool IsPersistent { get; set; }

        /// <summary>
        /// Visibility is mirrored into the Validity of both data objects, where they exist.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return m_IsVisible;
            }
            set
            {
                m_IsVisible = value;
                if (GenericDataObject != null)
                {
                    GenericDataObject.Validity = m_IsVisible;
                }
                if (GenericDataObjectOnline != null)
                {
                    GenericDataObjectOnline.Validity = m_IsVisible;
                }
            }
        }

        /// <summary>
        /// Enabled means HANDLING; before creation the getter gives false and the setter does
        /// nothing. The setter leaves ReadOnlyOffline unchanged, so the next communication set or
        /// release can override it.
        /// </summary>
        public bool IsEnabledOffline
        {
            get
            {
                bool val = false;
                if (GenericDataObject != null)
                {
                    val = GenericDataObject.Handling == CWBaseDefinitions.HANDLING.HANDLING;
                }
                return val;
            }
            set
            {
                if (GenericDataObject != null)
                {
                    if (value == true)
                    {
                        GenericDataObject.Handling = CWBaseDefinitions.HANDLING.HANDLING;
                    }
                    else
                    {
                        GenericDataObject.Handling = CWBaseDefinitions.HANDLING.READONLY;
                    }
                }
            }
        }

        public bool IsEnabledOnline
        {
            get
            {
                bool val = false;
                if (GenericDataObjectOnline != null)
                {
                    val = GenericDataObjectOnline.Handling == CWBaseDefinitions.HANDLING.HANDLING;
                }
                return val;
            }
            set
            {
                if (GenericDataObjectOnline != null)
                {
                    if (value == true)
                    {
                        GenericDataObjectOnline.Handling = CWBaseDefinitions.HANDLING.HANDLING;
                    }
                    else
                    {
                        GenericDataObjectOnline.Handling = CWBaseDefinitions.HANDLING.READONLY;
                    }
                }
            }
        }

        public enumReadOnlyHandling ReadOnlyOffline
        {
            get
            {
                return m_ReadOnlyOffline;
            }
            set
            {
                // The field is stored even before creation, so CreateGenericDataObject can apply
                // it later.
                m_ReadOnlyOffline = value;
                if( GenericDataObject != null)
                {
                    // Applies the disconnected state: ReadOnly and ReadOnlyOffline make the object
                    // read-only, and any other mode, such as ReadWrite or ReadOnlyOnline, makes it
                    // writable.
                    if (value == enumReadOnlyHandling.ReadOnly || value == enumReadOnlyHandling.ReadOnlyOffline)
                    {
                        GenericDataObject.Handling = CWBaseDefinitions.HANDLING.READONLY;
                    }
                    else
                    {
                        GenericDataObject.Handling = CWBaseDefinitions.HANDLING.HANDLING;
                    }
                }
            }
        }

        public enumReadOnlyHandling ReadOnlyOnline
        {
            get
            {
                return m_ReadOnlyOnline;
            }
            set
            {
                m_ReadOnlyOnline = value;
                if( GenericDataObjectOnline != null)
                {
                    // Same mapping as ReadOnlyOffline, applied to the online object.
                    if (value == enumReadOnlyHandling.ReadOnly || value == enumReadOnlyHandling.ReadOnlyOffline)
                    {
                        GenericDataObjectOnline.Handling = CWBaseDefinitions.HANDLING.READONLY;
                    }
                    else
                    {
                        GenericDataObjectOnline.Handling = CWBaseDefinitions.HANDLING.HANDLING;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the default access of the single BusinessObject variable. This value can be set when the BusinessObject are created to get a default value for a variable different to None
        /// Default: None
        /// </summary>
        public enumSingleDataAccess SingleDataAccess { get; set; }

        /// <summary>
        /// Sets the default access of the single BusinessObject variable used on device side. This value can be set when the BusinessObject are created to get a default value for a variable different to None
        /// Default: None
        /// </summary>
        public enumSingleDataAccess SingleDeviceDataAccess { get; set; }

        public bool SupportExternalDefaultValue { get; set; }

        public string Name { get; internal set; }
        /// <summary>
        /// If true the offline value is set to initial value if communication is released.
        /// Default is false
        /// </summary>
        public bool ResetOfflineValueOnDisconnect { get; set; }

        /// <summary>
        /// The setter updates the field and, once the object exists, the object's unit too.
        /// </summary>
        public string Unit
        {
            get
            {
                return m_Unit;
            }
            set
            {
                m_Unit = value;
                if (GenericDataObject != null)
                {
                    GenericDataObject.Unit = value;
                }
            }
        }

        /// <summary>
        /// No null check, so this needs CreateGenericDataObject to have run first.
        /// </summary>
        public object ValueObject
        {
            get
            {
                return GenericDataObject.Value;
            }
            set
            {
                GenericDataObject.Value = value;
            }
        }

        /// <summary>
        /// Returns null and ignores writes when there is no online object.
        /// </summary>
        public object ValueObjectOnline
        {
            get
            {
                if (GenericDataObjectOnline != null)
                {
                    return GenericDataObjectOnline.Value;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (GenericDataObjectOnline != null)
                {
                    GenericDataObjectOnline.Value = value;
                }
            }
        }

        /// <summary>
        /// Value expression for export to hand held tools
        /// By default this property calls ValueString
        /// </summary>
        public virtual string ExportValueString
        {
            get
            {
                return ValueString;
            }
            set
            {
                ValueString = value;
            }
        }

        /// <summary>
        /// Floats use the invariant culture, so 1.5 reads as "1.5" whatever the UI culture; other
        /// types use the object's String form; before creation the result is "".
        /// </summary>
        public virtual string ValueString
        {
            get
            {
                var val = "";
                if (GenericDataObject != null)
                {
                    if (GenericDataObject.DataType == CWBaseDefinitions.DATATYPES.FLOATVAR)
                    {
                        val = GenericDataObject.Float.ToString(CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        val = GenericDataObject.String;
                    }
                }
                return val;
            }
            // For float items, text that fails to convert, such as "abc", is ignored and leaves
            // the value unchanged; other types get the string as it is. The setter needs the
            // object to exist.
            set
            {
                if (GenericDataObject.DataType == CWBaseDefinitions.DATATYPES.FLOATVAR)
                {
                    try
                    {
                        GenericDataObject.Value = Convert.ToSingle(value, CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    GenericDataObject.Value = value;
                }
            }
        }

        /// <summary>
        /// Two bytes in the order HighByte, LowByte, the same order GetValueWord reads back through
        /// MakeWord.
        /// </summary>
        protected byte[] GetBytes(int value)
        {
            byte[] response = new byte[2];
            response[0] = ToolFunctions.HighByte(value);
            response[1] = ToolFunctions.LowByte(value);
            return response;
        }

        protected byte[] GetBytes(byte value)
        {
            byte[] response = new byte[1];
            response[0] = value;
            return response;
        }

        /// <summary>
        /// Null or empty input gives 0; only the first byte is read.
        /// </summary>
        protected int GetValueByte(byte[] response)
        {
            int val = 0;
            if (response != null)
            {
                if (response.Length >= 1)
                {
                    val = response[0];
                }
            }
            return val;
        }

        /// <summary>
        /// Needs startindex + 2 bytes; a 3-byte array with startindex 2 gives 0 because 3 &lt; 4.
        /// </summary>
        protected int GetValueWord(byte[] response, int startindex = 0)
        {
            int val = 0;
            if (response != null)
            {
                if (response.Length >= startindex + 2)
                {
                    val = ToolFunctions.MakeWord(response[startindex], response[startindex + 1]);
                }
            }
            return val;
        }

        /// <summary>
        /// Must run exactly once; a second call throws. The offline object is registered with the
        /// business object under Id along with the change callback. The online object, if
        /// supported, is fetched from the ONLINE dataset by the same Id. Stored settings are then
        /// reapplied, and OnInitialized runs last so subclasses see fully set-up objects.
        /// </summary>
        internal void CreateGenericDataObject(BaseBo bo)
        {
            if (GenericDataObject != null)
            {
                throw new Exception("GenericDataObject " + Name + " already created");
            }
            GenericDataObject = new CWGenericDataType(Name, DefaultValueObject, Unit, (IsPersistent) ? CWBaseDefinitions.PERSISTENT.PERSISTENT : CWBaseDefinitions.PERSISTENT.NONPERSISTENT);
            bo.AddObject(Id, GenericDataObject, OnGenericDataObjectChanged);
            if (bo.SupportOnlineVariables)
            {
                // Taken from the business object's ONLINE dataset rather than built here.
                GenericDataObjectOnline = bo.GetObject(CWBaseDefinitions.DATASET.ONLINE, Id);
                if (DefaultValueOnlineObject != null)
                {
                    // A null online default is skipped here, so the online object keeps whatever
                    // value it already had.
                    GenericDataObjectOnline.Value = DefaultValueOnlineObject;
                }
            }
            // Assigning the fields back through their setters pushes the stored settings into the
            // objects that now exist.
            IsVisible = m_IsVisible;
            ReadOnlyOffline = m_ReadOnlyOffline;
            ReadOnlyOnline = m_ReadOnlyOnline;
            if (m_InitialValidEnums != null)
            {
                // Pending enums are applied once; later calls to SetValidEnums go straight to the
                // object.
                GenericDataObject.SetValidEnums(m_InitialValidEnums.ToArray());
            }

            OnInitialized();
        }

        /// <summary>
        /// On connect, ReadOnlyOnline makes the object read-only and ReadOnlyOffline makes it
        /// writable; ReadOnly and ReadWrite keep the handling the setter gave them.
        /// </summary>
        public virtual void OnCommunicationSet()
        {
            if (GenericDataObject != null)
            {
                if (ReadOnlyOffline == enumReadOnlyHandling.ReadOnlyOnline)
                {
                    GenericDataObject.Handling = CWBaseDefinitions.HANDLING.READONLY;
                }
                else if (ReadOnlyOffline == enumReadOnlyHandling.ReadOnlyOffline)
                {
                    GenericDataObject.Handling = CWBaseDefinitions.HANDLING.HANDLING;
                }
            }
            if( GenericDataObjectOnline != null)
            {
                if (ReadOnlyOnline == enumReadOnlyHandling.ReadOnlyOnline)
                {
                    GenericDataObjectOnline.Handling = CWBaseDefinitions.HANDLING.READONLY;
                }
                else if (ReadOnlyOnline == enumReadOnlyHandling.ReadOnlyOffline)
                {
                    GenericDataObjectOnline.Handling = CWBaseDefinitions.HANDLING.HANDLING;
                }
            }
        }

        /// <summary>
        /// Reverses OnCommunicationSet, then resets values if asked: offline only when
        /// ResetOfflineValueOnDisconnect is set (default false), online when
        /// ResetOnlineValueOnDisconnect is set (default true).
        /// </summary>
        public virtual void OnCommunicationReleased()
        {
            if(GenericDataObject != null)
            {
                if (ReadOnlyOffline == enumReadOnlyHandling.ReadOnlyOnline)
                {
                    GenericDataObject.Handling = CWBaseDefinitions.HANDLING.HANDLING;
                }
                else if (ReadOnlyOffline == enumReadOnlyHandling.ReadOnlyOffline)
                {
                    GenericDataObject.Handling = CWBaseDefinitions.HANDLING.READONLY;
                }
                if (ResetOfflineValueOnDisconnect)
                {
                    ValueObject = DefaultValueObject;
                }
            }

            if(GenericDataObjectOnline != null)
            {
                if (ReadOnlyOnline == enumReadOnlyHandling.ReadOnlyOnline)
                {
                    GenericDataObjectOnline.Handling = CWBaseDefinitions.HANDLING.HANDLING;
                }
                else if (ReadOnlyOnline == enumReadOnlyHandling.ReadOnlyOffline)
                {
                    GenericDataObjectOnline.Handling = CWBaseDefinitions.HANDLING.READONLY;
                }

                if (ResetOnlineValueOnDisconnect)
                {
                    // Writes the online default even when it is null, unlike creation, which skips
                    // a null default.
                    ValueObjectOnline = DefaultValueOnlineObject;
                }
            }
        }

        /// <summary>
        /// Any data set other than OFFLINE is treated as online; in each branch the virtual hook
        /// runs before the event is raised.
        /// </summary>
        private void OnGenericDataObjectChanged(CWGenericDataType dataobject)
        {
            if (dataobject.DataSet == CWBaseDefinitions.DATASET.OFFLINE)
            {
                // Passes false because this path is a live change, not a load from persistent
                // data.
                OnItemChanged(false);
                OfflineItemChanged?.Invoke(this);
            }
            else
            {
                OnOnlineItemChanged();
                OnlineItemChanged?.Invoke(this);
            }
        }

        public event Action<DataItem> OfflineItemChanged;
        public event Action<DataItem> OnlineItemChanged;

        protected virtual void OnInitialized()
        {

        }

        public virtual void OnItemChanged(bool frompersistentdata)
        {

        }

        public virtual void OnOnlineItemChanged()
        {

        }

        /// <summary>
        /// Called when items are modified by direct writing in the UI
        /// </summary>
        public virtual void OnUIItemChanged()
        {

        }

        public virtual bool PrepareToReleaseCommunication()
        {
            // The base always allows release; overrides can return false to refuse.
            return true;
        }

        /// <summary>
        /// Strings are parsed into the item's data type, and floats are scaled if a factor is set:
        /// "2.5" with factor 2.0 gives 5.0, and without a factor it stays 2.5. Strings for other
        /// data types, and non-string values, are stored as they are. Both DefaultValueObject and
        /// the object's InitValue are updated, so the object must exist.
        /// </summary>
        public virtual void SetDefaultValue(object value)
        {
            if (value is string)
            {
                switch (GenericDataObject.DataType)
                {
                    case CWBaseDefinitions.DATATYPES.FLOATVAR:

                        value = ToolFunctions.ToUltraFloat((string)value);
                        if (IsDefaultScaleFactorSet)
                        {
                            value = DefaultScaleFactor * ((float)value);
                        }

                        break;
                    case CWBaseDefinitions.DATATYPES.INTVAR:
                        value = ToolFunctions.ToInt(((string)value));
                        break;
                    case CWBaseDefinitions.DATATYPES.BYTEVAR:
                        value = ToolFunctions.ToByte((string)value);
                        break;
                    case CWBaseDefinitions.DATATYPES.SHORTVAR:
                        value = ToolFunctions.ToShort((string)value);
                        break;
                    case CWBaseDefinitions.DATATYPES.SHORTVARU:
                        value = ToolFunctions.ToUShort((string)value);
                        break;
                }
            }
            DefaultValueObject = value;
            GenericDataObject.InitValue = value;
        }

        /// <summary>
        /// Store of several valid enums the variable can get before GenericDataItem is created
        /// </summary>
        /// <param name="validenums"></param>
        public void SetValidEnums(params int[] validenums)
        {
            // After creation the enums go straight to the object, even if null or empty; before
            // creation, null or empty input is ignored and a later call replaces the stored list.
            if (GenericDataObject != null)
            {
                GenericDataObject.SetValidEnums(validenums);
            }
            else if (validenums != null && validenums.Count() > 0)
            {
                m_InitialValidEnums = new List<int>(validenums);
            }
        }
    }

    /// <summary>
    /// Typed view over the base item; T must match the type actually stored. For a value type T,
    /// ValueOnline throws when there is no online object, because null cannot be cast to T.
    /// </summary>
    public class DataItem<T> : DataItem
    {
        #region constructors

        public DataItem(int id, string varname, T defaultvalue, bool ispersistent, T defaultvalueonline) : base(id, varname, defaultvalue, ispersistent, defaultvalueonline)
        {
        }

        /// <summary>
        /// These overloads use the offline default as the online default as well.
        /// </summary>
        public DataItem(int id, string varname, T defaultvalue, bool ispersistent = true) : base(id, varname, defaultvalue, ispersistent, defaultvalue)
        {
        }

        public DataItem(Enum enumitem, T defaultvalue, bool ispersistent = true):base(enumitem, defaultvalue, ispersistent, defaultvalue)
        {
        }

        public DataItem(Enum enumitem, T defaultvalue, bool ispersistent, T defaultvalueonline) : base(enumitem, defaultvalue, ispersistent, defaultvalueonline)
        {
        }
                
        #endregion

        public T DefaultValue
        {
            get
            {
                return (T)DefaultValueObject;
            }
        }

        public T DefaultValueOnline
        {
            get
            {
                return (T)DefaultValueOnlineObject;
            }
        }

        public T Value
        {
            get
            {
                return (T)ValueObject;
            }
            set
            {
                ValueObject = value;
            }
        }

        public T ValueOnline
        {
            get
            {
                return (T)ValueObjectOnline;
            }
            set
            {
                ValueObjectOnline = value;
            }
        }

        
    }


    /// <summary>
    /// Data item used to handle the application help
    /// </summary>
    public class DataItemHelpFileName : DataItem<string>
    {
        private BaseBo m_Bo;

        public DataItemHelpFileName(Enum enumitem, BaseBo bo) : base(enumitem, "", false) { m_Bo = bo; }

        protected override void OnInitialized()
        {
            base.OnInitialized();
            // Subscribed in OnInitialized because Value writes to the data object, which exists
            // only from this point; the immediate call fills in the current language.
            m_Bo.DTMModule.Delegates.DelegateLanguageChanged += new DelegateLanguageChanged(OnLanguageChanged);
            OnLanguageChanged(m_Bo.DTMModule.LanguageId);
        }

        private void OnLanguageChanged(int languageid)
        {
            // $(LCID) becomes the language id in hex, so 1033 gives "409"; if that file does not
            // exist, the default pattern is used without checking it exists.
            string strhelpfile = m_Bo.DeviceDescriptor.HelpFilename.Replace("$(LCID)", languageid.ToString("X"));
            if (!System.IO.File.Exists(strhelpfile))
            {
                strhelpfile = m_Bo.DeviceDescriptor.DefHelpFilename.Replace("$(LCID)", languageid.ToString("X"));
            }
            Value = strhelpfile;
        }
    }


    /// <summary>
    /// Data item used to access the help
    /// </summary>
    public class DataItemHelp : DataItem<int>
    {
        private DataItem m_HelpfileName;

        /// <summary>
        /// The help file item is looked up once, in the constructor.
        /// </summary>
        public DataItemHelp(Enum enumitem, BaseBo bo, Enum varhelpfile) : base(enumitem, 0, false) { m_HelpfileName = bo.GetDataItem(varhelpfile); }

        public override void OnUIItemChanged()
        {
            base.OnUIItemChanged();
            string strhelpfile = m_HelpfileName.ValueString;
            // Opens the help file with no parent control; the value the UI wrote is not used.
            System.Windows.Forms.Help.ShowHelp(null, strhelpfile);
        }
    }



    /// <summary>
    /// Data item used to access the download function
    /// </summary>
    public class DataItemDownload : DataItem<int>
    {
        private BaseBo m_Bo;

        public DataItemDownload(Enum enumitem, BaseBo bo) : base(enumitem, 0, false)
        {
            // With this mode the item is read-only while disconnected and writable once
            // communication is set.
            ReadOnlyOffline = enumReadOnlyHandling.ReadOnlyOffline;
            m_Bo = bo;
        }

        public override void OnUIItemChanged()
        {
            base.OnUIItemChanged();
            // Any write from the UI starts a download; the written value itself is ignored.
            m_Bo.PerformDownload();
        }
    }

    /// <summary>
    /// Data item used to to reset all values to default values
    /// </summary>
    public class DataItemSetDefaultValues : DataItem<int>
    {
        private BaseBo m_Bo;
        private string m_MsgId;

        public DataItemSetDefaultValues(Enum enumitem, string msgid, BaseBo bo) : base(enumitem, 0, false)
        {
            m_Bo = bo;
            m_MsgId = msgid;
        }

        public override void OnUIItemChanged()
        {
            base.OnUIItemChanged();
            // The message id given at construction is passed through unchanged.
            m_Bo.ResetAllValuesToDefault(m_MsgId);
        }
    }

    /// <summary>
    /// Data item used to resolve differences between online and offline data
    /// </summary>
    public class DataItemOnlineValidation : DataItem<string>
    {
        private BaseBo m_Bo;

        public DataItemOnlineValidation(Enum enumitem, BaseBo bo) : base(enumitem, "", false) { m_Bo = bo; }

        public override void OnUIItemChanged()
        {
            base.OnUIItemChanged();
            // Text that does not parse falls back to None, and None, like any value other than
            // Upload or Download, disconnects.
            var val = ToolFunctions.ParseEnum(Value, enumOnlineValidationAction.None);
            switch (val)
            {
                case enumOnlineValidationAction.Upload:
                    foreach (DataItem item in m_Bo.DataItemList)
                    {
                        // Only device variables whose offline object differs from their online
                        // object are copied, and each copy is marked as no longer needing a write.
                        if (item.IsDeviceVariable && item.ValueObject != item.ValueObjectOnline)
                        {
                            item.ValueObject = item.ValueObjectOnline;
                            item.HasToBeWritten = false;
                        }
                    }
                    break;
                case enumOnlineValidationAction.Download:
                    m_Bo.PerformDownload();
                    break;
                default:
                    m_Bo.DTMModule.CommModule.DisconnectRequest();
                    break;
            }
        }
    }


    /// <summary>
    /// Data item to perform print data for user manual
    /// </summary>
    public class DataItemPrint : DataItem<int>
    {
        private BaseBo m_Bo;
        private int m_PrintFunctionId;
        public DataItemPrint(Enum enumitem, BaseBo bo, int printfunctionid) : base(enumitem, 0, false) { m_Bo = bo; m_PrintFunctionId = printfunctionid; }

        public override void OnUIItemChanged()
        {
            base.OnUIItemChanged();
            // Builds a function-call document with the configured id, e.g. id 3 gives
            // func:functionId="3", and passes it to the container's print event together with the
            // system tag.
            var val = "<?xml version=\"1.0\"?>\n" +
                                 "<FDT xmlns=\"x-schema:DTMFunctionCallSchema.xml\" " +
                                 "xmlns:func=\"x-schema:DTMFunctionsSchema.xml\">\n" +
                                 " <FDTFunctionCall func:functionId=\"" + m_PrintFunctionId + "\" />\n" +
                                 "</FDT>";

            ((IDtmEvents)((IBaseDtmAccess)m_Bo.DTMModule).FDTContainer).OnPrint(m_Bo.DTMModule.SystemTag, val);
        }
    }

    /// <summary>
    /// Data item to perform inport data from csv-files
    /// </summary>
    public class DataItemImportData : DataItem<int>
    {
        private BaseBo m_Bo;
        public DataItemImportData(Enum enumitem, BaseBo bo) : base(enumitem, 0, false) { m_Bo = bo; }

        public override void OnUIItemChanged()
        {
            base.OnUIItemChanged();
            ExportImportDeviceData exportimportdevicedata = new ExportImportDeviceData(m_Bo);
            exportimportdevicedata.CSVSeparator = ";";
            // Uses ';' as the CSV separator; only a successful import triggers a new
            // online/offline check.
            if (exportimportdevicedata.ImportFromFile("", "", "", new string[0]))
            {
                m_Bo.ValidateOnlineOfflineData();
            }
        }
    }

    /// <summary>
    /// Data item to perform export data to csv-files
    /// </summary>
    public class DataItemExportData : DataItem<int>
    {
        private BaseBo m_Bo;
        /// <summary>
        /// Replaced by the constructor argument; the getter is passed on to each export.
        /// </summary>
        public bool OnlyExportVariablesWithAssociatedCmd { get; private set; } = true;

        public DataItemExportData(Enum enumitem, BaseBo bo, bool onlyexportvariableswithassociatedcmd) : base(enumitem, 0, false)
        {
            m_Bo = bo;
            OnlyExportVariablesWithAssociatedCmd = onlyexportvariableswithassociatedcmd;
        }

        public override void OnUIItemChanged()
        {
            base.OnUIItemChanged();

            ExportImportDeviceData exportimportdevicedata = new ExportImportDeviceData(m_Bo)
            {
                OnlyExportVariablesWithAssociatedCmd = OnlyExportVariablesWithAssociatedCmd,
                CSVSeparator = ";"
            };

            exportimportdevicedata.ExportToFile("", new string[0]);
        }
    }

    /// <summary>
    /// Data item used to access the upload function
    /// </summary>
    public class DataItemUpload : DataItem<int>
    {
        private BaseBo m_Bo;

        public DataItemUpload(Enum enumitem, BaseBo bo) : base(enumitem, 0, false)
        {
            // Same mode as the download item: usable only while communication is set.
            ReadOnlyOffline = enumReadOnlyHandling.ReadOnlyOffline;
            m_Bo = bo;
        }

        public override void OnUIItemChanged()
        {
            base.OnUIItemChanged();
            // Any write from the UI starts an upload; the written value itself is ignored.
            m_Bo.PerformUpload();
        }
    }
}
