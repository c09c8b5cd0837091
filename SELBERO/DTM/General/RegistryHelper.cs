/*
 * Wraps registry access so that callers get a success flag, a default or null instead of
 * exceptions. The value methods join mainsection and a non-empty subsection with a backslash, so
 * "Settings" and "Device" become "Settings\Device". They open that path under the given root key
 * and catch every error.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;

namespace SELBERO.DTM.General
{
  public static class RegistryHelper
  {
    public static bool DeleteRegKey(RegistryKey hKey, String section)
    {
      bool rcode = false;
      try
      {
        // With false as the second argument, a missing key raises nothing and counts as success; a
        // key that still has subkeys throws and returns false.
        hKey.DeleteSubKey(section, false);
        rcode = true;
      }
      catch
      {
        rcode = false;
      }
      return rcode;
    }

    public static bool DeleteRegValue(RegistryKey hKey, String mainsection, String subsection, String Key)
    {
      bool rcode = false;
      RegistryKey regSection = null;
      try
      {
        rcode = false;
        if (!String.IsNullOrEmpty(subsection))
          mainsection += "\\" + subsection;

        regSection = hKey.OpenSubKey(mainsection, true);
        if (regSection == null)
          return rcode;
        // Throws when the value is absent, so deleting a missing value reports false.
        regSection.DeleteValue(Key);
        rcode = true;
      }
      catch
      {
        rcode = false;
      }
      finally
      {
        if (regSection != null)
          regSection.Close();
      }
      return rcode;
    }

    public static Object GetRegValue(RegistryKey hKey, String mainsection, String subsection, String key, Object defval)
    {
      Object valueObject = defval;
      RegistryKey regSection = null;
      try
      {
        if (!String.IsNullOrEmpty(subsection))
          mainsection += "\\" + subsection;

        // Opened read-only; a missing key or a missing value yields defval.
        regSection = hKey.OpenSubKey(mainsection, false);
        if (regSection != null)
          valueObject = regSection.GetValue(key, defval);
      }
      catch (Exception)
      {
      }
      finally
      {
        if (regSection != null)
          regSection.Close();
      }
      return valueObject;
    }

    public static bool SetRegValue(RegistryKey hKey, String mainsection, String subsection, String Key, int value)
    {
      bool rcode = false;
      RegistryKey regSection = null;
      try
      {
        rcode = false;
        if (!String.IsNullOrEmpty(subsection))
          mainsection += "\\" + subsection;

        regSection = hKey.OpenSubKey(mainsection, true);
        // A missing path is created, so writing never needs the key to exist first.
        if (regSection == null)
          regSection = hKey.CreateSubKey(mainsection);
        // Always stored as a 32-bit DWORD.
        regSection.SetValue(Key, value, RegistryValueKind.DWord);
        rcode = true;
      }
      catch
      {
        rcode = false;
      }
      finally
      {
        if (regSection != null)
          regSection.Close();
      }
      return rcode;
    }

    public static bool SetRegValue(RegistryKey hKey, String mainsection, String subsection, String Key, Object value)
    {
      bool rcode = false;
      RegistryKey regSection = null;
      try
      {
        rcode = false;
        if (!String.IsNullOrEmpty(subsection))
          mainsection += "\\" + subsection;

        regSection = hKey.OpenSubKey(mainsection, true);
        if (regSection == null)
          regSection = hKey.CreateSubKey(mainsection);
        // Without a kind, the registry type follows the runtime type of value; a string, for
        // example, becomes a string value.
        regSection.SetValue(Key, value);
        rcode = true;
      }
      catch
      {
        rcode = false;
      }
      finally
      {
        if (regSection != null)
          regSection.Close();
      }
      return rcode;
    }

    /// <summary>
    /// Returns null when the key cannot be opened or listing fails, and an empty list when it has
    /// no subkeys, so callers must tell the two apart.
    /// </summary>
    public static List<String> EnumerateSections(RegistryKey hKey, String Section)
    {
      List<String> baseSection = null;
      try
      {
        using (RegistryKey key = hKey.OpenSubKey(Section, false))
        if (key != null)
        {
          baseSection = new List<string>();
          String[] sa = key.GetSubKeyNames();
          for (int i = 0; i < sa.Length; i++)
            baseSection.Add(sa[i]);
        }
      }
      catch
      {
      }
      return baseSection;
    }
  }
}
