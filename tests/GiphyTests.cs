using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks the Giphy upload coroutine against a local upload server that the host maps in place of
/// the Giphy upload address. Upload writes the bytes to a temp file and starts the coroutine on the
/// canvas, and can call Stop straight after. It then pumps frames until the upload ends. The tests
/// check the link built from the server's answer, the posted file and fields, the error box for a
/// failed upload and what stopping does.
/// </summary>
public class GiphyTests : SceneTest, IDisposable
{
    private readonly GiphyServer.UploadServer Server = new GiphyServer.UploadServer();
    private readonly string File1 = Path.GetTempFileName();
    private string Got;

    public GiphyTests()
    {
        Host.MapUrl("https://upload.giphy.com", Server.Url);
    }

    public void Dispose()
    {
        Server.Dispose();
        File.Delete(File1);
    }

    private void Upload(byte[] data, bool stop = false)
    {
        File.WriteAllBytes(File1, data);
        Scene.Canvas.StartCoroutine(Giphy.Upload(File1, "image/gif", "oops", l => Got = l));
        if (stop)
        {
            Giphy.Stop();
        }
        // Sleeping gives the HTTP answer time to arrive on its own thread, and each frame resumes
        // the coroutine; 300 rounds of 10 ms cap the wait at about 3 seconds.
        for (int i = 0; i < 300 && Giphy.IsUploading; i++)
        {
            Thread.Sleep(10);
            Host.Frame();
        }
    }

    [Fact]
    public void UploadPostsFileProgressesToOneAndLinksTheAnswersIdUntilRestart()
    {
        byte[] gif = { 71, 73, 70, 56, 57, 97 };
        Upload(gif);
        // The expected id is the first 16 hex digits of the payload's SHA-256 in lower case, so
        // the link must come from the server's answer for exactly these bytes.
        string id = Convert.ToHexString(SHA256.HashData(gif)).Substring(0, 16).ToLower();
        Assert.Equal("https://giphy.com/gifs/" + id, Giphy.Link);
        Assert.Equal(Giphy.Link, Got);
        Assert.Equal(1f, Giphy.Progress);
        Assert.Equal(gif, Server.LastFile);
        Assert.Equal("capture.gif", Server.LastFileName);
        Assert.Equal("oops", Server.LastFields["tags"]);
        Assert.DoesNotContain(Host.Logs, l => l.StartsWith("Error"));

        EventManager.FireRestart();
        Assert.Null(Giphy.Link);
    }

    [Fact]
    public void MissingFileMakesNoRequestAndEmptyFileShowsError()
    {
        // With the file gone the coroutine never starts an upload, and half a second later no
        // message box has appeared either.
        File.Delete(File1);
        Scene.Canvas.StartCoroutine(Giphy.Upload(File1, "image/gif", "oops", l => Got = l));
        Assert.False(Giphy.IsUploading);
        Host.Run(0.5f);
        Assert.Equal(0, Count<ModalMsgMenu>());

        Upload(new byte[0]);
        Assert.Null(Got);
        Assert.Null(Giphy.Link);
        Transform msg = Find<ModalMsgMenu>().transform;
        Assert.Equal("Error", msg.GetChild(0).GetComponent<Text>().text);
        Assert.Equal("An error occurred. Please try again.", msg.GetChild(1).GetComponent<Text>().text);
    }

    [Fact]
    public void StopAbandonsTheWaitAndAStopWhileIdleIsNotKept()
    {
        Upload(new byte[] { 1 }, true);
        Assert.Contains(Host.Logs, l => l.Contains("was stopped"));
        Assert.Null(Got);
        Assert.Null(Giphy.Link);
        Assert.Equal(0, Count<ModalMsgMenu>());

        // This Stop comes while nothing is uploading, and the next upload must still finish with a
        // link.
        Giphy.Stop();
        Upload(new byte[] { 2 });
        Assert.NotNull(Giphy.Link);
    }
}
