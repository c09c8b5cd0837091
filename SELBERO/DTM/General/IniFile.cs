/*
 * Reads and writes single key/value pairs in one INI file through the Windows profile-string
 * functions, with the file path fixed at construction.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace SELBERO.DTM.General
{
  public class IniFile
  {
    public string Path
    {
      get { return m_Path; }
    }

    #region Import functions
    [DllImport("kernel32")]
    private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

    [DllImport("kernel32")]
    private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
    #endregion
    string m_Path = "";

    public IniFile(String path)
    {
      m_Path = path;
    }

    public void IniWriteValue(string Section, string Key, string Value)
    {
      WritePrivateProfileString(Section, Key, Value, m_Path);
    }

    /// <summary>
    /// Results are limited by the 2048-character buffer, so longer values come back truncated; a
    /// missing section or key returns devvalue.
    /// </summary>
    public string IniReadValue(string Section, string Key, string devvalue)
    {
      StringBuilder temp = new StringBuilder(2048);
      GetPrivateProfileString(Section, Key, devvalue, temp, 2047, m_Path);
      return temp.ToString();
    }
  }
}
