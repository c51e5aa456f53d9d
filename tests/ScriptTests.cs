/*
 * Runs single scripts on bare game objects and checks their positions, sizes or camera settings
 * after the engine advances. The engine is static shared state, so the assembly turns off parallel
 * tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Scripts that need no more of a scene than the object they sit on.
public class ScriptTests
{
    public ScriptTests()
    {
        // xUnit builds a new instance per test, so each test starts this empty scene first.
        Engine.Scenes["Empty"] = () => { };
        Engine.Start("Empty");
    }

    [Fact]
    public void BackgroundScrollsLeftAndWrapsAtTheTileWidth()
    {
        GameObject background = new GameObject("Background");
        background.transform.position = new Vector3(3, 1, 0);
        Done_BGScroller scroller = background.AddComponent<Done_BGScroller>();
        scroller.scrollSpeed = 2;
        scroller.tileWidth = 10;

        // Worked case: x starts at 3 and moves 2 × 7 = 14 left to −11, then wraps by the 10-wide
        // tile to −1.
        Engine.Run(7);

        Assert.Equal(-1, background.transform.position.x, 3);
        Assert.Equal(1, background.transform.position.y);
    }

    [Fact]
    public void MoverMovesBySpeedEachFrame()
    {
        GameObject moved = new GameObject("Moved");
        moved.AddComponent<Mover>().speed = 3;

        // Ten frames at speed 3 give 30, so speed is per frame, not per second.
        Engine.Run(10 * Engine.FrameTime);

        Assert.Equal(30, moved.transform.position.x, 3);
    }

    [Fact]
    public void CameraSortsOrthographicallyOnAwake()
    {
        GameObject camera = new GameObject("Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<Perspective2DSortMode>();

        // No step runs first, so the sort mode must be set as the component is added.
        Assert.Equal(TransparencySortMode.Orthographic, camera.GetComponent<Camera>().transparencySortMode);
    }

    [Fact]
    public void SandTakesAWholeSizeFromFiveToNineteenByOneToFour()
    {
        // Three hundred samples make it very likely that both ends of each range turn up.
        for (int n = 0; n < 300; n++)
        {
            new GameObject("Sand").AddComponent<SpriteRenderer>().gameObject.AddComponent<SandRandomizer>();
        }

        Engine.Step();

        Vector2[] sizes = Engine.Objects.Select(o => o.GetComponent<SpriteRenderer>().size).ToArray();
        Assert.Equal(5, sizes.Min(s => s.x));
        Assert.Equal(19, sizes.Max(s => s.x));
        Assert.Equal(1, sizes.Min(s => s.y));
        Assert.Equal(4, sizes.Max(s => s.y));
        // Each width must be a whole number.
        Assert.All(sizes, s => Assert.Equal(s.x, (int)s.x));
    }
}
