/*
 * Writes COM component-category registrations for a DTM class into HKEY_CLASSES_ROOT. RegisterAll
 * marks the class as implementing the given category and, through CreateFDTKey, makes sure a fixed
 * set of FDT category keys exists with readable names. UnregisterAll removes only the class's own
 * category mark and leaves the shared category keys in place.
 */
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Reflection;

namespace SELBERO.DTM.Dtm
{
    /// <summary>
    /// Helper class provides some static methods
    /// </summary>
    public static class DTMStaticHelpers
    {
        /// <summary>
        /// FDT DTM category
        /// </summary>
        public const string CCATID_FDT_DTM_DOTNET2 = "{15E5ED7E-7D14-4E1C-9F83-C5C07730153F}";
        /// <summary>
        /// FDT DTM category
        /// </summary>
        public const string CCATID_FDT_DTM = "{036D1490-387B-11D4-86E1-00E0987270B9}";

        /// <summary>
        /// Creates the subkey if needed, then reopens it writable and stores the name both as its
        /// default value and under the value "409"; existing values are overwritten.
        /// </summary>
        private static void CreateFDTKey(RegistryKey mainKey, string strSubKey, string strValue)
        {
            mainKey.CreateSubKey(strSubKey).Close();
            RegistryKey key = mainKey.OpenSubKey(strSubKey, true);
            key.SetValue("", strValue);
            key.SetValue("409", strValue);
            key.Close();
        }

        /// <summary>
        /// Registers the assembly as a DTM
        /// </summary>
        /// <param name="ClassId">guid as string</param>
        /// <param name="category">catgeory id</param>
        public static void RegisterAll(string ClassId, string category)
        {
            // ClassId is expected without braces, since they are added here. The CLSID key and its
            // Implemented Categories subkey must already exist, otherwise OpenSubKey returns null
            // and the next call throws.
            RegistryKey p = Registry.ClassesRoot.OpenSubKey(@"CLSID\{" + ClassId + @"}\Implemented Categories", true);
            p.CreateSubKey(category).Close();
            p.Close();

            // All ten category keys are created or refreshed on every registration, whatever the
            // category argument is.
            RegistryKey categories = Registry.ClassesRoot.OpenSubKey(@"Component Categories", true);

            CreateFDTKey(categories, CCATID_FDT_DTM, "FDT DTM");
            CreateFDTKey(categories, "{036D1493-387B-11D4-86E1-00E0987270B9}", "FDT DTM Channel");
            CreateFDTKey(categories, "{036D1494-387B-11D4-86E1-00E0987270B9}", "FDT DTM Communication");
            CreateFDTKey(categories, "{036D1491-387B-11D4-86E1-00E0987270B9}", "FDT DTM Device");
            CreateFDTKey(categories, "{036D1496-387B-11D4-86E1-00E0987270B9}", "FDT DTM Included Presentation");
            CreateFDTKey(categories, "{036D1492-387B-11D4-86E1-00E0987270B9}", "FDT DTM Module");
            CreateFDTKey(categories, "{036D1495-387B-11D4-86E1-00E0987270B9}", "FDT DTM Presentation ActiveXControl");
            CreateFDTKey(categories, "{036D1498-387B-11D4-86E1-00E0987270B9}", "FDT FIELDBUS Hart");
            CreateFDTKey(categories, "{036D1497-387B-11D4-86E1-00E0987270B9}", "FDT FIELDBUS Profibus DPV0");
            CreateFDTKey(categories, "{036D1499-387B-11D4-86E1-00E0987270B9}", "FDT FIELDBUS Profibus DPV1");
            categories.Close();
        }

        /// <summary>
        /// Removes all registrations
        /// </summary>
        /// <param name="ClassId">Guid as string</param>
        /// <param name="category">category id</param>
        public static void UnregisterAll(string ClassId, string category)
        {
            RegistryKey p = Registry.ClassesRoot.OpenSubKey(@"CLSID\{" + ClassId + @"}\Implemented Categories", true);
            // DeleteSubKey throws when the category subkey is missing, so unregistering a class
            // that was never registered fails.
            p.DeleteSubKey(category);
            p.Close();
        }
    }
}
