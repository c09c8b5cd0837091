/*
 * Appends timestamped, thread-tagged lines to a log file in C:\TEMP that is named after the
 * running application. The static constructor deletes any old log once and sets an availability
 * flag. Log checks that flag and writes under a shared lock, so the first failed delete or write
 * turns logging off for the rest of the process.
 */
using System;
using System.IO;
using System.Threading;
using System.Reflection;
using System.Diagnostics;
namespace SELBERO.DTM.General
{
  public class SimpleDebug
  {
    static SimpleDebug()
    {
      m_LockObject = new object();
      m_LogAvailable = false;
      m_LogFile = "";

      lock (m_LockObject)
      {
        try
        {
          String appName = AppDomain.CurrentDomain.FriendlyName;
          m_LogFile = Path.Combine("C:\\TEMP", Path.GetFileNameWithoutExtension(appName) + ".LOG");

          // Failing here, for example when the folder does not exist, lands in the catch and
          // leaves logging off.
          File.Delete(m_LogFile);

          m_LogAvailable = true;
        }
        catch
        {
          m_LogAvailable = false;
        }
      }
    }

    /// <summary>
    /// Calls are left out of callers compiled without DEBUG.
    /// </summary>
    [Conditional("DEBUG")]
    public static void Log(string data)
    {
      if (m_LogAvailable)
      {
        lock (m_LockObject)
        {
          String mt = "";
          try
          {
            // Frame 1 is the method that called Log, giving a "Class->Method: " prefix; if the
            // lookup fails, the prefix stays empty.
            MethodBase caller = new StackFrame(1).GetMethod();
            mt = caller.ReflectedType.Name + "->" + caller.Name + ": ";
          }
          catch
          {
          }
          try
          {
            File.AppendAllText(m_LogFile,
              System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "-" +
              Thread.CurrentThread.ManagedThreadId.ToString("000") + ": " + mt + data + Environment.NewLine);
          }
          catch
          {
            m_LogAvailable = false;
          }
        }
      }
    }
    static object m_LockObject;
    static Boolean m_LogAvailable;
    static string m_LogFile;
  }
}
