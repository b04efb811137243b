/*
 * Records elapsed-time milestones during startup and, when a timing pipe exists, streams named
 * clock readings to it. An instance's stopwatch starts when it is built. AddTimeMark buffers marks
 * until DumpPreLogMessages replays them to the debug log; after that, marks go straight to the
 * log, and both paths run under one lock. The static side opens the named pipe lazily on the first
 * IsBenchmarkingEnabled read and remembers a failed attempt. NoteClock writes ASCII "note, clock"
 * lines to the pipe, and the flushing variants push buffered bytes out at key points.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Text;
using Microsoft.Win32.SafeHandles;
using meldanix.helpers;
using meldanix.interfaces;

namespace meldanix.controllers
{
  public class StopWatchLogger
  {
    private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(StopWatchLogger));

    private readonly Stopwatch sw;
    /// <summary>
    /// Timestamped marks collected before the log is ready; they are read only once, by
    /// DumpPreLogMessages.
    /// </summary>
    private readonly List<string> startupMilestones = new List<string>();
    private readonly object _startupMilestonesLock = new object();
    /// <summary>
    /// Set once by DumpPreLogMessages and never cleared. It is guarded by the same lock as the
    /// list, so no mark is appended after the replay has run.
    /// </summary>
    private bool logInitialized;

    public static string noteProgramStatic = "Program static members initialized";
    public static string noteProgramMain = "Program.Main entered";
    public static string noteMainWindowConstructed = "Main window constructed";
    public static string noteViewContStartLoop = "View controller starting loop";
    public static string noteLinkPanelLoaded = "Main window link panel load handling complete";
    public static string noteStartPageInitBegin  = "Start page initialize begin";
    public static string noteStartPageInitComplete = "Start page initialize complete";
    public static string noteAIVPageShownForCat = "ActionItemView page shown for category: ";
    public static string noteAIVPageLoadedForCat = "ActionItemView page loaded for category: ";

    /// <summary>
    /// Indexed by (int)FlushedNotes, so these entries must stay in the same order as the enum
    /// members below.
    /// </summary>
    private static readonly string[] FlushedNoteStrings = {
      "Exiting app",
      "GenerateProfilerHistoryDiffs has started diffs",
      "Start page just rendered"
    };
    public enum FlushedNotes
    {
      FinalMessage,
      ProfilerDiffsStarted,
      StartPageRendered
    }

    public StopWatchLogger()
    {
      sw = new Stopwatch();
      sw.Start();
    }

    public void AddTimeMark(string mark)
    {
      lock (_startupMilestonesLock)
      {
        if (!logInitialized)
        {
          // TimeSpan text comes first, e.g. "00:00:01.2345678 Program.Main entered".
          startupMilestones.Add( sw.Elapsed + " " + mark);
        }
        else
        {
          LOG.Debug(sw.Elapsed + " " + mark);
        }
      }
    }
    public void DumpPreLogMessages()
    {
      lock (_startupMilestonesLock)
      {
        logInitialized = true;
        foreach (string preinitMessage in startupMilestones)
        {
          LOG.Debug(preinitMessage);
        }
      }
    }
    /// <summary>
    /// Seconds since an arbitrary tick origin. For example, a timestamp of 30,000,000 at a
    /// Frequency of 10,000,000 gives 3.0, so only differences between readings carry meaning.
    /// </summary>
    public static double Clock()
    {
      return (double)Stopwatch.GetTimestamp() / (double)Stopwatch.Frequency;
    }

    /// <summary>
    /// Latches a failed connection so later checks skip the CreateFile call. Nothing resets it, so
    /// a pipe created later is never picked up.
    /// </summary>
    private static bool pipeCouldNotBeConnected = false;
    private static FileStream pipeStream = null;
    public static bool IsBenchmarkingEnabled
    {
      get
      {
        if (pipeStream == null && !pipeCouldNotBeConnected)
        {
          pipeCouldNotBeConnected = !TryConnectToPipe();
        }

        return (pipeStream != null);
      }
    }
    public static void NoteClock(string note, double clock)
    {
      if (IsBenchmarkingEnabled)
      {
        ASCIIEncoding ascii = new ASCIIEncoding();
        byte[] bytesToWrite = ascii.GetBytes(note + ", " + clock + "\n");
        pipeStream.Write(bytesToWrite, 0, bytesToWrite.Length);
      }
    }
    public static void NoteClockAndFlush(FlushedNotes flushedNote, double clock)
    {
      // The enum cast selects the text. When benchmarking is off, nothing is written and
      // pipeStream stays null, so the flush below is skipped too.
      NoteClock(FlushedNoteStrings[(int)flushedNote], clock);

      if (pipeStream != null)
      {
        pipeStream.Flush();
      }
    }
    public static void NoteFinalClock(double clock)
    {
      NoteClockAndFlush(FlushedNotes.FinalMessage, clock);
    }
    /// <summary>
    /// Opens an existing pipe for writing only. OPEN_EXISTING makes the call fail, rather than
    /// create anything, when no pipe server is listening.
    /// </summary>
    private static bool TryConnectToPipe()
    {
      var accessType = 0x40000000u; // GENERIC_WRITE
      var from = Win32Interop.CreateFile("\\\\.\\pipe\\MELDANIX\\Bundle\\TimingPipe",
                                         accessType,
                                         0, 
                                         new IntPtr(0),
                                         3, //OPEN_EXISTING 
                                         0x40000000u, // FILE_FLAG_OVERLAPPED
                                         new IntPtr(0));

      if (from.IsInvalid)
      {
        return false;
      }
      // The FileStream takes over the handle, and isAsync=true matches the overlapped flag the
      // handle was opened with.
      pipeStream = new FileStream(from, FileAccess.Write, 1024, true);
      return true;
    }
  }
}
