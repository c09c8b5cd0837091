// Stand-in for the DTM base library's definitions (namespace CWBaseDefinitions): its enums, the FDT
// information builders DeviceTypeInfo and FunctionInfo, and the static helpers of BaseFunctions.
// Only the members the project uses. Where the project uses several names for one meaning, the names
// share one value (no switch of the project lists two of them).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

namespace CWBaseDefinitions
{
    public enum APPLIDS
    {
        // (APPLIDS)(-1) = no application id
        APPLID_FDTCONTAINER = 1,
    }

    public enum COMMTYPE
    {
        COMMTYPE_UNSPECIFIED = 0,
        COMMTYPE_SUPPORTED = 1,
        COMMTYPE_NEEDED = 2,
        Serial = 3,
    }

    public enum COMMUNICATION_ERROR
    {
        eUndefined = 0, NotSet = eUndefined,               // no error
        eAbort = 1, Aborted = eAbort,
        eBusy = 2, Busy = eBusy,
        eInvalidReference = 3, InvalidCommRef = eInvalidReference,
        eNoConnection = 4, NoConnection = eNoConnection,
        eNoParallelServices = 5, NoParallelServices = eNoParallelServices,
        eNoPendingRequest = 6, NoPendingRequests = eNoPendingRequest,
        eTimeOut = 7, Timeout = eTimeOut,
        eFieldBusSpecific = 8, Specific = eFieldBusSpecific,
        NoService = 9,
        eXMLError = 10,
    }

    public static class COMM_ERROR
    {
        public const COMMUNICATION_ERROR CE_SUCCESS = COMMUNICATION_ERROR.eUndefined;
    }

    public static class COMM_ERRORS
    {
        public const COMMUNICATION_ERROR NONE = COMMUNICATION_ERROR.eUndefined;
    }

    public static class TransactionError
    {
        public const COMMUNICATION_ERROR NoError = COMMUNICATION_ERROR.eUndefined;
    }

    public enum DATASET
    {
        // the DTM's (offline) dataset
        OFFLINE = 0, DATASET_OFFLINE = OFFLINE, DATASET_CUR = OFFLINE, DATASET_1 = OFFLINE, DS_Variable = OFFLINE,
        DEVICE = OFFLINE, PRIMARY = OFFLINE, REAL = OFFLINE,
        // the device's (online) dataset
        ONLINE = 1, DATASET_ONLINE = ONLINE, GLOBAL_DTM = ONLINE, NOMINAL = ONLINE, ACTUAL = ONLINE,
    }

    public enum DATATYPES
    {
        DATATYP_BOOL = 1,
        DATATYP_BYTE = 2, BYTEVAR = DATATYP_BYTE,
        DATATYP_INTEGER = 3, INTVAR = DATATYP_INTEGER, CONST_C_integer = DATATYP_INTEGER,
        SHORTVAR = 4,
        DATATYP_UI = 5, SHORTVARU = DATATYP_UI,
        DATATYP_FLOAT = 6, FLOAT = DATATYP_FLOAT, FLOATVAR = DATATYP_FLOAT, CONST_C_double = DATATYP_FLOAT,
        DATATYP_STRING = 7,
        // enumerated types (their values have enum texts)
        CONST_C_signed_int = 8,
        CONST_C_unsigned_int = 9,
        CONST_C_married_coded = 10,
    }

    public enum DTMACCESS
    {
        DTMACC_UNRESTRICTED = 0,
        Offline = 1,
    }

    public enum EXPORT
    {
        NONE = 0,
        EXPORT_VARIABLE_ONLY = 1,
    }

    /// <summary>The DTM's FDT state. Synonyms: configured (running, no communication), communication set, online.</summary>
    public enum FDT_STATE
    {
        UNINITIALIZE = 0,
        FDT_STATE_RUNNING = 1, INITIALIZED = FDT_STATE_RUNNING, FDT_ST_DISCONNECTDEVICE = FDT_STATE_RUNNING,
        FDT_ST_SETCOMMPARAMETER = 2, COMMUNICATION_SET_VALUES = FDT_ST_SETCOMMPARAMETER,
        FDT_STATE_OFFLINE = FDT_ST_SETCOMMPARAMETER, OFFLINE = FDT_ST_SETCOMMPARAMETER,
        WAITING_ON_GOING_ONLINE_COMPLETED = 3,
        VALIDATING_ON_ONLINE = 4,
        FDT_ST_ONLINE = 5, ONLINE = FDT_ST_ONLINE,
        WAITING_ON_GOING_OFFLINE_COMPLETED = 6,
        FDT_ST_SETADDRESSOFFLINE = 7,
        DISCONNECT = 8,
        DISCONNECTED = 9,
    }

    [Flags]
    public enum FEATURE
    {
        FUNCFEATURE_NEEDSDATAEXCHANGE = 1,
        FUNCFEATURE_HASPRINTOUTPUT = 2,
    }

    public enum HANDLING
    {
        READONLY = 0,
        HANDLING = 1,           // writable
        CONST_TECHNOLOGY = 2,
    }

    public enum LANGUAGE_ID
    {
        German = 1031,
        English = 1033,
    }

    // values as System.Windows.Forms.DialogResult / MessageBoxButtons / MessageBoxIcon
    public enum MSGBOXBTN
    {
        YES = 6, MSGBOXYES = YES, MSGBOXBTN_YES = YES,
        NO = 7, MSGBOXNO = NO, MSGBOXBTN_NO = NO,
    }

    public enum MSGBOXBTNGROUP
    {
        MSGBOXOK = 0,
        YESNO = 4, YesNo = YESNO, MSGBOXYESNO = YESNO, MSGBOXBTNGROUP_YESNO = YESNO,
    }

    public enum MSGBOXTYPE
    {
        Question = 32, MSGBOXQUEST = Question, MSGBOXTYPE_QUESTION = Question,
        INFO = 64, MSGBOXINFO = INFO,
    }

    public enum OBJECT_STATUS
    {
        IS_VALID = 0,
        MODIFIED = 1,
    }

    public enum PERSISTENT
    {
        NONPERSISTENT = 0,
        PERSISTENT = 1,
    }

    public enum STATUS
    {
        STATUS_NONE = 0,
        STATUS_CONNECTED = 1,
        STATUS_POWER = 2,
    }

    public enum TBLOCK_ATTRIBUTES
    {
        NONE = 0, NORMAL = NONE, TBLOCK_NORMAL_ATTRIBS = NONE,
    }

    public enum TBLOCK_STATE
    {
        TBLOCK_WAITING = 0, NOTSTARTED = TBLOCK_WAITING,
        TBLOCK_STARTED = 1, START = TBLOCK_STARTED,
        TBLOCK_PROCESSING = 2,
        TBLOCK_FINISHED = 3, FINISH = TBLOCK_FINISHED, DONE = TBLOCK_FINISHED,
        TBLOCK_ERROR = 4, ERROR = TBLOCK_ERROR,
        TBLOCK_CANCELED = 5, CANCEL = TBLOCK_CANCELED,
    }

    public enum TRANSACTION_PRIORITY
    {
        NORMAL = 0, TP_ACYCLIC_NORMAL = NORMAL, TRANSPRIO_NORMAL = NORMAL,
    }

    public enum TRANSACTION_TYPE
    {
        SINGLE_READ = 0, ACYCLIC = SINGLE_READ, TT_ACYLIC = SINGLE_READ,
        UPLOAD_TRANSFER = 1, TRANSTYPE_READ = UPLOAD_TRANSFER, TT_DYNAMIC = UPLOAD_TRANSFER,
        DOWNLOAD_TRANSFER = 2, TRANSTYPE_WRITE = DOWNLOAD_TRANSFER, TT_DOWNLOAD = DOWNLOAD_TRANSFER,
        TRANSTYPE_DEVICELIFETELEGRAM = 3,
    }

    /// <summary>Namespaces of the FDT XML the information builders write.</summary>
    internal static class FdtXml
    {
        internal const string NsFdt = "x-schema:FDTDataTypesSchema.xml";
        internal const string NsInformation = "x-schema:DTMInformationSchema.xml";
        internal const string NsFunctions = "x-schema:DTMFunctionsSchema.xml";

        internal static string CommType(COMMTYPE type)
        {
            switch (type)
            {
                case COMMTYPE.COMMTYPE_SUPPORTED: return "supported";
                case COMMTYPE.COMMTYPE_NEEDED: return "required";
                case COMMTYPE.Serial: return "serial";
                default: return "unspecified";
            }
        }

        internal static string Access(DTMACCESS access)
        {
            return access == DTMACCESS.Offline ? "offline" : "unrestricted";
        }

        internal static XmlElement Fdt(XmlDocument doc, string name)
        {
            return doc.CreateElement("fdt", name, NsFdt);
        }

        /// <summary>fdt:VersionInformation (name, vendor, version, date and, when given, descriptor).</summary>
        internal static XmlElement VersionInformation(XmlDocument doc, string name, string vendor, string version, DateTime date, string descriptor)
        {
            XmlElement e = Fdt(doc, "VersionInformation");
            e.SetAttribute("name", name);
            e.SetAttribute("vendor", vendor);
            e.SetAttribute("version", version);
            e.SetAttribute("date", date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            if (descriptor != null)
            {
                e.SetAttribute("descriptor", descriptor);
            }
            return e;
        }

        /// <summary>fdt:BusCategories with one fdt:BusCategory (fdt:busCategory, name, communicationType) each.</summary>
        internal static XmlElement BusCategories(XmlDocument doc, IEnumerable<string[]> busCategories)
        {
            XmlElement bcs = Fdt(doc, "BusCategories");
            foreach (string[] bc in busCategories)
            {
                XmlElement e = Fdt(doc, "BusCategory");
                e.SetAttribute("busCategory", NsFdt, bc[0]);
                e.SetAttribute("name", bc[1]);
                e.SetAttribute("communicationType", bc[2]);
                bcs.AppendChild(e);
            }
            return bcs;
        }

        /// <summary>fdt:Languages with one fdt:Language (fdt:languageId = LCID) each.</summary>
        internal static XmlElement Languages(XmlDocument doc, IEnumerable<string> languages)
        {
            XmlElement langs = Fdt(doc, "Languages");
            foreach (string l in languages)
            {
                XmlElement e = Fdt(doc, "Language");
                e.SetAttribute("languageId", NsFdt, l);
                langs.AppendChild(e);
            }
            return langs;
        }
    }

    /// <summary>One device type of the DTM, serialised as fdt:DtmDeviceType.</summary>
    public class DeviceTypeInfo
    {
        private string _strGSDInfo = "";    // description, set by the project through reflection

        internal readonly string DeviceName, Vendor, ManufacturerId, DeviceTypeId, SubDeviceTypeId, Version;
        internal readonly DTMACCESS Access;
        internal readonly DateTime Date;
        internal readonly List<string[]> BusCategories = new List<string[]>();   // protocolId, name, communication type
        internal readonly List<string> Languages = new List<string>();         // LCIDs
        internal string IconFile { get; private set; }
        internal string Description { get { return _strGSDInfo; } }

        public DeviceTypeInfo(string deviceName, string vendor, string manufacturerId, string deviceTypeId, string subDeviceTypeId, DTMACCESS access, string version, DateTime date)
        {
            DeviceName = deviceName ?? "";
            Vendor = vendor ?? "";
            ManufacturerId = manufacturerId ?? "";
            DeviceTypeId = deviceTypeId ?? "";
            SubDeviceTypeId = subDeviceTypeId ?? "";
            Access = access;
            Version = version ?? "";
            Date = date;
        }

        public void AddBusCategory(string protocolId, string protocolName, COMMTYPE type)
        {
            BusCategories.Add(new[] { protocolId ?? "", protocolName ?? "", FdtXml.CommType(type) });
        }

        public void AddLanguage(string langId)
        {
            if (!string.IsNullOrEmpty(langId) && !Languages.Contains(langId))
            {
                Languages.Add(langId);
            }
        }

        public void AddLanguage(LANGUAGE_ID langId)
        {
            AddLanguage(((int)langId).ToString(CultureInfo.InvariantCulture));
        }

        public void SetIcon(string iconFile)
        {
            IconFile = iconFile;
        }

        /// <summary>
        /// &lt;fdt:DtmDeviceType manufacturerId deviceTypeId subDeviceTypeId access&gt; with fdt:VersionInformation
        /// (name, vendor, version, date, descriptor), fdt:BusCategories/fdt:BusCategory (fdt:busCategory, name,
        /// communicationType), fdt:Languages/fdt:Language (fdt:languageId = LCID) and fdt:Icon (file).
        /// </summary>
        internal XmlElement ToXml(XmlDocument doc)
        {
            XmlElement dt = FdtXml.Fdt(doc, "DtmDeviceType");
            dt.SetAttribute("manufacturerId", ManufacturerId);
            dt.SetAttribute("deviceTypeId", DeviceTypeId);
            dt.SetAttribute("subDeviceTypeId", SubDeviceTypeId);
            dt.SetAttribute("access", FdtXml.Access(Access));

            dt.AppendChild(FdtXml.VersionInformation(doc, DeviceName, Vendor, Version, Date, _strGSDInfo ?? ""));

            dt.AppendChild(FdtXml.BusCategories(doc, BusCategories));
            dt.AppendChild(FdtXml.Languages(doc, Languages));

            if (!string.IsNullOrEmpty(IconFile))
            {
                XmlElement icon = FdtXml.Fdt(doc, "Icon");
                icon.SetAttribute("file", IconFile);
                dt.AppendChild(icon);
            }
            return dt;
        }
    }

    /// <summary>The DTM's functions, serialised as a DtmFunctions element of the DTMFunctionsSchema.</summary>
    public class FunctionInfo
    {
        internal class Entry
        {
            internal bool IsStandard;
            internal APPLIDS ApplicationId;
            internal string Label, Text1, Text2, Text3, Text4, ProgId;
            internal int FunctionId;
            internal STATUS Status;
            internal FEATURE Features;
            internal DATASET DataSet;

            internal bool IsVisible { get { return Status != STATUS.STATUS_POWER; } }
            internal bool IsEnabled { get { return Status == STATUS.STATUS_CONNECTED; } }
        }

        internal readonly List<Entry> Entries = new List<Entry>();

        public void AddStandardFunction(APPLIDS applicationId, string s1, string s2, int functionId, STATUS status, FEATURE feature, string s3, string s4, DATASET dataset, string progId)
        {
            Entries.Add(new Entry
            {
                IsStandard = true, ApplicationId = applicationId, Label = "", Text1 = s1, Text2 = s2, FunctionId = functionId,
                Status = status, Features = feature, Text3 = s3, Text4 = s4, DataSet = dataset, ProgId = progId ?? ""
            });
        }

        public void AddUserFunction(string name, string s1, string s2, int functionId, STATUS status, FEATURE feature, string s3, string s4, DATASET dataset, string progId)
        {
            Entries.Add(new Entry
            {
                IsStandard = false, ApplicationId = (APPLIDS)(-1), Label = name ?? "", Text1 = s1, Text2 = s2, FunctionId = functionId,
                Status = status, Features = feature, Text3 = s3, Text4 = s4, DataSet = dataset, ProgId = progId ?? ""
            });
        }

        /// <summary>
        /// &lt;DtmFunctions&gt; (namespace DTMFunctionsSchema) with StandardFunctions/StandardFunction and
        /// Functions/Function; each has functionId, label (user functions), progId, applicationId ("fdtContainer" for a
        /// modal standard function), status, enabled/visible ("1"/"0"), needsDataExchange and hasPrintOutput ("1"/"0").
        /// </summary>
        internal XmlElement ToXml(XmlDocument doc)
        {
            XmlElement root = doc.CreateElement("DtmFunctions", FdtXml.NsFunctions);
            XmlElement std = doc.CreateElement("StandardFunctions", FdtXml.NsFunctions);
            XmlElement user = doc.CreateElement("Functions", FdtXml.NsFunctions);
            foreach (Entry f in Entries)
            {
                XmlElement e = doc.CreateElement(f.IsStandard ? "StandardFunction" : "Function", FdtXml.NsFunctions);
                e.SetAttribute("functionId", f.FunctionId.ToString(CultureInfo.InvariantCulture));
                if (!f.IsStandard)
                {
                    e.SetAttribute("label", f.Label);
                }
                if (f.ApplicationId == APPLIDS.APPLID_FDTCONTAINER)
                {
                    e.SetAttribute("applicationId", "fdtContainer");
                }
                if (!string.IsNullOrEmpty(f.ProgId))
                {
                    e.SetAttribute("progId", f.ProgId);
                }
                e.SetAttribute("status", f.Status.ToString());
                e.SetAttribute("enabled", f.IsEnabled ? "1" : "0");
                e.SetAttribute("visible", f.IsVisible ? "1" : "0");
                e.SetAttribute("needsDataExchange", (f.Features & FEATURE.FUNCFEATURE_NEEDSDATAEXCHANGE) != 0 ? "1" : "0");
                e.SetAttribute("hasPrintOutput", (f.Features & FEATURE.FUNCFEATURE_HASPRINTOUTPUT) != 0 ? "1" : "0");
                (f.IsStandard ? std : user).AppendChild(e);
            }
            root.AppendChild(std);
            root.AppendChild(user);
            return root;
        }

        /// <summary>The whole answer of IDtm.GetFunctions: &lt;FDT xmlns="x-schema:DTMFunctionsSchema.xml" xmlns:fdt=…&gt;&lt;DtmFunctions …/&gt;&lt;/FDT&gt;.</summary>
        internal string ToFdtXml()
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
            XmlElement fdt = doc.CreateElement("FDT", FdtXml.NsFunctions);
            fdt.SetAttribute("xmlns:fdt", FdtXml.NsFdt);
            doc.AppendChild(fdt);
            fdt.AppendChild(ToXml(doc));
            return doc.OuterXml;
        }
    }

    public static class BaseFunctions
    {
        public static string XmlEscapeString(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return "";
            }
            StringBuilder sb = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                switch (c)
                {
                    case '&': sb.Append("&amp;"); break;
                    case '<': sb.Append("&lt;"); break;
                    case '>': sb.Append("&gt;"); break;
                    case '"': sb.Append("&quot;"); break;
                    case '\'': sb.Append("&apos;"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        /// <summary>CommunicationData@byteArray: two upper-case hex digits per byte, no separators.</summary>
        public static string ConvertByteArrayToString(byte[] data)
        {
            if (data == null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder(data.Length * 2);
            foreach (byte b in data)
            {
                sb.Append(b.ToString("X2", CultureInfo.InvariantCulture));
            }
            return sb.ToString();
        }

        /// <summary>Inverse of ConvertByteArrayToString (white space is skipped; an odd digit count gets a leading 0).</summary>
        public static byte[] ConvertStringToByteArray(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return new byte[0];
            }
            StringBuilder hex = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                if (!char.IsWhiteSpace(c))
                {
                    hex.Append(c);
                }
            }
            if (hex.Length % 2 != 0)
            {
                hex.Insert(0, '0');
            }
            byte[] data = new byte[hex.Length / 2];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = byte.Parse(hex.ToString(2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            return data;
        }

        /// <summary>Adds the namespaces declared on root to nsmgr; the default namespace under defaultPrefix.</summary>
        public static void InitializeXMLNSManager(ref XmlNamespaceManager nsmgr, XmlElement root, string defaultPrefix)
        {
            if (nsmgr == null)
            {
                nsmgr = new XmlNamespaceManager(root != null ? root.OwnerDocument.NameTable : new NameTable());
            }
            if (root == null)
            {
                return;
            }
            foreach (XmlAttribute attr in root.Attributes)
            {
                if (attr.Name == "xmlns")
                {
                    nsmgr.AddNamespace(defaultPrefix, attr.Value);
                }
                else if (attr.Prefix == "xmlns")
                {
                    nsmgr.AddNamespace(attr.LocalName, attr.Value);
                }
            }
            if (!nsmgr.HasNamespace(defaultPrefix) && !string.IsNullOrEmpty(root.NamespaceURI) && string.IsNullOrEmpty(root.Prefix))
            {
                nsmgr.AddNamespace(defaultPrefix, root.NamespaceURI);
            }
        }
    }
}
