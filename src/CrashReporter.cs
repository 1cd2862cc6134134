/*
 * Installs a process-wide handler for unhandled exceptions. On a crash it writes a text report
 * into a folder under the game's data directory and zips that whole directory into the temp
 * folder. It then fills a script template with the version, product name, a secret, the report
 * text, the zip path and the zip's Base64 content. It writes the script to the temp folder, starts
 * it, and ends the process with code 1. Nothing happens unless RegisterHandler has run first.
 */
using System;
using Ionic.Zip;
using System.Runtime.InteropServices;
using System.Diagnostics;

public sealed class CrashReporter {
    public CrashReporter() {
    }

    private static readonly string reportScriptTemplate = ResourceStrings.DecodeString(604567250);

    public static void RegisterHandler(){
        // Each call adds one more subscription to the current AppDomain's event.
        System.AppDomain.CurrentDomain.UnhandledException += new System.UnhandledExceptionEventHandler(OnUnhandledException);
    }

    private static void OnUnhandledException(object sender, System.UnhandledExceptionEventArgs e){
        System.Exception exception = (System.Exception)(e.ExceptionObject);
        // The two file names and the library description are joined with the same separator
        // string.
        string args = GameEnvironment.PrimaryFileName.Trim() +ResourceStrings.DecodeString(604540701) + GameEnvironment.SecondaryFileName.Trim() +
            ResourceStrings.DecodeString(604540701) +DescribeLoadedLibraries().Trim();

        // The report's file name is built from the current time through a format string.
        string datePart = string.Format(ResourceStrings.DecodeString(604540694), System.DateTime.Now);
        string filePath    = System.IO.Path.Combine(GameEnvironment.DataDirectory, ResourceStrings.DecodeString(604540787), datePart +ResourceStrings.DecodeString(604540775));
        // Creates the report folder if it is missing, before WriteAllText needs it.
        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(filePath));

        string fileContent = string.Format(ResourceStrings.DecodeString(604540756), DebugFlags.Version, exception.Message, exception.StackTrace, args);
        System.IO.File.WriteAllText(filePath, fileContent);

        string zipFilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), DebugFlags.ProductName +ResourceStrings.DecodeString(604549267));
        using(ZipFile zip = new ZipFile()) {
            // The report was written inside DataDirectory above, so the archive includes it; that
            // order matters.
            zip.AddDirectory(GameEnvironment.DataDirectory);
            using(var w = System.IO.File.Create(zipFilePath)) {
                zip.Save(w);
            }
        }
        // The whole zip is read into memory and carried in the script as Base64 text.
        string encoded = Convert.ToBase64String(System.IO.File.ReadAllBytes(zipFilePath));

        // When IniSettings is not loaded, a random 18-character string takes the place of the
        // stored secret, so a report can still be built.
        string secret = GameLogic.Instance.IniSettings == null
            ? Utility.RandomString(GameEnvironment.CurrentSession, 18)
            : GameLogic.Instance.IniSettings.GetOrCreateSecret();

        // Replace swaps every occurrence of each placeholder, one placeholder after another.
        string reportScriptContent = reportScriptTemplate
            .Replace(ResourceStrings.DecodeString(604549340), DebugFlags.Version)
            .Replace(ResourceStrings.DecodeString(604549319), DebugFlags.ProductName)
            .Replace(ResourceStrings.DecodeString(604549157), secret)
            .Replace(ResourceStrings.DecodeString(604549133), fileContent)
            .Replace(ResourceStrings.DecodeString(604549239), zipFilePath)
            .Replace(ResourceStrings.DecodeString(604549212), encoded);

        string reportScript = System.IO.Path.Combine(System.IO.Path.GetTempPath(), DebugFlags.ProductName +ResourceStrings.DecodeString(604549365));
        System.IO.File.WriteAllText(reportScript, reportScriptContent);

        // The script runs as a separate process, started before Exit(1) ends this one.
        Process.Start(reportScript);
        System.Environment.Exit(1);
    }

    /// <summary>
    /// On Windows, this tries LoadLibrary on each of five names and notes whether each one loaded.
    /// On other platforms it appends one fixed text instead.
    /// </summary>
    private static string DescribeLoadedLibraries(){
        System.Text.StringBuilder builder = new System.Text.StringBuilder(ResourceStrings.DecodeString(604549189));
                if(GameEnvironment.PlatformKind == Platform.Windows) {
                        foreach(string library in (new string[] {ResourceStrings.DecodeString(604549549), ResourceStrings.DecodeString(604549533), ResourceStrings.DecodeString(604549522), ResourceStrings.DecodeString(604549629), ResourceStrings.DecodeString(604549614)})) {
                                string loadedString = NativeMethods.LoadLibrary(library) != System.IntPtr.Zero ? ResourceStrings.DecodeString(604549582) : ResourceStrings.DecodeString(604549591);
                                builder.Append(string.Format(ResourceStrings.DecodeString(604549568), library, loadedString));
                        }
                } 
                 else {
                        builder.Append(ResourceStrings.DecodeString(604549421));
                }
                return builder.ToString();
        }

    /// <summary>
    /// LoadLibrary returns a zero handle when a library cannot be loaded, and
    /// DescribeLoadedLibraries counts that as not loaded.
    /// </summary>
    public static class NativeMethods {
        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
        public static extern System.IntPtr LoadLibrary(string fileName);
        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
        public static extern bool FreeLibrary(System.IntPtr module);
        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress")]
        public static extern System.IntPtr GetProcAddress(System.IntPtr module, string procName);
    } 
}
