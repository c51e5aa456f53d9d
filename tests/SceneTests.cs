/*
 * xUnit tests that build each scene from Scenes, drive it through Program.Command or Engine
 * directly, and then check objects, GUI, audio and saved settings. The constructor points
 * PlayerPrefs at a fresh temporary file, seeds Random with 7 and registers the scenes. Every test
 * therefore begins with no saved settings and repeatable random draws, and Engine.Start inside
 * each test resets frames, axes and objects. Start<T> loads a scene and steps one frame so the
 * scripts' Start has run. Every wait is rounded to whole 1/60 s frames, which the timing checks
 * count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each job through the scenes as the example lays them out, driven by the example's own commands.
public class SceneTests
{
    static readonly string prefs = Path.Combine(Path.GetTempPath(), "bubble-flight-test-prefs.txt");

    public SceneTests()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        // Deleting a file that is not there does not throw, and without the file every GetInt
        // gives 0.
        File.Delete(prefs);
        UnityEngine.Random.InitState(7);
        Scenes.Register();
    }

    // Starts the program in that scene and steps the first frame, in which the scripts start.
    static T Start<T>(string scene, string holder)
    {
        Engine.Start(scene);
        // Frame 1: every running script gets Start before FixedUpdate and Update run.
        Engine.Step();
        return Named(holder).GetComponent<T>();
    }

    /// <summary>
    /// Unlike GameObject.Find, this also returns inactive objects, and it throws when no object has
    /// the name.
    /// </summary>
    static GameObject Named(string name) => Engine.Objects.First(o => o.name == name);

    static void Command(string line) => Program.Command(line);

    [Fact]
    public void TitleOverlayStaysFiveSecondsThenFadesIntoLoopingMenuMusic()
    {
        AudioSource music = Start<AudioSource>("Menu", "Title Overlay");
        // Start's frame plus 294 makes frame 295, about 4.92 s. The overlay is still fully opaque
        // and no music plays yet.
        Command("wait 4.9");
        Assert.Equal(1, GUI.Drawn.Single().alpha);
        Assert.False(music.isPlaying);

        // 66 more frames reach frame 361, about 6.02 s, with alpha near one half.
        Command("wait 1.1");
        Assert.InRange(GUI.Drawn.Single().alpha, 0.45f, 0.55f);
        Assert.True(music.isPlaying && music.loop && music.clip.name == "menu music" && music.volume == 0.3f);
        Command("wait 2");
        Assert.Equal(0, GUI.Drawn.Single().alpha);
    }

    [Fact]
    public void MenuPanelsSwitchAndBackReturnsToTheMainMenu()
    {
        MenuController menu = Start<MenuController>("Menu", "Menu");
        Command("click PlayMenu");
        Assert.Equal((false, false, true), (menu.mainMenu.activeSelf, menu.mainMenuImage.activeSelf, menu.playMenu.activeSelf));
        Assert.True(menu.audioSource.isPlaying && menu.audioSource.clip == menu.audioClips[0]);

        menu = Start<MenuController>("Menu", "Menu");
        Command("click CreditsMenu");
        Assert.Equal((false, false, true), (menu.mainMenu.activeSelf, menu.mainMenuImage.activeSelf, menu.creditsMenu.activeSelf));
        Command("click Back");
        Assert.Equal((true, true, false), (menu.mainMenu.activeSelf, menu.mainMenuImage.activeSelf, menu.creditsMenu.activeSelf));
        Command("click ControlsMenu");
        Assert.Equal((false, true), (menu.mainMenu.activeSelf, menu.controllerMenu.activeSelf));
        Command("click Back");
        Assert.Equal(new[] { "Main Menu", "Main Menu Image" }, new[] { menu.playMenu, menu.controllerMenu, menu.creditsMenu, menu.mainMenu, menu.mainMenuImage }.Where(p => p.activeSelf).Select(p => p.name));
    }

    [Fact]
    public void StoryShowsEachSlideWithItsClipAndCaptionThenStartsTheGame()
    {
        MenuController menu = Start<MenuController>("Menu", "Menu");
        Command("click PlayMenu");
        for (int slide = 0; slide < 6; slide++)
        {
            string caption = menu.textL.text;
            Command("click StoryAdvance");
            Assert.Same(menu.storyImages[slide], menu.storyButton.GetComponent<Image>().sprite);
            Assert.Same(menu.audioClips[slide + 1], menu.audioSource.clip);
            Assert.NotEqual(caption, menu.textL.text);
        }
        Assert.Equal("Menu", Engine.SceneName);
        // The seventh advance asks for Game, which loads at the end of that same Step.
        Command("click StoryAdvance");
        Assert.Equal("Game", Engine.SceneName);
    }

    [Fact]
    public void AccessibilitySettingSurvivesARestartAndShowsTheDirectionIcons()
    {
        Start<MenuController>("Menu", "Menu");
        Command("click SetAccessibility");
        Assert.Contains("accessible=1", File.ReadAllLines(prefs));
        // Reloading Menu keeps the prefs file, so the button starts with the on art.
        Assert.Equal("accessibility on", Start<Image>("Menu", "Accessibility Button").sprite.name);
        Start<Transform>("Game", "Player");
        Assert.True(Named("Accessibility Icons").activeSelf);

        Start<MenuController>("Menu", "Menu");
        Command("click SetAccessibility");
        Assert.Equal("accessibility off", Named("Accessibility Button").GetComponent<Image>().sprite.name);
        Start<Transform>("Game", "Player");
        Assert.False(Named("Accessibility Icons").activeSelf);
    }

    [Fact]
    public void LevelSetupShowsOneBackgroundAndPicksAgainWhenTheMusicEnds()
    {
        // Cursor is static and outlives earlier tests, so it is set visible first.
        Cursor.visible = true;
        AudioSource music = Start<AudioSource>("Game", "Main Camera");
        Assert.False(Cursor.visible);
        for (int pick = 0; pick < 2; pick++)
        {
            Assert.Single(Engine.Objects, o => o.name.StartsWith("Background") && o.activeSelf);
            Assert.True(music.isPlaying);
            // Runs half a second past the clip's end; for a 40 s clip that is 2430 frames.
            Engine.Run(music.clip.length + 0.5f);
        }
    }

    [Fact]
    public void LevelGeneratorSpawnsEachSecondAtX200AndRemovesEachAfter15Seconds()
    {
        Start<LevelGenerator>("Game", "Level Generator");
        Command("wait 3.5");
        GameObject[] spawned = Engine.Objects.Where(o => o.name == "obstacle(Clone)").ToArray();
        Assert.Equal(3, spawned.Length);
        Assert.All(spawned, o => Assert.Equal(200, o.transform.position.x));

        // By then about 20.5 s have passed; 15 copies remain and the oldest is gone.
        Command("wait 17");
        Assert.Equal(15, Engine.Objects.Count(o => o.name == "obstacle(Clone)"));
        Assert.DoesNotContain(spawned[0], Engine.Objects);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void SpawnerSendsObstaclesTowardThePlayerScaledByDifficulty(float difficulty)
    {
        // No frame is stepped before difficulty is set, so the scripts' Start already sees it.
        Engine.Start("Game");
        Named("Player").GetComponent<PlayerController>().difficulty = difficulty;
        List<(GameObject obstacle, Vector3 at)> spawned = new();
        for (int frame = 0; frame < 3600; frame++)
        {
            Engine.Step();
            // Objects made during a frame are not in that frame's behaviour list. The position
            // noted in the frame they appear is therefore still where they were spawned.
            spawned.AddRange(Engine.Objects.Where(o => o.GetComponent<Mover>() != null && !spawned.Any(s => s.obstacle == o)).Select(o => (o, o.transform.position)));
        }

        Assert.Contains(spawned, s => s.obstacle.name == "propeller(Clone)");
        // Spawns from the left, at x below 0, appear at difficulty 2 and never at 1.
        Assert.Equal(difficulty >= 2, spawned.Any(s => s.at.x < 0));
        foreach ((GameObject obstacle, Vector3 at) in spawned)
        {
            float speed = obstacle.GetComponent<Mover>().speed;
            Assert.Equal(150, Math.Abs(at.x));
            // The speed range scales with difficulty: 0.5 to 2 at difficulty 1, and 1 to 4 at
            // difficulty 2.
            Assert.InRange(Math.Abs(speed), 0.5f * difficulty, 2 * difficulty);
            // Each obstacle moves toward the centre and faces the way it moves: from x 150 the
            // speed is negative.
            Assert.True(Math.Sign(speed) == -Math.Sign(at.x) && Math.Sign(obstacle.transform.right.x) == Math.Sign(speed));
            Assert.True(at.y == -70 || obstacle.name != "propeller(Clone)");
        }
    }

    [Theory]
    [InlineData("Vertical", 1, 0)]
    [InlineData("Vertical", -1, 1)]
    [InlineData("Horizontal", 1, 2)]
    [InlineData("Horizontal", -1, 3)]
    public void HeldAxisMovesThePlayerAndLightsThatIcon(string axis, float value, int lit)
    {
        Transform player = Start<Transform>("Game", "Player");
        Command($"axis {axis} {value}");
        Command("wait 1");
        // After 60 frames the position on that axis has the held value's sign.
        Assert.Equal(value, Math.Sign(axis == "Vertical" ? player.position.y : player.position.x));
        string[] icons = { "Up", "Down", "Right", "Left" };
        // Only the icon for the held direction is fully opaque; the rest stay at alpha 0.5.
        Assert.All(Enumerable.Range(0, 4), n => Assert.Equal(n == lit ? 1 : 0.5f, Named(icons[n] + " Icon").GetComponent<SpriteRenderer>().color.a));
    }

    [Fact]
    public void WindGrowsTheBubbleUpToTheCapAndThe26thHitRaisesIt()
    {
        Transform player = Start<Transform>("Game", "Player");
        Command("wind");
        Assert.Equal(15, player.localScale.x);
        // 25 more gusts leave the scale at the cap of 25; the next one raises it to 30.
        for (int hit = 2; hit <= 26; hit++)
        {
            Command("wind");
        }
        Assert.Equal(25, player.localScale.x);
        Command("wind");
        Assert.Equal(30, player.localScale.x);
    }

    [Fact]
    public void EnemyShrinksAndBlinksTheBubbleAndEndsTheRunWhenItIsSmall()
    {
        Transform player = Start<Transform>("Game", "Player");
        Command("hit");
        Assert.False(player.GetComponent<SpriteRenderer>().enabled);
        Command("hit");
        Assert.Equal(5, player.localScale.x);

        Command("wait 2.5");
        Assert.True(player.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal("Game", Engine.SceneName);
        Command("hit");
        Assert.Equal("Menu", Engine.SceneName);
    }

    [Fact]
    public void DifficultyRisesByATenthAfterAMinuteOfPlay()
    {
        PlayerController player = Start<PlayerController>("Game", "Player");
        Command("wait 59");
        Assert.Equal(1, player.difficulty);
        Command("wait 2");
        // Compared to 4 decimals, since 1.1 is not exact as a float.
        Assert.Equal(1.1f, player.difficulty, 4);
    }
}
