// Stand-in for the Unity engine (UnityEngine.Application, RuntimePlatform, Screen, SystemInfo): the device as the
// host describes it.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17,
        TizenPlayer = 23
    }

    public static class Application
    {
        public static RuntimePlatform platform { get { return Host.Platform; } }

        public static bool isEditor { get { return Host.IsEditor; } }

        /// <summary>Nothing is opened: the URL is recorded (Host.LastUrl) and logged.</summary>
        public static void OpenURL(string url)
        {
            Host.LastUrl = url;
            Debug.Log("Application.OpenURL: " + url);
        }
    }

    public static class Screen
    {
        public static int width { get { return Host.ScreenWidth; } }

        public static int height { get { return Host.ScreenHeight; } }

        public static float dpi { get { return Host.Dpi; } }
    }

    public static class SystemInfo
    {
        /// <summary>Stable for this machine: a hash of its name.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }
}
