using System;
using System.Net.Http;
using System.Threading.Tasks;

/// <summary>
/// Sends data to a web address in the background. The callbacks run on a worker thread when the
/// reply arrives; one at a time, so two replies never run their callbacks together.
/// </summary>
public sealed class HttpUploader
{
    private static readonly HttpClient client = new HttpClient();
    private readonly object callbackLock = new object();

    /// <summary>
    /// POSTs the bytes and returns at once. A successful reply passes its body to onOk; a failed
    /// request or a reply with an error status calls onFail.
    /// </summary>
    public void Upload(string url, byte[] data, Action<byte[]> onOk, Action onFail)
    {
        Task.Run(async () =>
        {
            byte[] reply;
            try
            {
                using (ByteArrayContent content = new ByteArrayContent(data))
                using (HttpResponseMessage response = await client.PostAsync(url, content).ConfigureAwait(false))
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        reply = null;
                    }
                    else
                    {
                        reply = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    }
                }
            }
            catch (Exception)
            {
                // Network errors, time-outs and unusable addresses all count as a failed upload.
                reply = null;
            }
            lock (callbackLock)
            {
                if (reply == null)
                {
                    onFail();
                }
                else
                {
                    onOk(reply);
                }
            }
        });
    }
}
