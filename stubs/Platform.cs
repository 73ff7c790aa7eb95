// Stand-in for the Unity player's services on a phone: the app's folders and network state,
// PlayerPrefs, scene loading, Resources, WWW, JsonUtility and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Text.Json;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>Where the game keeps its data; a run may point it at any folder.</summary>
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MenuGame");
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        static NetworkReachability? reachability;

        /// <summary>From the machine's network interfaces, unless a test has set it.</summary>
        public static NetworkReachability internetReachability
        {
            get => reachability ?? (NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
            set => reachability = value;
        }

        public static void OpenURL(string url) => Debug.Log("Open URL: " + url);
    }

    /// <summary>Kept in a plain text file, one "key=value" a line, in persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string file;

        static Dictionary<string, int> Values()
        {
            string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
            if (path != file)
            {
                file = path;
                values = File.Exists(path)
                    ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            }
            return values;
        }

        public static int GetInt(string key) => Values().TryGetValue(key, out int v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Makes an object an asset under a path: it leaves the scene and is only copied.</summary>
        public static void Add(string path, GameObject prefab)
        {
            foreach (GameObject o in prefab.transform.Tree())
                Engine.objects.Remove(o);
            assets[path] = prefab;
        }

        public static Object Load(string path) => assets.TryGetValue(path, out Object o) ? o : null;
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public string text, error;

        /// <summary>A real GET request, done by the time the object is made.</summary>
        public WWW(string url)
        {
            try { text = client.GetStringAsync(url).GetAwaiter().GetResult(); }
            catch (Exception e) { error = e.Message; }
        }

        public override bool keepWaiting => false;

        /// <summary>The reply is read whole when the object is made, so nothing is left open.</summary>
        public void Dispose() { }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Loads at the end of the frame, from the builders registered in Engine.scenes.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        public static void LoadSceneAsync(string sceneName) => Engine.LoadScene(sceneName);
    }
}
