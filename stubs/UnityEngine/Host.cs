// Stand-in for the Unity engine, not Unity itself: screen, input, settings, application and scene
// loading as the game's scripts call them. Nothing is drawn; GUI only remembers what it drew last frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class GUI
    {
        // What DrawTexture drew in the last frame, and at which alpha of GUI.color.
        public static readonly List<(Texture texture, float alpha)> Drawn = new();

        public static Color color { get; set; } = Color.white;
        public static int depth { get; set; }

        public static void DrawTexture(Rect position, Texture image) => Drawn.Add((image, color.a));
    }

    // The event OnGUI is called for: the stand-in's one GUI pass a frame is the repaint.
    public enum EventType { Repaint }

    public class Event
    {
        public static Event current { get; } = new Event();
        public EventType type => EventType.Repaint;
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class Input
    {
        public static float GetAxis(string axisName) => Engine.Axes.TryGetValue(axisName, out float value) ? value : 0;
    }

    // One key=value a line in the file that PLAYERPREFS_FILE names, else playerprefs.txt here.
    public static class PlayerPrefs
    {
        static string path => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

        static Dictionary<string, string> Read() => File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new();

        public static int GetInt(string key) => Read().TryGetValue(key, out string value) ? int.Parse(value) : 0;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value.ToString();
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loads the scene at the end of the frame; an unknown name is said on the console.
        public static void LoadScene(string sceneName)
        {
            if (Engine.Scenes.ContainsKey(sceneName))
            {
                Engine.sceneToLoad = sceneName;
            }
            else
            {
                Console.WriteLine("Scene '" + sceneName + "' couldn't be loaded: it is not registered.");
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; }
    }

    public class Image : Component
    {
        public Sprite sprite { get; set; }
    }
}
