/*
 * Holds constants for the device, its IO-Link parameter indexes and command bytes, the DTM's COM
 * and function identifiers, UI colors and input character sets. It also provides GetDTMInfo, which
 * builds the device type information for each supported device. DtmMain registers itself with
 * CCLASSID, and DataItemCmd subclasses write CCMD_ bytes to CINDEX_SYSTEMCOMMAND. GetDTMInfo
 * combines the IO-Link IDs the same way DtmMain does when it answers identification requests.
 */
using System;
using CWGenericBase;
using SELBERO.DTM.General;

namespace SELBERO.PF.VIM3.Dtm
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class DtmConsts
    {
        #region Device information
        public const string CDEV_DTMVERSION = "1.0.0";
        public const string CDEV_VERSION = "1.0.0.6";
        public const string CDEV_COMPANY = "Dordevel+Quadalio";
        public static readonly DateTime CDEV_DATE = new DateTime(2023, 8, 18);
        /// <summary>
        /// Identity bytes of the device, split into two vendor-ID bytes and three device-ID bytes,
        /// the same fields an IoLinkDeviceDescriptor carries.
        /// </summary>
        public const byte CDEV_VENDORID1 = 0;
        public const byte CDEV_VENDORID2 = 1;
        public const byte CDEV_DEVICEID1 = 16;
        public const byte CDEV_DEVICEID2 = 7;
        public const byte CDEV_DEVICEID3 = 5;

        /// <summary>
        /// CINDEX_SYSTEMCOMMAND is the index DataItemCmd writes its one-byte command to.
        /// </summary>
        public const UInt16 CINDEX_STANDARD = 0x0000;
        public const UInt16 CINDEX_SYSTEMCOMMAND = 0x0002;
        /// <summary>
        /// Command bytes for CINDEX_SYSTEMCOMMAND. DataItemCmd recognizes its reply by comparing
        /// the first written byte with its own command byte.
        /// </summary>
        public const byte CCMD_APPLICATIONRESET = 0x81;
        public const byte CCMD_RESTOREFACTORYSETTINGS = 0x83;
        public const byte CCMD_MAINTENANCERESET = 0xB0;

        /// <summary>
        /// Indexes of the identification, status, switch, off-delay, filter, CQ/IQ function, event,
        /// maintenance and monitoring parameters, grouped into the index ranges in which they lie.
        /// </summary>
        public const UInt16 CINDEX_VENDOR = 0x0010;
        public const UInt16 CINDEX_VENDORTEXT = 0x0011;
        public const UInt16 CINDEX_PRODUCTNAME = 0x0012;
        public const UInt16 CINDEX_PRODUCTID = 0x0013;
        public const UInt16 CINDEX_PRODUCTTEXT = 0x0014;
        public const UInt16 CINDEX_SERIALNUMBER = 0x0015;
        public const UInt16 CINDEX_HARDWAREVERSION = 0x0016;
        public const UInt16 CINDEX_FIRMWAREVERSION = 0x0017;
        public const UInt16 CINDEX_APPLICATIONSPECIFICTAG = 0x0018;
        public const UInt16 CINDEX_FUNCTIONTAG = 0x0019;
        public const UInt16 CINDEX_LOCATIONTAG = 0x001A;
        public const UInt16 CINDEX_WEBADDRESS = 0x001B;
        public const UInt16 CINDEX_DEVICESTATUS = 0x0024;
        public const UInt16 CINDEX_DETAILEDDEVICESTATUS = 0x0025;
        public const UInt16 CINDEX_SWITCHPARAMETER_VRMS1 = 0x0040;
        public const UInt16 CINDEX_SWITCHCONFIG_VRMS1 = 0x0041;
        public const UInt16 CINDEX_SWITCHPARAMETER_VRMS2 = 0x0042;
        public const UInt16 CINDEX_SWITCHCONFIG_VRMS2 = 0x0043;
        public const UInt16 CINDEX_SWITCHPARAMETER_ARMS1 = 0x0044;
        public const UInt16 CINDEX_SWITCHCONFIG_ARMS1 = 0x0045;
        public const UInt16 CINDEX_SWITCHPARAMETER_ARMS2 = 0x0046;
        public const UInt16 CINDEX_SWITCHCONFIG_ARMS2 = 0x0047;
        public const UInt16 CINDEX_SWITCHPARAMETER_PEAK1 = 0x0048;
        public const UInt16 CINDEX_SWITCHCONFIG_PEAK1 = 0x0049;
        public const UInt16 CINDEX_SWITCHPARAMETER_PEAK2 = 0x004A;
        public const UInt16 CINDEX_SWITCHCONFIG_PEAK2 = 0x004B;
        public const UInt16 CINDEX_SWITCHPARAMETER_TEMP1 = 0x004C;
        public const UInt16 CINDEX_SWITCHCONFIG_TEMP1 = 0x004D;
        public const UInt16 CINDEX_SWITCHPARAMETER_TEMP2 = 0x004E;
        public const UInt16 CINDEX_SWITCHCONFIG_TEMP2 = 0x004F;
        public const UInt16 CINDEX_OFFDELAY_VRMS1 = 0x0054;
        public const UInt16 CINDEX_OFFDELAY_VRMS2 = 0x0055;
        public const UInt16 CINDEX_OFFDELAY_ARMS1 = 0x0056;
        public const UInt16 CINDEX_OFFDELAY_ARMS2 = 0x0057;
        public const UInt16 CINDEX_OFFDELAY_PEAK1 = 0x0058;
        public const UInt16 CINDEX_OFFDELAY_PEAK2 = 0x0059;
        public const UInt16 CINDEX_OFFDELAY_TEMP1 = 0x005A;
        public const UInt16 CINDEX_OFFDELAY_TEMP2 = 0x005B;
        public const UInt16 CINDEX_FILTERCONFIG = 0x0060;
        public const UInt16 CINDEX_CQFUNCTION = 0x0070;
        public const UInt16 CINDEX_IQFUNCTION = 0x0071;
        public const UInt16 CINDEX_IQFUNCTIONVALUE_VRMS = 0x0072;
        public const UInt16 CINDEX_IQFUNCTIONVALUE_ARMS = 0x0073;
        public const UInt16 CINDEX_IQFUNCTIONVALUE_APEAK = 0x0074;
        public const UInt16 CINDEX_IQFUNCTIONVALUE_TEMP = 0x0075;
        public const UInt16 CINDEX_EVENTCONFIG = 0x0078;
        public const UInt16 CINDEX_MAINTRNANCE_VRMS = 0x00D0;
        public const UInt16 CINDEX_MAINTRNANCE_ARMS = 0x00D1;
        public const UInt16 CINDEX_MAINTRNANCE_APEAK = 0x00D2;
        public const UInt16 CINDEX_MAINTRNANCE_TEMP = 0x00D3;
        public const UInt16 CINDEX_MAINTRNANCE_MONITOR_VRMS = 0x00D8;
        public const UInt16 CINDEX_MAINTRNANCE_MONITOR_ARMS = 0x00D9;
        public const UInt16 CINDEX_MAINTRNANCE_MONITOR_APEAK = 0x00DA;
        public const UInt16 CINDEX_MAINTRNANCE_MONITOR_TEMP = 0x00DB;
        public const UInt16 CINDEX_OPERATING_HOURS_SINCE_MAINTENANCE = 0x00DD;
        public const UInt16 CINDEX_MAINTENANCE_STATUS_DIAGNOSIS = 0x00DF;
        public const UInt16 CINDEX_OPERATING_HOURS = 0x00E0;
        public const UInt16 CINDEX_TEMPERATURE_INDICATOR = 0x00E1;
        public const UInt16 CINDEX_TEMPERATURE_MONITOR = 0x00E2;
        public const UInt16 CINDEX_POWER_MONITOR = 0x00E3;
        #endregion

        #region DTM functions
        /// <summary>
        /// Equal to the Guid attribute on DtmMain, and CPROGID is the prefix of DtmMain's ProgId
        /// and of the GUI ProgIDs below, so registration and these values name the same class.
        /// </summary>
        public const string CCLASSID = "A89AD883-2883-4ECC-9F54-D78FE61AC2AA";
        public const string CPROGID = "PFVim3Dtm";

        /// <summary>
        /// Function IDs offered to the frame. Configuration, about and connect/upload/download each
        /// pair with a GUI control given by a ProgID and class ID, while help and export have none
        /// here.
        /// </summary>
        public const int CFUNCID_CONFIGURATION = 100;
        public const string CGUI_PROGID_CONFIGURATION = CPROGID + ".ConfigurationControl";
        public const string CGUI_CLASSID_CONFIGURATION = "6DE56BEF-DBC0-4C3F-BF2E-00C1869BFA92";

        public const int CFUNCID_HELP = 190;

        public const int CFUNCID_EXPORT = 200;

        public const int CFUNCID_ABOUT = 300;
        public const string CGUI_PROGID_ABOUT = CPROGID + ".AboutControl";
        public const string CGUI_CLASSID_ABOUT = "A7D89B68-166D-41FB-9929-C8F4B54D78AC";

        public const int CFUNCID_CONNECTUPDOWNLOAD = 500;
        public const string CGUI_PROGID_CONNECTUPDOWNLOAD = CPROGID + ".ConnectUpDownControl";
        public const string CGUI_CLASSID_CONNECTUPDOWNLOAD = "C36CC20E-4914-45B4-9FA0-69AADDC2871E";

        /// <summary>
        /// The three-argument FromArgb takes red, green and blue and sets full alpha.
        /// </summary>
        public readonly static System.Drawing.Color CCOLOR_DEFBACKCOLOR = System.Drawing.Color.FromArgb(255,255, 255);
        public readonly static System.Drawing.Color CCOLOR_PFCOLOR = System.Drawing.Color.FromArgb(70, 167, 150);
        public readonly static System.Drawing.Color CCOLOR_DESCLABEL = System.Drawing.Color.FromArgb(247, 150, 70);

        public const string CDEV_MODULE = "VIM3";

        /// <summary>
        /// Characters accepted when typing decimal or integer values; the decimal set allows both a
        /// point and a comma as separator.
        /// </summary>
        public static readonly string CVALIDDECCHARS = "01234567890.,";
        public static readonly string CVALIDINTCHARS = "01234567890";

        public const string CREGBASE = @"SOFTWARE\DORDEVEL+QUADALIO\DTMS\PFVim3Dtm";
        #endregion

        /// <summary>
        /// GetDTMInformation
        /// </summary>
        /// <param name="devname"></param>
        /// <param name="devdesc"></param>
        /// <param name="datapath"></param>
        /// <returns></returns>
        internal static CWBaseDefinitions.DeviceTypeInfo GetDTMInfo(string devname, SELBERO.DTM.DeviceDescription.DeviceDescriptor devdesc, string datapath)
        {
            CWBaseDefinitions.DeviceTypeInfo retval;
            // The description may be null or belong to another protocol. The as-cast then yields
            // null, and the else branch leaves the manufacturer and device type IDs empty.
            SELBERO.PROTOCOL.IOLINK.DeviceDescription.IoLinkDeviceDescriptor iolinkdevdesc = devdesc as SELBERO.PROTOCOL.IOLINK.DeviceDescription.IoLinkDeviceDescriptor;

            if (iolinkdevdesc != null)
            {
                // The manufacturer ID is the two vendor bytes joined by MakeWord. The device type
                // ID pairs a zero byte with the first device-ID byte, pairs the other two
                // device-ID bytes, and joins both words with MakeDWord. Access is always declared
                // Offline.
                retval = new CWBaseDefinitions.DeviceTypeInfo(devname, CDEV_COMPANY, ToolFunctions.MakeWord(iolinkdevdesc.IoLinkVendorId1, iolinkdevdesc.IoLinkVendorId2).ToString(), ToolFunctions.MakeDWord(ToolFunctions.MakeWord(0x00, iolinkdevdesc.IoLinkDeviceId1), ToolFunctions.MakeWord(iolinkdevdesc.IoLinkDeviceId2, iolinkdevdesc.IoLinkDeviceId3)).ToString(), "", CWBaseDefinitions.DTMACCESS.Offline, CDEV_DTMVERSION, CDEV_DATE);
            }
            else
            {
                retval = new CWBaseDefinitions.DeviceTypeInfo(devname, CDEV_COMPANY, "", "", "", CWBaseDefinitions.DTMACCESS.Offline, CDEV_DTMVERSION, CDEV_DATE);
            }

            // Every device type gets the IO-Link bus category with serial communication, plus
            // English and German, whether or not a description was found.
            retval.AddBusCategory(SELBERO.PROTOCOL.IOLINK.GlobalData.CIOLINKBUSCATEGORY, "IO-LINK", CWBaseDefinitions.COMMTYPE.Serial);
            retval.AddLanguage(CWBaseDefinitions.LANGUAGE_ID.English);
            retval.AddLanguage(CWBaseDefinitions.LANGUAGE_ID.German);
            // The null check comes first so that a missing description skips SetIcon instead of
            // throwing; an empty icon string also skips it.
            if ((devdesc != null) && devdesc.DeviceIcon != "")
            {
                retval.SetIcon(devdesc.DeviceIcon);
            }
            return retval;
        }
    }
}
