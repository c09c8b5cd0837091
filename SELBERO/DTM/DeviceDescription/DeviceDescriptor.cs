/*
 * Reads device entries from DEVICELIST.XML files into descriptors keyed by device name, and writes
 * them back. DeviceDescriptorList loads the list of a primary directory and optionally of an
 * alternate one, building each DEVICE element into a DeviceDescriptor through the overridable
 * NewDeviceDescriptor. The descriptor turns file attributes into full paths under the list's
 * directory and, when an id is in use, under a per-id subfolder. Save reverses this by writing
 * bare file names only, so the prefixes are rebuilt on the next load. SaveDeviceList rewrites the
 * primary file and then updates a registry value, and DeleteEntry removes entries together with
 * the descriptor's id folder.
 */
using SELBERO.DTM.General;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

namespace SELBERO.DTM.DeviceDescription
{
    /// <summary>
    /// Holds all the device informations
    /// </summary>
    [ComVisible(false)]
    public class DeviceDescriptor : DisposableBaseClass
    {
        /// <summary>
        /// Attribute names of the DEVICE element; the XML constructor reads and Save writes the
        /// same names, so changing one alters the file format in both directions.
        /// </summary>
        private const string CNAME = "Name";
        private const string CDEVICEPICTURE = "DevicePicture";
        private const string CDEVICEICON = "DeviceIcon";
        private const string CDEFVALUES = "DefValues";
        private const string CRANGEVALUES = "RangeValues";
        private const string CDEVICEPARTNUMBER = "DevicePartnumber";
        private const string CHELPFILE = "HelpFile";
        private const string CDEFHELPFILE = "DefaultHelpFile";
        private const string CACTIVE = "Active";
        private const string CVENDOR = "Vendor";
        /// <summary>
        /// id of device type (like "HART")
        /// </summary>
        public string DeviceTypeId { get; private set; } = "";
        /// <summary>
        /// id of sub device type (like "HART_ONCELL")
        /// </summary>
        public string SubDeviceTypeId { get; protected set; } = "";

        /// <summary>
        /// manufacturer id (like "PEPPERL")
        /// </summary>
        public string ManufacturerId { get; private set; } = "";

        /// <summary>
        /// Further attribute names shared by the XML constructor and Save; VersionDate is read and
        /// written in the yyyy-MM-dd form with the invariant culture in both places.
        /// </summary>
        private const string CVERSIONDATE = "VersionDate";
        private const string CID = "ID";
        private const string CGROUP = "Group";
        private const string CMANUFACTURERID = "ManufacturerId";
        private const string CDEVICETYPEID = "DeviceTypeId";
        private const string CSUBDEVICETYPEID = "SubDeviceTypeId";
        private const string CDEVICEDESCRIPTION = "Description";
        private const string CTRENDMAXVALUE = "TrendMaxValue";
        /// <summary>
        /// Null when the VersionDate attribute is absent or does not parse, and in that case Save
        /// omits the attribute.
        /// </summary>
        DateTime? m_VersionDate;
        private string m_DeviceName = "";
        private string m_DevicePicture = "";
        private string m_DeviceIcon = "";
        private string m_DefFilename = "";
        private string m_RangeFilename = "";
        private string m_DevicePartnumber = "";
        private string m_HelpFilename = "";
        private string m_DefHelpFilename = "";
        /// <summary>
        /// Entries count as active unless an Active attribute says otherwise.
        /// </summary>
        private bool m_Active = true;
        private string m_Vendor = "";
        private string m_Id = "";
        private string m_Group = "";

        /// <summary>
        ///  constructor from xml
        /// </summary>
        /// <param name="deviceelement"></param>
        public DeviceDescriptor(XmlElement deviceelement, string datapath, string id = "")
        {
            // Decides whether relative file names get an "<id>\" subfolder prefix. It stays true
            // when the element carries a non-empty ID or, without an ID attribute, when the caller
            // supplies a non-empty id; it becomes false for an empty ID attribute or when a fresh
            // GUID has to be generated.
            var guidused = true;
            if (deviceelement.HasAttribute(CVERSIONDATE))
            {
                // A malformed date is swallowed and VersionDate stays null, so a bad date does not
                // reject the whole entry.
                try
                {
                    m_VersionDate = DateTime.ParseExact(deviceelement.GetAttribute(CVERSIONDATE), "yyyy-MM-dd", CultureInfo.InvariantCulture);
                }
                catch
                {
                    // ignored
                }
            }

            if (deviceelement.HasAttribute(CID))
            {
                m_Id = deviceelement.GetAttribute(CID);
                // An explicit but empty ID keeps m_Id empty and turns the subfolder prefix off.
                guidused = m_Id != "";
            }
            else
            {
                if (id == "")
                {
                    // Neither the file nor the caller gives an id, so a new GUID is generated for
                    // this instance; since guidused is false, no path is prefixed with it.
                    m_Id = Guid.NewGuid().ToString();
                    guidused = false;
                }
                else
                {
                    // A caller-supplied id becomes the folder prefix; LoadDeviceListByFilename
                    // passes one GUID for all ID-less entries of a file when inactive entries are
                    // loaded as well, so those entries share that id.
                    m_Id = id;
                }
            }

            if (deviceelement.HasAttribute(CACTIVE))
            {
                // Any value that ToolFunctions.ToInt turns into a nonzero number marks the device
                // active; Save writes back "1" or "0".
                m_Active = ToolFunctions.ToInt(deviceelement.GetAttribute(CACTIVE)) != 0;
            }

            if (deviceelement.HasAttribute(CNAME))
            {
                m_DeviceName = deviceelement.GetAttribute(CNAME);
            }

            if (deviceelement.HasAttribute(CDEVICEPARTNUMBER))
            {
                m_DevicePartnumber = deviceelement.GetAttribute(CDEVICEPARTNUMBER);
            }

            if (deviceelement.HasAttribute(CDEVICEPICTURE))
            {
                // Worked example: datapath "C:\data\", ID "abc" and DevicePicture "pic.png" give
                // "abc\pic.png" and then "C:\data\abc\pic.png". A value already starting with
                // "abc" is not prefixed twice, and an empty attribute leaves the path empty, which
                // Save treats as absent.
                m_DevicePicture = deviceelement.GetAttribute(CDEVICEPICTURE);
                if (m_DevicePicture != "")
                {
                    if (guidused && !m_DevicePicture.StartsWith(m_Id))
                    {
                        m_DevicePicture = m_Id + "\\" + m_DevicePicture;
                    }

                    m_DevicePicture = Path.Combine(datapath, m_DevicePicture);
                }
            }

            if (deviceelement.HasAttribute(CDEVICEICON))
            {
                // Built the same way as the picture path: optional id prefix, then combined with
                // datapath.
                m_DeviceIcon = deviceelement.GetAttribute(CDEVICEICON);
                if (m_DeviceIcon != "")
                {
                    if (guidused && !m_DeviceIcon.StartsWith(m_Id))
                    {
                        m_DeviceIcon = m_Id + "\\" + m_DeviceIcon;
                    }

                    m_DeviceIcon = Path.Combine(datapath, m_DeviceIcon);
                }
            }



            if (deviceelement.HasAttribute(CDEFVALUES))
            {
                // Default-values file path, built like the picture path.
                m_DefFilename = deviceelement.GetAttribute(CDEFVALUES);
                if (m_DefFilename != "")
                {
                    if (guidused && !m_DefFilename.StartsWith(m_Id))
                    {
                        m_DefFilename = m_Id + "\\" + m_DefFilename;
                    }

                    m_DefFilename = Path.Combine(datapath, m_DefFilename);
                }
            }

            if (deviceelement.HasAttribute(CRANGEVALUES))
            {
                // Range file path, built like the picture path.
                m_RangeFilename = deviceelement.GetAttribute(CRANGEVALUES);
                if (m_RangeFilename != "")
                {
                    if (guidused && !m_RangeFilename.StartsWith(m_Id))
                    {
                        m_RangeFilename = m_Id + "\\" + m_RangeFilename;
                    }

                    m_RangeFilename = Path.Combine(datapath, m_RangeFilename);
                }
            }

            if (deviceelement.HasAttribute(CHELPFILE))
            {
                // Help file names are joined by plain concatenation instead of Path.Combine, so
                // datapath needs its trailing separator; LoadDeviceListByFilename adds one before
                // calling. Example: "C:\data\" + "abc\help.chm" gives "C:\data\abc\help.chm".
                m_HelpFilename = deviceelement.GetAttribute(CHELPFILE);
                if (m_HelpFilename != "")
                {
                    if (guidused && !m_HelpFilename.StartsWith(m_Id))
                    {
                        m_HelpFilename = m_Id + "\\" + m_HelpFilename;
                    }

                    m_HelpFilename = datapath +
                        m_HelpFilename;
                }
            }

            if (deviceelement.HasAttribute(CDEFHELPFILE))
            {
                // Built exactly like HelpFilename, so it also depends on datapath ending with a
                // separator.
                m_DefHelpFilename = deviceelement.GetAttribute(CDEFHELPFILE);
                if (m_DefHelpFilename != "")
                {
                    if (guidused && !m_DefHelpFilename.StartsWith(m_Id))
                    {
                        m_DefHelpFilename = m_Id + "\\" + m_DefHelpFilename;
                    }

                    m_DefHelpFilename = datapath +
                        m_DefHelpFilename;
                }
            }

            if (deviceelement.HasAttribute(CGROUP))
            {
                m_Group = deviceelement.GetAttribute(CGROUP);
            }

            if (deviceelement.HasAttribute(CVENDOR))
            {
                m_Vendor = deviceelement.GetAttribute(CVENDOR);
            }

            if (deviceelement.HasAttribute(CMANUFACTURERID))
            {
                // ManufacturerId and DeviceTypeId can only be set here; SubDeviceTypeId also has a
                // protected setter that subclasses can use.
                ManufacturerId = deviceelement.GetAttribute(CMANUFACTURERID);
            }

            if (deviceelement.HasAttribute(CDEVICETYPEID))
            {
                DeviceTypeId = deviceelement.GetAttribute(CDEVICETYPEID);
            }


            if (deviceelement.HasAttribute(CSUBDEVICETYPEID))
            {
                SubDeviceTypeId = deviceelement.GetAttribute(CSUBDEVICETYPEID);
            }

            if (deviceelement.HasAttribute(CTRENDMAXVALUE))
            {
                // When the attribute is absent TrendMaxValue stays 0, and Save writes it back only
                // when it is nonzero.
                TrendMaxValue = ToolFunctions.ToInt(deviceelement.GetAttribute(CTRENDMAXVALUE));
            }

            // Read with "" as the fallback, while the other constructors leave Description null;
            // Save skips it when null or empty.
            Description = ToolFunctions.GetXmlAttribute(deviceelement, CDEVICEDESCRIPTION, "");
        }

        internal DeviceDescriptor(string devicename)
        {
            // Name-only descriptor: Id and all file paths stay empty, so Save writes an empty ID
            // and omits every file attribute.
            m_DeviceName = devicename;
        }

        /// <summary>
        /// constructor 
        /// </summary>
        /// <param name="datapath"></param>
        /// <param name="devicename"></param>
        /// <param name="devicepicturefile"></param>
        /// <param name="deviceiconfile"></param>
        /// <param name="rangefile"></param>
        /// <param name="defvaluesfile"></param>
        public DeviceDescriptor(string datapath, string devicename, string devicepicturefile, string deviceiconfile,
            string rangefile, string defvaluesfile)
        {
            // No id is assigned here, so Id stays empty and file names are combined with datapath
            // directly, without a subfolder prefix; an empty argument leaves that path empty.
            m_DeviceName = devicename;
            m_DevicePicture = devicepicturefile;
            if (m_DevicePicture != "")
            {
                m_DevicePicture = Path.Combine(datapath, m_DevicePicture);
            }

            m_DeviceIcon = deviceiconfile;
            if (m_DeviceIcon != "")
            {
                m_DeviceIcon = Path.Combine(datapath, m_DeviceIcon);
            }

            m_DefFilename = defvaluesfile;
            if (m_DefFilename != "")
            {
                m_DefFilename = Path.Combine(datapath, m_DefFilename);
            }

            m_RangeFilename = rangefile;
            if (m_RangeFilename != "")
            {
                m_RangeFilename = Path.Combine(datapath, m_RangeFilename);
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        /// <returns></returns>
        protected override bool Dispose(bool disposing)
        {
            // The descriptor holds no resources of its own, so disposal only reports success.
            return true;
        }

        /// <summary>
        /// Id of Device description
        /// </summary>
        public string Id => m_Id;

        /// <summary>
        /// Gets/returns the version of the device
        /// </summary>
        public DateTime? VersionDate => m_VersionDate;

        /// <summary>
        /// Gets/sets activity of device
        /// </summary>
        public bool Active { get { return m_Active; } set { m_Active = value; } }

        /// <summary>
        /// Returns device name
        /// </summary>
        public string DeviceName => m_DeviceName;

        /// <summary>
        /// Returns device's maximum trend value
        /// </summary>
        public int TrendMaxValue { get; private set; }

        /// <summary>
        /// Part number of device
        /// </summary>
        public string DevicePartnumber => m_DevicePartnumber;

        /// <summary>
        /// Device picture path
        /// </summary>
        public string DevicePicture => m_DevicePicture;

        /// <summary>
        /// Device icon path
        /// </summary>
        public string DeviceIcon { get { return m_DeviceIcon; } set { m_DeviceIcon = value; } }

        /// <summary>
        /// Default values path
        /// </summary>
        public string DefFilename => m_DefFilename;

        /// <summary>
        /// Device ranges file path
        /// </summary>
        public string RangeFilename => m_RangeFilename;

        /// <summary>
        /// Device help file path
        /// </summary>
        public string HelpFilename => m_HelpFilename;

        /// <summary>
        /// Default device help file path
        /// </summary>
        public string DefHelpFilename => m_DefHelpFilename;

        /// <summary>
        /// Device group name
        /// </summary>
        public string Group { get { return m_Group; } set { m_Group = value; } }

        /// <summary>
        /// Device vendor name
        /// </summary>
        public string Vendor { get { return m_Vendor; } protected set { m_Vendor = value; } }

        /// <summary>
        /// Device description
        /// </summary>
        public string Description { get; protected set; }

        /// <summary>
        /// Save Device description in xml file
        /// </summary>
        public void Save(XmlTextWriter wrt)
        {
            // Mirrors the XML constructor: ID, Active and Name are always written, everything else
            // only when set. File paths are cut down to their file name, which drops both the data
            // directory and the id subfolder; the constructor restores them on load when the
            // written ID is non-empty.
            wrt.WriteStartElement("DEVICE");
            wrt.WriteAttributeString(CID, m_Id);
            wrt.WriteAttributeString(CACTIVE, m_Active ? "1" : "0");
            if (m_VersionDate != null)
            {
                wrt.WriteAttributeString(CVERSIONDATE, m_VersionDate.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            }
            wrt.WriteAttributeString(CNAME, m_DeviceName);
            if (m_DevicePartnumber != "")
            {
                wrt.WriteAttributeString(CDEVICEPARTNUMBER, m_DevicePartnumber);
            }
            if (m_DefFilename != "")
            {
                wrt.WriteAttributeString(CDEFVALUES, Path.GetFileName(m_DefFilename));
            }
            if (m_RangeFilename != "")
            {
                wrt.WriteAttributeString(CRANGEVALUES, Path.GetFileName(m_RangeFilename));
            }

            if (m_HelpFilename != "")
            {
                wrt.WriteAttributeString(CHELPFILE, Path.GetFileName(m_HelpFilename));
            }

            if (m_DefHelpFilename != "")
            {
                wrt.WriteAttributeString(CDEFHELPFILE, Path.GetFileName(m_DefHelpFilename));
            }

            if (m_DevicePicture != "")
            {
                wrt.WriteAttributeString(CDEVICEPICTURE, Path.GetFileName(m_DevicePicture));
            }

            if (m_DeviceIcon != "")
            {
                wrt.WriteAttributeString(CDEVICEICON, Path.GetFileName(m_DeviceIcon));
            }

            if (!String.IsNullOrEmpty(m_Group))
            {
                wrt.WriteAttributeString(CGROUP, m_Group);
            }

            if (!String.IsNullOrEmpty(m_Vendor))
            {
                wrt.WriteAttributeString(CVENDOR, m_Vendor);
            }

            if (!String.IsNullOrEmpty(ManufacturerId))
            {
                wrt.WriteAttributeString(CMANUFACTURERID, ManufacturerId);
            }

            if (!String.IsNullOrEmpty(DeviceTypeId))
            {
                wrt.WriteAttributeString(CDEVICETYPEID, DeviceTypeId);
            }

            if (!String.IsNullOrEmpty(SubDeviceTypeId))
            {
                wrt.WriteAttributeString(CSUBDEVICETYPEID, SubDeviceTypeId);
            }

            if (TrendMaxValue != 0)
            {
                wrt.WriteAttributeString(CTRENDMAXVALUE, TrendMaxValue.ToString());
            }

            if (!String.IsNullOrEmpty(Description))
            {
                wrt.WriteAttributeString(CDEVICEDESCRIPTION, Description);
            }

            // Runs while the DEVICE element is still open, so an override can add its own
            // attributes or content to the same element.
            SaveAttributes(wrt);
            wrt.WriteEndElement();
        }

        /// <summary>
        /// /stub function
        /// </summary>
        protected virtual void SaveAttributes(XmlTextWriter wrt)
        {
        }
    }

    /// <summary>
    /// Holds a list of all managed devices
    /// </summary>
    [ComVisible(false)]
    public class DeviceDescriptorList : DisposableBaseClass
    {
        /// <summary>
        /// Path of devicelist file
        /// </summary>
        public const string CDEVICELISTFILE = "DEVICELIST.XML";

        /// <summary>
        /// list of device descriptors
        /// </summary>
        Dictionary<string, DeviceDescriptor> m_DeviceList;

        /// <summary>
        /// Becomes true as soon as any list file exists and parses, even one without a DEVICES
        /// element; stays false when no file could be loaded.
        /// </summary>
        private bool m_Valid;

        /// <summary>
        /// Primary directory; DeleteEntry and SaveDeviceList work relative to it, and it stays
        /// empty for lists built from given descriptors.
        /// </summary>
        private string m_DeviceListDir = "";

        /// <summary>
        /// Constructor, loads informations for each managed device from xml file
        /// </summary>
        /// <param name="devicelistdir">data directory</param>
        public DeviceDescriptorList(string devicelistdir, string alternatedevicelistdir = null, bool onlyactive = true)
        {
            m_DeviceListDir = devicelistdir;
            LoadDeviceList(devicelistdir, alternatedevicelistdir, onlyactive);
        }

        /// <summary>
        /// Construct list from given descriptors, used for dynamic devicedescriptions
        /// </summary>
        public DeviceDescriptorList(params DeviceDescriptor[] devdescs)
        {
            // Keyed by DeviceName; Dictionary.Add throws on a repeated name, so the given
            // descriptors must all have distinct names.
            m_DeviceList = new Dictionary<string, DeviceDescriptor>();
            if (devdescs != null)
            {
                foreach (DeviceDescriptor d in devdescs)
                {
                    m_DeviceList.Add(d.DeviceName, d);
                }
            }
        }

        /// <summary>
        /// Disposes resources
        /// </summary>
        /// <param name="disposing">true, if dispose</param>
        /// <returns>true, if disposed</returns>
        protected override bool Dispose(bool disposing)
        {
            // The dictionary is released only when clearing succeeds; if Clear throws, false is
            // returned and the dictionary is kept.
            var retval = false;
            if (disposing)
            {
                try
                {
                    m_DeviceList.Clear();

                    retval = true;
                }
                catch
                {
                    // ignored
                }
            }
            else
            {
                // When not disposing there is nothing to clear, and the reference is simply
                // dropped.
                retval = true;
            }

            if (retval)
            {
                m_DeviceList = null;
            }

            return retval;
        }

        /// <summary>
        /// delivers a list of all managed device names
        /// </summary>
        /// <returns>list of device names</returns>
        public string[] GetDeviceNameList()
        {
            // Returns null after disposal; otherwise a new array of the names in the dictionary's
            // enumeration order, which callers can change without touching the list.
            string[] retval = null;
            if (!IsDisposed)
            {
                var i = 0;
                retval = new string[m_DeviceList.Count];
                foreach (var device in m_DeviceList.Keys)
                {
                    retval[i++] = device;
                }
            }

            return retval;
        }

        /// <summary>
        /// delivers a list of all managed device descriptors
        /// </summary>
        /// <returns>list of device descriptors</returns>
        public DeviceDescriptor[] GetDeviceDescriptionList()
        {
            // Works like GetDeviceNameList; the array is new, but the descriptor objects in it are
            // the ones the list holds.
            DeviceDescriptor[] retval = null;
            if (!IsDisposed)
            {
                var i = 0;
                retval = new DeviceDescriptor[m_DeviceList.Count];
                foreach (var device in m_DeviceList.Values)
                {
                    retval[i++] = device;
                }
            }

            return retval;
        }

        /// <summary>
        /// returns a device descriptor with given name
        /// </summary>
        /// <param name="devicename">name of device</param>
        /// <returns>description instance</returns>
        public DeviceDescriptor GetDescriptionByName(string devicename)
        {
            // Returns null both after disposal and for an unknown name; the lookup uses the
            // dictionary's default comparer, so names are matched case-sensitively.
            DeviceDescriptor retval = null;
            if (!IsDisposed)
            {
                if (m_DeviceList.ContainsKey(devicename))
                {
                    retval = m_DeviceList[devicename];
                }
            }

            return retval;
        }

        /// <summary>
        /// Returns device count
        /// </summary>
        public int Count
        {
            get
            {
                // Reports 0 after disposal instead of touching the released dictionary.
                if (!IsDisposed)
                {
                    return m_DeviceList.Count;
                }

                return 0;
            }
        }

        /// <summary>
        /// Return true, if loaded list of devices is valid
        /// </summary>
        public bool Valid => m_Valid;

        #region private methods

        /// <summary>
        /// load list of managed devices
        /// </summary>
        /// <param name="devicelistdir">path of device descriptor list</param>
        private void LoadDeviceList(string devicelistdir, string alternativedevicelistdir, bool onlyactive)
        {
            // Previous contents are discarded. The separator is appended only to a non-empty path,
            // so an empty devicelistdir looks for DEVICELIST.XML relative to the working
            // directory.
            m_DeviceList = new Dictionary<string, DeviceDescriptor>();
            if ((devicelistdir.Length > 0) && !devicelistdir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                devicelistdir += Path.DirectorySeparatorChar;
            }

            LoadDeviceListByFilename(devicelistdir + CDEVICELISTFILE, onlyactive);
            // The alternate list is read second and duplicates are skipped, so for a name present
            // in both files the primary entry wins.
            if ((alternativedevicelistdir != null) && (alternativedevicelistdir != ""))
            {
                LoadDeviceListByFilename(Path.Combine(alternativedevicelistdir, CDEVICELISTFILE), onlyactive);
            }
        }

        private void LoadDeviceListByFilename(string filename, bool onlyactive)
        {
            // A missing file is skipped silently and leaves m_Valid unchanged.
            if (File.Exists(filename))
            {
                var descriptor_list = new XmlDocument();
                // External resources referenced by the document, such as a DTD, are not resolved
                // during loading.
                descriptor_list.XmlResolver = null;
                XmlElement devicesnode = null;
                DeviceDescriptor descriptor = null;
                var devicelistdir = Path.GetDirectoryName(filename);
                var id = "";
                // When inactive entries are loaded too, one GUID is generated per file and handed
                // to every descriptor as its fallback id; the XML constructor shows how that
                // affects paths.
                if (!onlyactive)
                {
                    id = Guid.NewGuid().ToString();
                }
                // Path.GetDirectoryName returns the directory without a trailing separator, so one
                // is added back; the descriptor constructor concatenates help file names onto this
                // directory.
                if (!devicelistdir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    devicelistdir += Path.DirectorySeparatorChar;
                }
                try
                {
                    descriptor_list.Load(filename);
                }
                catch (Exception)
                {
                    // A file that cannot be read or parsed is treated like a missing one.
                    descriptor_list = null;
                }
                if (descriptor_list != null)
                {
                    m_Valid = true;
                    // The XPath "//DEVICES" finds the first DEVICES element anywhere in the
                    // document, not only at the root; only its direct DEVICE children are read.
                    devicesnode = (XmlElement)descriptor_list.DocumentElement.SelectSingleNode("//DEVICES");
                    if (devicesnode != null)
                    {
                        foreach (XmlNode devicenode in devicesnode.ChildNodes)
                        {
                            if (devicenode is XmlElement deviceelement && deviceelement.Name == "DEVICE")
                            {
                                descriptor = NewDeviceDescriptor(deviceelement, devicelistdir, id);
                                // Entries without a name are dropped, inactive ones are dropped
                                // when onlyactive is set, and for a name already in the list the
                                // first entry is kept.
                                if (descriptor.DeviceName != "")
                                {
                                    if (descriptor.Active || !onlyactive)
                                    {
                                        if (!m_DeviceList.ContainsKey(descriptor.DeviceName))
                                        {
                                            m_DeviceList.Add(descriptor.DeviceName, descriptor);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Add a new device descriptor to list
        /// </summary>
        /// <param name="desc">descriptor to add</param>
        public void AddEntry(DeviceDescriptor desc)
        {
            // This only changes the in-memory list; Dictionary.Add throws when a descriptor with
            // the same DeviceName is already listed.
            m_DeviceList.Add(desc.DeviceName, desc);
        }

        /// <summary>
        /// Deletes a device descriptor including information files
        /// </summary>
        /// <param name="desc">descriptor to delete</param>
        public void DeleteEntry(DeviceDescriptor desc)
        {
            // Unknown names are ignored. The folder named after desc.Id under the primary
            // directory is deleted recursively and any error is swallowed, so the list entry is
            // removed even if files remain.
            if (m_DeviceList.ContainsKey(desc.DeviceName))
            {
                try
                {
                    Directory.Delete(Path.Combine(m_DeviceListDir, desc.Id), true);
                }
                catch
                {
                    // ignored
                }
                // With a group set, every entry of that group leaves the list, not only desc; they
                // are collected first because a dictionary cannot be changed while it is
                // enumerated. Only the folder of desc itself was deleted above.
                if (desc.Group != "")
                {
                    var tempdescs = new List<DeviceDescriptor>();
                    foreach (var s in m_DeviceList)
                    {
                        if (s.Value.Group == desc.Group)
                        {
                            tempdescs.Add(s.Value);
                        }
                    }

                    foreach (var s in tempdescs)
                    {
                        _ = m_DeviceList.Remove(s.DeviceName);
                    }
                }
                else
                {
                    _ = m_DeviceList.Remove(desc.DeviceName);
                }
            }
        }

        /// <summary>
        /// saves list of managed device descriptors to xml file
        /// </summary>
        public void SaveDeviceList()
        {
            // Overwrites DEVICELIST.XML in the primary directory with every listed entry,
            // including entries loaded from the alternate directory.
            using (var wrt = new XmlTextWriter(Path.Combine(m_DeviceListDir, CDEVICELISTFILE), System.Text.Encoding.UTF8))
            {
                wrt.Formatting = Formatting.Indented;
                wrt.WriteStartDocument();
                wrt.WriteStartElement("DEVICES");

                foreach (var descriptor in m_DeviceList)
                {
                    descriptor.Value.Save(wrt);
                }

                wrt.WriteEndElement();
                wrt.WriteEndDocument();
            } // use statement closes and flushes writer

            try
            {
                // After the file is written, a new GUID is stored as ModificationFlag through
                // RegistryHelper under the local machine hive, so the value differs after every
                // save; any exception here is ignored and the file write stays in place.
                RegistryHelper.SetRegValue(Microsoft.Win32.Registry.LocalMachine, @"SOFTWARE\FDT", "DTMCatalogUpdates", "ModificationFlag", Guid.NewGuid().ToString());
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Factory called for every DEVICE element while loading; a subclass can override it to
        /// create a derived descriptor, for example one that writes extra attributes through
        /// SaveAttributes.
        /// </summary>
        protected virtual DeviceDescriptor NewDeviceDescriptor(XmlElement element, string devicelistdir, string id)
        {
            return new DeviceDescriptor(element, devicelistdir, id);
        }
    }
}
