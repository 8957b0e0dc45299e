/*
 * Uploads a local file to Giphy as a multipart form post, run as a coroutine by the caller. While
 * it runs it exposes IsUploading and a Progress fraction. On success it builds the page link from
 * the returned id, stores it in Link and hands it to onComplete. Init subscribes to restarts so
 * that Link is cleared. Stop only raises a flag that the upload loop checks once per frame, and
 * the coroutine resets both flags when it finishes.
 */
using System;
using System.Collections;
using System.IO;
using Crystal;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Class that defines the configuration for uploading to Giphy
/// </summary>
public static class Giphy
{
    /// <summary>
    /// Set by Stop and read by the waiting loop; reset at the end of Upload so the next upload
    /// starts uninterrupted.
    /// </summary>
    private static bool Interrupt;

    /// <summary> Giphy public facing key </summary>
    private const string KeyPublic = "YOUR_GIPHY_PUBLIC_KEY";

    /// <summary> Giphy private key </summary>
    private const string KeyPrivate = "YOUR_GIPHY_PRIVATE_KEY";

    /// <summary> Giphy page url </summary>
    public static string Link { get; private set; }

    private static EventManager.GenericAction RestartAction;

    /// <summary> Returns the state of the upload </summary>
    public static bool IsUploading { get; private set; }

    /// <summary> Current progress of the upload </summary>
    public static float Progress { get; private set; }

    /// <summary> Initializes the Giphy class before using it.</summary>
    public static void Init()
    {
        // Without this subscription Link keeps the last uploaded page across restarts.
        EventManager.OnRestart += OnRestart;
    }

    private static void OnRestart()
    {
        Link = null;
    }

    /// <summary>Uploads the image provided to Giphy using the tags provided</summary>
    public static IEnumerator Upload(string imagePath, string mime, string tags, Action<string> onComplete)
    {
        // A call made while another upload is running yields nothing and ends at once.
        if (!IsUploading)
        {
            IsUploading = true;
            Progress = 0f;

            // If the file is missing, no request is sent and onComplete is not called; only the
            // flags are reset below.
            if (File.Exists(imagePath))
            {
                WWWForm form = new WWWForm();
                form.AddField("api_key", KeyPrivate);
                form.AddField("username", "sampleuser");
                form.AddField("tags", tags);
                form.AddBinaryData("file", File.ReadAllBytes(imagePath), Capture.Filename + ".gif", mime);

                WWW www = new WWW("https://upload.giphy.com/v1/gifs", form);
                LogWrap.LogFormat(LogCat.Game, "Uploading {0} to {1} with tags={2}",
                    imagePath, www.url, tags);

                // Interrupt only ends the waiting here; the response is then ignored by the check
                // below.
                while (!Interrupt && !www.isDone)
                {
                    yield return null;

                    // On iPhone, Progress stays at 0 while waiting and only becomes 1 once a
                    // response is accepted.
                    if (Application.platform != RuntimePlatform.IPhonePlayer)
                    {
                        // Weights upload as 90% and download as 10%. For example, upload 1.0 and
                        // download 0.5 give 0.9 + 0.05 = 0.95.
                        Progress = www.uploadProgress * 0.9f + www.progress * 0.1f;
                    }
                }

                if (!Interrupt && ContainsResponse(www))
                {
                    Progress = 1f;
                    JSONNode json = JSON.Parse(www.text);

                    // A parsed reply without a data node is logged as an error, and onComplete is
                    // not called.
                    if (json != null && json["data"] != null)
                    {
                        string id = json["data"]["id"];
                        Link = "https://giphy.com/gifs/" + id;
                        LogWrap.LogFormat(LogCat.Game, "Success: Link = {0}. JSON: {1}", Link, www.text.Trim());
                        onComplete.Invoke(Link);
                    }
                    else
                    {
                        LogWrap.LogError("Giphy upload response error. JSON: " + www.text.Trim());
                    }
                }
            }

            if (Interrupt)
            {
                LogWrap.Log(LogCat.Game, "Giphy upload was stopped at progress " + Progress);
            }

            Interrupt = false;
            IsUploading = false;
        }
    }

    /// <summary> Aborts any upload currently in progress. </summary>
    public static void Stop()
    {
        if (IsUploading)
        {
            Interrupt = true;
        }
    }

    /// <summary>
    /// Returns true only when there is no transport error and the body is non-empty. Otherwise it
    /// logs the cause and fires a modal built from the localised keys Err and ErrOcc.
    /// </summary>
    private static bool ContainsResponse(WWW www)
    {
        bool success = false;

        if (www.error != null)
        {
            LogWrap.LogErrorFormat("WWW error response from {0}: {1}", www.url, www.error);
        }
        else if (string.IsNullOrEmpty(www.text))
        {
            LogWrap.LogErrorFormat("Empty response from {0}", www.url);
        }
        else
        {
            success = true;
        }

        if (!success)
        {
            EventManager.FireModalMsg(new ModalMsgEventArgs(true, "Err", "ErrOcc", ModalMsgId.None));
        }

        return success;
    }
}
