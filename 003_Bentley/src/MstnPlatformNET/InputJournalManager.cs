/*
 * Exposes input journal recording controls as static members that call straight into native
 * functions; the class holds no state of its own.
 */
using Bentley.GeometryNET;
using System.Runtime.InteropServices;

namespace Bentley.MstnPlatformNET
{
  /// <summary>
  /// Users of this class can request to receive point input journal data from stub file.
  /// </summary>
  public class InputJournalManager
  {
    /// <summary>
    /// Ends the current journal recording and opens a new output file for continued recording.
    /// YOU MUST CALL THIS METHOD IF Config Var InputJournalRecord = 0 !!!!!
    /// <seealso cref="P:Bentley::MstnPlatformNET::InputJournalManager::IsRecordingActive" />
    /// </summary>
    public static void RecordReset()
    {
      // Delegates entirely to inputJournal_reset and does not check IsRecordingActive first.
      Module1.inputJournal_reset();
    }

    /// <summary>
    /// Determines whether Point/Stub recording mode is active.
    /// Calling BeginRecording() API or enabling InputJournalRecord Config Var will set recording mode to active.
    /// <seealso cref="M:Bentley::MstnPlatformNET::InputJournalManager::RecordReset" />
    /// </summary>
    /// <value>
    /// 	<c>true</c> if this instance is recording active; otherwise, <c>false</c>.
    /// </value>
    public static bool IsRecordingActive
    {
      [return: MarshalAs(UnmanagedType.U1)] get
      {
        // Read from inputJournal_isRecording on every access and never cached, so each read reflects the current
        // recording state.
        return Module1.inputJournal_isRecording();
      }
    }
  }
}
