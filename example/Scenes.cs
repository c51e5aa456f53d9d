/*
 * Register maps each scene name to a builder that Engine.Load calls after clearing the previous
 * scene. Each builder creates objects, which join Engine.Objects as they are constructed, and
 * fills the scripts' fields, the private ones by reflection through Set. On an active object a
 * component's Awake runs inside AddComponent, before the fields set on the following lines, so
 * scripts see those fields only from Start in the first stepped frame.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Lays out the Menu and Game scenes in code, as the engine loads its scene files; art is blank.
public static class Scenes
{
    public static void Register()
    {
        // Assigning by index lets Register run again, as each test does, without a duplicate-key
        // error.
        Engine.Scenes["Menu"] = BuildMenu;
        Engine.Scenes["Game"] = BuildGame;
    }

    static void BuildMenu()
    {
        Camera();
        GameObject overlay = new GameObject("Title Overlay");
        overlay.AddComponent<AudioSource>();
        FadeScreen fade = overlay.AddComponent<FadeScreen>();
        fade.fadeTexture = new Texture2D(1, 1) { name = "fade texture" };
        fade.menuMusic = Clip("menu music", 90);
        fade.fadespeed = 0.5f;

        MenuController menu = new GameObject("Menu").AddComponent<MenuController>();
        menu.mainMenu = new GameObject("Main Menu");
        menu.mainMenuImage = new GameObject("Main Menu Image");
        // Inactive panels hide their children too, since activeInHierarchy follows the parent
        // chain.
        menu.playMenu = Hidden("Play Menu");
        menu.storyButton = Child("Story Button", menu.playMenu);
        menu.storyButton.AddComponent<Image>();
        menu.textL = Child("Text L", menu.playMenu).AddComponent<Text>();
        menu.textR = Child("Text R", menu.playMenu).AddComponent<Text>();
        menu.controllerMenu = Hidden("Controls Menu");
        menu.creditsMenu = Hidden("Credits Menu");
        menu.creditsImage = Child("Credits Image", menu.creditsMenu);
        menu.storyImages = Enumerable.Range(0, 6).Select(n => Art("story slide " + n)).ToArray();
        // Seven clips for six slides: the story test expects clip 0 when the Play menu opens and
        // clip n+1 with slide n.
        menu.audioClips = Enumerable.Range(0, 7).Select(n => Clip("story clip " + n, 8)).ToArray();
        menu.audioSource = new GameObject("Story Audio").AddComponent<AudioSource>();
        AudioSource button = new GameObject("Button Sound").AddComponent<AudioSource>();
        button.clip = Clip("button click", 0.2f);
        // The field names must match the scripts' private fields exactly; an unknown name makes
        // GetField return null and Set throw.
        Set(menu, "audios", button);
        Set(menu, "accessibilityButton", Child("Accessibility Button", menu.mainMenu).AddComponent<Image>());
        Set(menu, "accessibilityButtons", new[] { Art("accessibility off"), Art("accessibility on") });
    }

    static void BuildGame()
    {
        GameObject camera = Camera();
        LevelSetup setup = camera.AddComponent<LevelSetup>();
        Set(setup, "mainCamera", camera.AddComponent<AudioSource>());
        Set(setup, "musicSelections", new[] { Clip("game music 0", 40), Clip("game music 1", 75) });
        Set(setup, "backgroundSelections", Enumerable.Range(0, 2).Select(n =>
        {
            GameObject background = new GameObject("Background " + n);
            background.AddComponent<SpriteRenderer>().sprite = Art("background " + n);
            Done_BGScroller scroller = background.AddComponent<Done_BGScroller>();
            scroller.scrollSpeed = 5;
            scroller.tileWidth = 320;
            return background;
        }).ToArray());

        GameObject player = new GameObject("Player");
        // Scale 10 is the base the wind and hit tests count from, for example 15 after one gust.
        player.transform.localScale = new Vector3(10, 10, 10);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<AudioSource>().clip = Clip("pop", 0.5f);
        player.AddComponent<SpriteRenderer>().sprite = Art("bubble");
        PlayerController controller = player.AddComponent<PlayerController>();
        GameObject icons = Child("Accessibility Icons", player);
        Set(controller, "accessibilityIcons", icons);
        // Icon order Up, Down, Right, Left is the order the axis test indexes when checking which
        // icon is lit.
        Set(controller, "icons", new[] { "Up", "Down", "Right", "Left" }.Select(d =>
        {
            GameObject icon = Child(d + " Icon", icons);
            icon.AddComponent<SpriteRenderer>().sprite = Art(d.ToLower() + " arrow");
            return icon;
        }).ToArray());

        Spawner spawner = new GameObject("Spawner").AddComponent<Spawner>();
        Set(spawner, "pc", controller);
        // Sand is built before the array so it can get its SandRandomizer on top of what Prefab
        // adds.
        GameObject sand = Prefab("sand", "Untagged");
        sand.AddComponent<SandRandomizer>();
        Set(spawner, "itemsToSpawn", new[] { Prefab("cocoon", "Enemy"), Prefab("worm", "Enemy"), sand, Prefab("propeller", "Untagged") });

        GameObject obstacle = Engine.Prefab(new GameObject("obstacle"));
        obstacle.AddComponent<SpriteRenderer>().sprite = Art("obstacle");
        new GameObject("Level Generator").AddComponent<LevelGenerator>().toSpawn = obstacle;
    }

    static GameObject Camera()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<UnityEngine.Camera>();
        camera.AddComponent<Perspective2DSortMode>();
        return camera;
    }

    static GameObject Prefab(string name, string tag)
    {
        // The template is taken out of the scene before its components are added. None of them
        // gets Awake or runs in frames until Instantiate copies it.
        GameObject prefab = Engine.Prefab(new GameObject(name) { tag = tag });
        prefab.AddComponent<SpriteRenderer>().sprite = Art(name);
        prefab.AddComponent<Mover>();
        return prefab;
    }

    static GameObject Hidden(string name)
    {
        GameObject hidden = new GameObject(name);
        hidden.SetActive(false);
        return hidden;
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>
    /// Samples are seconds times 44100, truncated, and the clip's length divides them back, so
    /// Clip("pop", 0.5f) gives 22050 samples and 0.5 s.
    /// </summary>
    static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    // Fills a serialized field by name, as the engine's scene loading does.
    static void Set(Component target, string field, object value) => target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
