/*
 * Measures time in milliseconds from the high-resolution performance counter. The
 * constructor turns the counter frequency into ticks per millisecond, and every reading divides
 * raw ticks by it. SetStart records the origin for both elapsed properties. TimeElapstIncMS moves
 * its own origin to now on each read, giving the time since the previous read.
 */
using System;
using System.Runtime.InteropServices;

namespace SELBERO.DTM.General
{
  [ComVisible(false)]
  public class PerformanceTime
  {
    public PerformanceTime()
    {
      Int64 frequ = 1;

      QueryPerformanceFrequency(ref frequ);
      // A frequency of 10,000,000 counts per second gives 10,000 ticks per millisecond, so 25,000
      // ticks convert to 2.5 ms.
      _frequency = frequ / 1000.0;
    }

    public static Int64 CurrentTimeTick
    {
      get
      {
        Int64 currentTicks = 0;
        QueryPerformanceCounter(ref currentTicks);
        return currentTicks;
      }
    }

    public double CurrentTimeMS
    {
      get
      {
        Int64 currentTicks = 0;
        QueryPerformanceCounter(ref currentTicks);
        return ((double)currentTicks / _frequency);
      }

    }

    public double TimeElapstMS
    { 
      get
      {
        Int64 currentTicks = 0;

        QueryPerformanceCounter(ref currentTicks);
        // Before SetStart the origin is zero, so the result equals CurrentTimeMS.
        return ((double)(currentTicks - _startTick) / _frequency);
      }
    }

    public double TimeElapstIncMS
    {
      get
      {
        Int64 currentTicks = 0;
        Int64 lastStartTick = _startTickInc;
        QueryPerformanceCounter(ref currentTicks);
        _startTickInc = currentTicks;
        return ((double)(currentTicks - lastStartTick) / _frequency);
      }
    }

    public void SetStart()
    {
      Int64 currentTicks = 0;
      QueryPerformanceCounter(ref currentTicks);
      _startTick = currentTicks;
      _startTickInc = currentTicks;
    }

    /// <summary>
    /// Convert.ToInt64 rounds to the nearest whole tick; Ticks2MS performs the reverse conversion.
    /// </summary>
    public long MS2Ticks(double ms)
    {
      return Convert.ToInt64(ms * _frequency);
    }

    public double Ticks2MS(long ticks)
    {
      return (ticks / _frequency);
    }


    // The high-resolution counter through Stopwatch, which has no kernel32 to call under Mono.
    private static int QueryPerformanceCounter(ref Int64 lpPerformanceCount)
    {
      lpPerformanceCount = System.Diagnostics.Stopwatch.GetTimestamp();
      return 1;
    }

    private static int QueryPerformanceFrequency(ref Int64 lpFrequency)
    {
      lpFrequency = System.Diagnostics.Stopwatch.Frequency;
      return 1;
    }

    private double _frequency;
    private Int64 _startTick;
    private Int64 _startTickInc;
  }
}
