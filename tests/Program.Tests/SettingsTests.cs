/*
 * Checks that ConfigFile values survive a save and a fresh load, that an autosaving IniFile writes
 * each change through and drops a key set to None, that missing or damaged files yield defaults,
 * and that HttpUploader posts a file and reports the reply or a failure. Each test writes inside
 * its own temporary folder, which Dispose deletes.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

public class SettingsTests : IDisposable
{
    /// <summary>
    /// A fresh GUID per test instance keeps tests from sharing files.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), "settings-tests-" + Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
        if (Directory.Exists(folder))
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void SettingChangedThroughConfigValueIsSavedAndReadOnTheNextLoad()
    {
        string path = Path.Combine(folder, "settings.ini");
        var config = new ConfigFile(path);
        // SetAndSave writes at once, so a second ConfigFile on the same path reads the new values.
        config.CreateInt("width", 800).SetAndSave(1920);
        config.CreateBool("vsync", false, LoadMode.Immediate).SetAndSave(true);
        config.CreatePercent("music", 1f).SetAndSave(0.25f);
        config.CreateLanguage("language", Language.English).SetAndSave(Language.Japanese);
        config.CreateKeyBinding("jump", Key.SPACE).SetAndSave(Key.r);

        var reloaded = new ConfigFile(path);
        Assert.Equal(1920, reloaded.CreateInt("width", 800).Value());
        Assert.True(reloaded.CreateBool("vsync", false, LoadMode.Immediate).Value());
        Assert.Equal(0.25f, reloaded.CreatePercent("music", 1f).Value());
        Assert.Equal(Language.Japanese, reloaded.CreateLanguage("language", Language.English).Value());
        Assert.Equal(Key.r, reloaded.CreateKeyBinding("jump", Key.SPACE).Value());
    }

    [Fact]
    public void ProgressInAnAutoSavingIniFileIsReadBackOnTheNextLoadAndNoneRemovesAKey()
    {
        // IniSettings keeps progress in an IniFile with autoSave, under key formats that are hidden.
        string path = Path.Combine(folder, "progress.ini");
        // Each Set is written straight to the file, so a new IniFile on the same path reads it
        // without an explicit save.
        var progress = new IniFile(path, true);
        progress.SetString("status 7", "2");
        progress.SetString("score 3", "41");
        progress.SetMaybe("last save", "slot=2");

        var reloaded = new IniFile(path, true);
        Assert.Equal("2", reloaded.GetString("status 7").GetValue());
        Assert.Equal(41, reloaded.TryGet<int>(int.TryParse, "score 3").GetValue());
        Assert.Equal("slot=2", reloaded.GetString("last save").GetValue());

        // Setting None removes only that key; "score 3" is still read back afterwards.
        reloaded.SetMaybe("last save", MaybeHelper.None);
        Assert.False(new IniFile(path, true).GetString("last save").HasValue());
        Assert.Equal("41", new IniFile(path, true).GetString("score 3").GetValue());
    }

    [Fact]
    public void MissingFileGivesTheDefaultsAndWritesThem()
    {
        string path = Path.Combine(folder, "new", "settings.ini");
        // The "new" subfolder does not exist yet; loading creates it and writes the defaults, as
        // the reads at 274 and 275 show.
        var config = new ConfigFile(path);
        Assert.Equal(0.5f, config.CreatePercent("master", 0.5f).Value());
        Assert.Equal(Key.w, config.CreateKeyBinding("up", Key.w).Value());
        Assert.False(new IniFile(Path.Combine(folder, "none.ini"), true).GetString("status 7").HasValue());

        var reloaded = new IniFile(path, false);
        // A percent is stored as a whole number: 0.5 is written as "50".
        Assert.Equal("50", reloaded.GetString("master").GetValue());
        Assert.Equal(((int)Key.w).ToString(), reloaded.GetString("up").GetValue());
    }

    [Fact]
    public void DamagedFileFallsBackToDefaultsClampsPercentsAndKeepsUnclaimedKeys()
    {
        string path = Path.Combine(folder, "settings.ini");
        Directory.CreateDirectory(folder);
        // The lines hold a line without "=", values that don't parse, a percent above range and a
        // value that itself contains "=".
        File.WriteAllText(path, "no separator here\nwidth=wide\nvsync=maybe\nlanguage=Klingon\nmusic=250\nother=kept=1\n");

        var config = new ConfigFile(path);
        Assert.Equal(800, config.CreateInt("width", 800).Value());
        Assert.True(config.CreateBool("vsync", true, LoadMode.Immediate).Value());
        Assert.Equal(Language.German, config.CreateLanguage("language", Language.German).Value());
        // The stored 250 is clamped, so the percent reads as 1.
        Assert.Equal(1f, config.CreatePercent("music", 0.5f).Value());
        // Loading does not write a valid bool back in place of "maybe".
        Assert.False(new IniFile(path, false).TryGet<bool>(bool.TryParse, "vsync").HasValue());

        // Saving rewrites the file: the unclaimed "other" key keeps everything after its first
        // "=", and the line without a separator is dropped.
        config.CreateInt("width", 800).SetAndSave(1024);
        var reloaded = new IniFile(path, false);
        Assert.Equal("1024", reloaded.GetString("width").GetValue());
        Assert.Equal("kept=1", reloaded.GetString("other").GetValue());
        Assert.False(reloaded.GetString("no separator here").HasValue());
    }

    [Fact]
    public async Task AnalyticsUploadPostsTheFileAndReportsTheReplyOrAFailure()
    {
        // Binding port 0 lets the OS pick a free port, which is released so HttpListener can use
        // it.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string url = "http://127.0.0.1:" + port + "/upload/";
        using var listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();

        // Serves one request: it captures the request body, replies with the given status and
        // text, and returns the body bytes.
        Task<byte[]> Serve(int status, string reply) => Task.Run(async () =>
        {
            HttpListenerContext context = await listener.GetContextAsync();
            var body = new MemoryStream();
            context.Request.InputStream.CopyTo(body);
            context.Response.StatusCode = status;
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
            return body.ToArray();
        });

        var uploader = new HttpUploader();
        byte[] file = { 1, 2, 3, 250 };
        var accepted = new TaskCompletionSource<string>();
        Task<byte[]> received = Serve(200, "thanks");
        // The success callback gets the reply bytes and the failure callback gets nothing; both
        // complete the same TaskCompletionSource.
        uploader.Upload(url, file, reply => accepted.SetResult(Encoding.UTF8.GetString(reply)), () => accepted.SetResult("failed"));
        Assert.Equal("thanks", await accepted.Task.WaitAsync(TimeSpan.FromSeconds(10)));
        Assert.Equal(file, await received);

        var refused = new TaskCompletionSource<string>();
        Task<byte[]> second = Serve(500, "error");
        // A 500 status is reported through the failure callback.
        uploader.Upload(url, file, reply => refused.SetResult("ok"), () => refused.SetResult("failed"));
        Assert.Equal("failed", await refused.Task.WaitAsync(TimeSpan.FromSeconds(10)));
        await second;
    }
}
