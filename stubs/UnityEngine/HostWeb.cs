// Stand-in for the Unity engine (UnityEngine.Host, web part): where WWW requests go.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Host side: the network the player sees; only this machine is reachable.
    public static partial class Host
    {
        private static Dictionary<string, string> UrlMap = new Dictionary<string, string>();

        /// <summary>A request whose URL starts with `from` (scheme and host) goes to `to` instead.</summary>
        public static void MapUrl(string from, string to)
        {
            UrlMap[from] = to;
        }

        /// <summary>The address a request for the URL goes to: mapped, or on this machine; else null.</summary>
        internal static string Route(string url)
        {
            foreach (KeyValuePair<string, string> map in UrlMap)
            {
                if (url.StartsWith(map.Key, StringComparison.OrdinalIgnoreCase))
                {
                    return map.Value + url.Substring(map.Key.Length);
                }
            }
            return Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && uri.IsLoopback ? url : null;
        }
    }
}
