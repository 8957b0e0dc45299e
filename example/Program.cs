// Host side: starts the scene as the Unity player would, runs it and prints the log.
// Usage: dotnet run --project example [prefs file]   (a second start sees what the first saved)
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.PrefsFile = args.Length > 0 ? args[0] : "example.prefs";
        Scene.Build();
        Host.Run(2f);

        // The player reads the what's-new notice, if it shows, and closes it.
        ModalMsgMenu notice = Scene.Canvas.GetComponentInChildren<WhatsNewMenu>()?.GetComponent<ModalMsgMenu>();
        if (notice != null)
        {
            Console.WriteLine("What's new: " + notice.GetComponentInChildren<UnityEngine.UI.Text>().text);
            notice.Deactivate();
            Host.Run(1f);
        }

        Console.WriteLine("Open under the canvas:");
        foreach (Transform menu in Scene.Canvas.transform)
        {
            Console.WriteLine("  " + menu.gameObject.name);
        }
        foreach (AudioSource audio in UnityEngine.Object.FindObjectsOfType<AudioSource>())
        {
            if (audio.isPlaying)
            {
                Console.WriteLine("Playing: " + audio.gameObject.name + " at " + audio.transform.position);
            }
        }
        Console.WriteLine("Coins " + Coins.Total + ", shields " + Shields.Total + ", avatar " + Avatars.Idx);
        Host.Quit();
    }
}
