// Stand-in for the Unity engine (UnityEngine.Host): what the Unity player and editor do around the game's code, for
// the example and the tests: scene load, prefabs, inspector values, frames, keys, device, saved prefs, reset.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
    public static partial class Host
    {
        internal static Dictionary<string, Object> Assets = new Dictionary<string, Object>();
        private static List<Action> Pending = new List<Action>();
        private static string Prefs;

        // Host side: the device.
        public static RuntimePlatform Platform { get; set; } = RuntimePlatform.Android;

        // Host side: running in the editor (Application.isEditor).
        public static bool IsEditor { get; set; }

        // Host side: the screen (Screen.width, height, dpi).
        public static int ScreenWidth { get; set; } = 1080;

        // Host side: the screen (Screen.width, height, dpi).
        public static int ScreenHeight { get; set; } = 1920;

        // Host side: the screen (Screen.width, height, dpi).
        public static float Dpi { get; set; } = 420f;

        // Host side: the last URL that Application.OpenURL opened.
        public static string LastUrl { get; set; }

        // Host side: every Debug line, errors prefixed "Error: ", warnings "Warning: ".
        public static List<string> Logs { get; private set; } = new List<string>();

        // Host side: the PlayerPrefs file (or null): setting it loads the prefs from it, PlayerPrefs.Save writes it.
        public static string PrefsFile
        {
            get { return Prefs; }
            set
            {
                Prefs = value;
                PlayerPrefs.Load(value);
            }
        }

        // Host side: objects made from now until EndScene get no lifecycle messages yet.
        public static void BeginScene()
        {
            Scene.Loading = true;
        }

        // Host side: the scene is loaded: Awake, then OnEnable, for each active scene object in creation order.
        public static void EndScene()
        {
            Scene.Loading = false;
            foreach (GameObject go in Scene.Objects.ToArray())
            {
                foreach (Component c in go.Components.ToArray())
                {
                    if (Scene.IsLive(go))
                    {
                        Scene.Wake(c);
                    }
                }
            }
        }

        // Host side: a GameObject that is an asset (a prefab): no lifecycle, not found by FindWithTag; children put
        // under it with SetParent are assets too. Instantiate makes scene copies of it.
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            Scene.MakeAsset(go);
            return go;
        }

        // Host side: sets a serialized field (private or not, in base classes too) as the inspector does.
        public static void Set(object target, string field, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                    BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    if (value is IConvertible && !f.FieldType.IsInstanceOfType(value) && !f.FieldType.IsEnum)
                    {
                        value = Convert.ChangeType(value, f.FieldType);
                    }
                    f.SetValue(target, value);
                    return;
                }
            }
            throw new ArgumentException("No field " + field + " in " + target.GetType());
        }

        // Host side: Resources.Load(path) returns this asset.
        public static void Register(string path, Object asset)
        {
            Assets[path] = asset;
        }

        // Host side: one frame: time advances; what stand-ins queued with Later runs; pending Starts; Update;
        // coroutines whose wait is over; the key presses end.
        public static void Frame(float dt = 0.05f)
        {
            Time.Advance(dt);
            List<Action> due = Pending;
            Pending = new List<Action>();
            foreach (Action a in due)
            {
                try
                {
                    a();
                }
                catch (Exception e)
                {
                    Scene.LogException(e);
                }
            }
            Scene.Frame();
            Input.Down.Clear();
        }

        // Host side: frames of 0.05 s until that much unscaled time has passed.
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / 0.05 - 1e-6);
            for (int i = 0; i < frames; i++)
            {
                Frame(0.05f);
            }
        }

        // Host side: Input.GetKeyDown(key) is true during the next frame.
        public static void Press(KeyCode key)
        {
            Input.Down.Add(key);
        }

        // Host side: the player quits: OnApplicationQuit to every active scene component, then PlayerPrefs.Save.
        public static void Quit()
        {
            foreach (GameObject go in Scene.Objects.ToArray())
            {
                foreach (Component c in go.Components.ToArray())
                {
                    if (c.Awoken && !c.Destroyed && go.activeInHierarchy)
                    {
                        Scene.Send(c, "OnApplicationQuit");
                    }
                }
            }
            PlayerPrefs.Save();
        }

        // Host side: a fresh start. Every scene object is destroyed (OnDisable runs); then, like Unity's domain reload
        // on entering play mode, every static field of the engine stand-in (the whole Stubs assembly: prefabs,
        // registered assets, keys, logs, prefs in memory and file, time, platform) and of the given assemblies goes
        // back to its default and the static initialisers run again.
        public static void Reset(params Assembly[] reload)
        {
            Scene.Loading = false;
            foreach (GameObject go in Scene.Objects.ToArray())
            {
                Object.Destroy(go);
            }
            foreach (Assembly assembly in new[] { typeof(Host).Assembly }.Concat(reload).Distinct())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (Type type in types)
                {
                    if (!type.ContainsGenericParameters)
                    {
                        ReloadStatics(type);
                    }
                }
            }
        }

        private static void ReloadStatics(Type type)
        {
            try
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic |
                    BindingFlags.DeclaredOnly))
                {
                    if (!f.IsLiteral && !f.IsInitOnly)
                    {
                        f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                    }
                }
                if (type.TypeInitializer != null)
                {
                    // Reflection's Invoke does not run a type initializer twice; a direct call does.
                    DynamicMethod rerun = new DynamicMethod("Reload", null, Type.EmptyTypes, type.Module, true);
                    ILGenerator il = rerun.GetILGenerator();
                    il.Emit(OpCodes.Call, type.TypeInitializer);
                    il.Emit(OpCodes.Ret);
                    ((Action)rerun.CreateDelegate(typeof(Action)))();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Host.Reset: " + type + ": " + e.Message);
            }
        }

        // Host side: runs the action at the start of the next frame (for stand-ins that answer later).
        internal static void Later(Action action)
        {
            Pending.Add(action);
        }
    }
}
