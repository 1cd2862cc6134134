/*
 * Records gameplay events as text lines in a local log file and sends them to an HTTP endpoint
 * from time to time. Each Log method builds a string array that starts with a decoded tag and
 * passes it to WriteEntry. WriteEntry adds the UTC time, the value of GetOrCreateSecret from the
 * ini settings, and a build value. FlushIfDue limits UploadPending to one run per UploadInterval.
 * UploadPending compresses the log into a randomly named file, deletes the log, and sends each
 * file that matches a pattern. pendingUploads holds the paths of requests still in flight, and
 * UploadCallback clears a path when its request finishes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Ionic.Zlib;

public sealed class AnalyticsUploader
{
  /// <summary>
  /// Seconds, compared with ToSeconds in FlushIfDue, so 900 allows at most one timed upload every
  /// fifteen minutes.
  /// </summary>
  private static readonly float UploadInterval = 900f;
  /// <summary>
  /// Paths with a request in flight. UploadPending skips them so a file is not sent twice while it
  /// waits, and both callbacks remove the path again.
  /// </summary>
  private HashSet<string> pendingUploads = new HashSet<string>();
  /// <summary>
  /// Starts at Time(0UL), so the first FlushIfDue uploads once Time.Now() is at least
  /// UploadInterval seconds past that value.
  /// </summary>
  private Time lastUpload = new Time(0UL);

  public AnalyticsUploader()
  {
  }

  private string GetLogPath() => Path.Combine(GameEnvironment.DataDirectory, ResourceStrings.DecodeString(604534351));

  private string GetUploadUrl() => string.Format(ResourceStrings.DecodeString(604534717), DebugFlags.SteamAppId);

  public void LogDragAction(bool enabled, Index2 boardSize, Index2 boardCells) => this.WriteEntry(new string[6]
  {
    ResourceStrings.DecodeString(604534703),
    enabled.ToString(),
    boardSize.X.ToString(),
    boardSize.Y.ToString(),
    boardCells.X.ToString(),
    boardCells.Y.ToString()
  });

  public void LogLanguageChange(Language language, bool scanlines, bool vignette) => this.WriteEntry(new string[4]
  {
    ResourceStrings.DecodeString(604534682),
    language.ToString(),
    scanlines.ToString(),
    vignette.ToString()
  });

  public void LogMissionStart(MissionID missionId, int num, bool result) => this.WriteEntry(new string[4]
  {
    ResourceStrings.DecodeString(604534657),
    missionId.ToString(),
    num.ToString(),
    result.ToString()
  });

  public void LogMissionData(MissionID missionId, string eventId, int choiceIndex, byte[] state, bool selected)
  {
    // The binary state is zlib-compressed and then Base64-encoded, so it fits inside a single text
    // line of the log.
    string str = Convert.ToBase64String(ZlibStream.CompressBuffer(state));
    this.WriteEntry(new string[6]
    {
      ResourceStrings.DecodeString(604534764),
      missionId.ToString(),
      eventId,
      choiceIndex.ToString(),
      str,
      selected.ToString()
    });
  }

  public void LogStartup() => this.WriteEntry(new string[1]
  {
    ResourceStrings.DecodeString(604534746)
  });

  public void LogShutdown() => this.WriteEntry(new string[1]
  {
    ResourceStrings.DecodeString(604534726)
  });

  public void LogMissionState(MissionContext missionContext)
  {
    ByteWriter writer = new ByteWriter();
    // The version integer is written ahead of the context bytes, so it is the first value in the
    // compressed blob.
    writer.WriteInt(MissionScreen.MaxSaveVersion);
    missionContext.Write(writer);
    string str = Convert.ToBase64String(ZlibStream.CompressBuffer(writer.ToArray()));
    this.WriteEntry(new string[2] { ResourceStrings.DecodeString(604534573), str });
  }

  public void LogReset() => this.WriteEntry(new string[1]
  {
    ResourceStrings.DecodeString(604534555)
  });

  public void LogQuit() => this.WriteEntry(new string[1]
  {
    ResourceStrings.DecodeString(604534528)
  });

  public void LogPuzzleStart(PuzzleID puzzle) => this.WriteEntry(new string[2]
  {
    ResourceStrings.DecodeString(604534637),
    puzzle.ToString()
  });

  public void LogPuzzleSolved(PuzzleID puzzle, int moves) => this.WriteEntry(new string[3]
  {
    ResourceStrings.DecodeString(604534617),
    puzzle.ToString(),
    moves.ToString()
  });

  public void LogMessage(string file) => this.WriteEntry(new string[2]
  {
    ResourceStrings.DecodeString(604534602),
    file
  });

  public void WriteEntry(string[] fields)
  {
    // AppendText creates the file if it is missing. The writer is disposed after each entry, so
    // the line is on disk before the method returns.
    using (StreamWriter streamWriter = File.AppendText(this.GetLogPath()))
    {
      string format = ResourceStrings.DecodeString(604534961);
      DateTime utcNow = DateTime.UtcNow;
      // Read on every entry, so the line always carries the setting's current value.
      string userId = GameLogic.Instance.IniSettings.GetOrCreateSecret();
      string build = DebugFlags.grj;
      string joined = string.Join(ResourceStrings.DecodeString(604534943), fields);
      object[] objArray = new object[4]
      {
        utcNow,
        userId,
        build,
        joined
      };
      // The format receives four arguments in this order: UTC time, secret, build value, and the
      // joined fields.
      string line = string.Format(format, objArray);
      streamWriter.WriteLine(line);
    }
  }

  public void FlushIfDue()
  {
    // Example: if 600 seconds have passed since lastUpload, 600 < 900 and the method returns
    // without uploading.
    if ((Time.Now() - this.lastUpload).ToSeconds() < AnalyticsUploader.UploadInterval)
      return;
    // The time is stored before the upload starts, so a failed request still waits a full interval
    // before the next timed attempt.
    this.lastUpload = Time.Now();
    this.UploadPending();
  }

  public void UploadPending()
  {
    // With no current log, the method returns here and also skips the loop below, so compressed
    // files already on disk are not resent on this call.
    if (!File.Exists(this.GetLogPath()))
      return;
    // The whole log is read into memory, compressed, and saved under a prefix, six random
    // characters and a suffix, so each call writes a new file.
    File.WriteAllBytes(Path.Combine(GameEnvironment.DataDirectory, ResourceStrings.DecodeString(604534935) + Utility.RandomString(GameEnvironment.CurrentSession, 6) + ResourceStrings.DecodeString(604534920)), ZlibStream.CompressBuffer(File.ReadAllBytes(this.GetLogPath())));
    // Deleting the log after the copy means later entries start a fresh file.
    File.Delete(this.GetLogPath());
    // Every file that matches the decoded pattern is considered, not only the file just written.
    foreach (string file in Directory.GetFiles(GameEnvironment.DataDirectory, ResourceStrings.DecodeString(604535036)))
    {
      // Each file gets its own callback object, so the handlers know which path they belong to.
      AnalyticsUploader.UploadCallback callback = new AnalyticsUploader.UploadCallback();
      callback.Owner = this;
      callback.FilePath = file;
      if (!this.pendingUploads.Contains(callback.FilePath))
      {
        this.pendingUploads.Add(callback.FilePath);
        byte[] array = File.ReadAllBytes(callback.FilePath);
        GameLogic.Instance.HttpUploader.Upload(this.GetUploadUrl(), array, new Action<byte[]>(callback.OnUploaded), new Action(callback.OnUploadFailed));
      }
    }
  }

  private sealed class UploadCallback
  {
    public string FilePath;
    public AnalyticsUploader Owner;

    internal void OnUploaded(byte[] bytes)
    {
      // The reply is decoded as UTF-8 and compared with an expected string. Any other reply leaves
      // the file on disk for a later call.
      if (Encoding.UTF8.GetString(bytes) == ResourceStrings.DecodeString(604534356))
        File.Delete(this.FilePath);
      // The path is removed whatever the reply, so a later UploadPending can send the file again.
      this.Owner.pendingUploads.Remove(this.FilePath);
    }

    internal void OnUploadFailed() => this.Owner.pendingUploads.Remove(this.FilePath);
  }
}
