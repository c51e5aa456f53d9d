/*
 * Reads console lines until input ends or Application.Quit is called, and turns each line into
 * engine calls. wait runs whole frames, axis holds an input value, and click, wind and hit deliver
 * one message inside a single Step. show prints the active scene. Player and Menu are looked up
 * afresh for every line, so after a scene load the current scene's objects are used.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Plays the engine's part: starts in Menu and turns one typed command a line into frames and input.
public static class Program
{
    /// <summary>
    /// Only these method names can be clicked. Anything else is refused before a frame runs, so a
    /// click cannot reach other methods such as Start.
    /// </summary>
    static readonly string[] buttons = { "PlayMenu", "StoryAdvance", "ControlsMenu", "CreditsMenu", "Back", "Quit", "PlayAudio", "SetAccessibility" };
    /// <summary>
    /// Templates built once and taken out of Engine.Objects. A scene load kills only what is in
    /// that list, so it leaves these alone.
    /// </summary>
    static readonly GameObject wind = Engine.Prefab(new GameObject("Wind"));
    static readonly GameObject enemy = Engine.Prefab(new GameObject("Enemy") { tag = "Enemy" });

    public static void Main()
    {
        // Invariant culture makes the interpolated alpha and the concatenated difficulty print
        // with a dot.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        bool quit = false;
        Application.quitting += () => quit = true;
        Scenes.Register();
        Engine.Start("Menu");
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    // A click, wind or hit is handed in during the next frame, after the scripts have started.
    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        GameObject player = GameObject.Find("Player");
        MenuController menu = GameObject.Find("Menu")?.GetComponent<MenuController>();
        float value = 0;
        // Only the last word is parsed, and only when there are two words or more. "axis
        // Horizontal -1" gives -1, while "wait x" leaves number false and falls through to the
        // help text.
        bool number = words.Length > 1 && float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        switch (words.FirstOrDefault())
        {
            case "wait" when words.Length == 2 && number:
                // Run rounds to whole frames, so "wait 1.5" steps 90 frames.
                Engine.Run(value);
                return;
            case "axis" when words.Length == 3 && number:
                Engine.Axes[words[1]] = value;
                return;
            case "click" when words.Length == 2:
                // menu is null in the Game scene, and also whenever the Menu object is inactive,
                // because Find skips inactive objects.
                if (menu == null || !buttons.Contains(words[1]))
                {
                    Console.WriteLine("There is no button " + words[1] + " here.");
                    return;
                }
                Engine.Step(() => menu.gameObject.SendMessage(words[1], null));
                return;
            case "wind" when player != null:
                Engine.Step(() => player.SendMessage("OnParticleCollision", wind));
                return;
            case "hit" when player != null:
                Engine.Step(() => player.SendMessage("OnCollisionStay2D", new Collision2D(enemy)));
                return;
            case "show":
                Show(player);
                return;
            default:
                Console.WriteLine("Commands: wait S | click NAME | axis NAME V | wind | hit | show");
                return;
        }
    }

    static void Show(GameObject player)
    {
        Console.WriteLine("Scene " + Engine.SceneName);
        foreach (GameObject shown in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            string parts = string.Join("; ", shown.GetComponents<Component>().Select(Describe).Where(d => d != null));
            Console.WriteLine($"  {shown.name} at {shown.transform.position} scale {shown.transform.localScale}{(parts == "" ? "" : ": " + parts)}");
        }
        foreach ((Texture texture, float alpha) in GUI.Drawn)
        {
            Console.WriteLine($"  full-screen overlay {texture.name}, alpha {alpha:0.###}");
        }
        Console.WriteLine("Cursor " + (Cursor.visible ? "visible" : "hidden"));
        if (player != null)
        {
            Console.WriteLine("Difficulty " + player.GetComponent<PlayerController>().difficulty);
        }
    }

    static string Describe(Component component)
    {
        switch (component)
        {
            case SpriteRenderer sprite:
                // Size is printed only when its x is positive, which is not the case for a
                // renderer that nothing has resized.
                return $"sprite {sprite.sprite?.name} alpha {sprite.color.a}{(sprite.size.x > 0 ? " size " + sprite.size : "")} {(sprite.enabled ? "drawn" : "not drawn")}";
            case Image image:
                return "image " + image.sprite?.name;
            case Text text:
                return $"text \"{text.text}\"";
            case Camera camera:
                return "camera sorting " + camera.transparencySortMode;
            case AudioSource audio when audio.isPlaying:
                return $"plays {audio.clip.name}{(audio.loop ? " looping" : "")} at volume {audio.volume}";
            default:
                return null;
        }
    }
}
