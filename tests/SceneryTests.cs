/*
 * Exercises the scenery and UI effect components. Each test either places prefabs from the
 * controller's field lists or activates existing UI. It then runs the game frame by frame through
 * Controller.Run and checks the reached range of a position or alpha. Range is the shared sampler:
 * it reads a value before the first frame and after each frame and keeps the extremes. The
 * oscillation tests therefore assert only the size of the swing, not its phase or timing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class SceneryTests
{
    static GameObject Place(GameObject prefab, Vector3 at) => Object.Instantiate(prefab, at, Quaternion.identity);

    // The lowest and highest value seen over the frames.
    static (float low, float high) Range(Controller c, int frames, Func<float> value)
    {
        // Takes frames + 1 samples; the delegate is called again after each frame, so the lambdas
        // must read the live position or alpha.
        float low = value(), high = low;
        for (int i = 0; i < frames; i++)
        {
            c.Run("frames 1");
            low = Math.Min(low, value());
            high = Math.Max(high, value());
        }
        return (low, high);
    }

    [Fact]
    public void FlyingIslandBobsUpAndDown()
    {
        Controller c = Game.Start();
        Transform island = Place(c.field.Islands1[0], new Vector3(0, 0, 50)).transform;
        c.Run("frames 1");
        // Speed and delay are set after one frame has run; with them the island's y must swing to
        // roughly ±10 around its placed height of 0 within 800 frames.
        island.GetComponent<FlyingIsland>().floatingSpeed = 0.01f;
        island.GetComponent<FlyingIsland>().delay = 0;
        var (low, high) = Range(c, 800, () => island.position.y);
        Assert.InRange(high, 9, 10.2f);
        Assert.InRange(low, -10.2f, -9);
    }

    [Fact]
    public void FlyingStonePositionSetterSwaysInX()
    {
        Controller c = Game.Start();
        // Child 0 of the prefab is the moving stone; its x must reach about ±10 around the
        // placement x of 0 within 200 frames.
        Transform stone = Place(c.field.Islands1[1], new Vector3(0, 0, 50)).transform.GetChild(0);
        var (low, high) = Range(c, 200, () => stone.position.x);
        Assert.InRange(high, 9, 10.5f);
        Assert.InRange(low, -10.5f, -9);
    }

    [Fact]
    public void FlyingRockFallsThenSplashes()
    {
        Controller c = Game.Start();
        // The rock is child 0 of the decoration placed at y -53.6. After 2 frames it is above -50,
        // and later it must rest at exactly -50, so its motion has to stop on that value rather
        // than pass it.
        Transform rock = Place(c.field.dec1[1], new Vector3(0, -53.6f, 50)).transform.GetChild(0);
        FlyingRock falling = rock.GetComponent<FlyingRock>();
        c.Run("frames 2");
        Assert.True(rock.position.y > -50);
        Assert.False(falling.splashPS.isPlaying);
        c.Run("frames 60");
        Assert.Equal(-50, rock.position.y);
        // Reaching -50 starts both the splash particles and the AudioSource on the same object,
        // and the splash model has grown to at least 0.2 by then.
        Assert.True(falling.splashPS.isPlaying);
        Assert.True(falling.splashPS.GetComponent<AudioSource>().isPlaying);
        Assert.True(falling.splashModel.localScale.x >= 0.2f);
    }

    [Fact]
    public void ParticleDisablerPlaysOnlyNearTheCamera()
    {
        Controller c = Game.Start();
        GameObject particles = Place(c.field.particles, new Vector3(10, 0, 50));
        c.Run("frames 1");
        // At x 10 the particles must be stopped and at x 1 playing, so the cutoff distance lies
        // between the two positions.
        Assert.False(particles.GetComponent<ParticleSystem>().isPlaying);
        particles.transform.position = new Vector3(1, 0, 50);
        c.Run("frames 1");
        Assert.True(particles.GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void FadeAlphaStartBlinks()
    {
        Controller c = Game.Start();
        c.Run("swipe left");
        // After a swipe to the next ship the PlusIAP button blinks: within 60 frames its alpha
        // must dip below 0.2 and rise above 0.9.
        var (low, high) = Range(c, 60, () => c.PlusIAP.GetComponent<CanvasRenderer>().GetAlpha());
        Assert.True(low < 0.2f && high > 0.9f);
    }

    [Fact]
    public void ActivityFadesItsElementIn()
    {
        Controller c = Game.Start();
        Image title = c.CrashPanel.transform.GetChild(0).GetComponent<Image>();
        // With FadingB cleared, activating the panel puts the title at alpha 0 and fades it to 1
        // within 35 frames, about half way by frame 15. After that the Fading component is
        // switched off.
        title.GetComponent<Activity>().FadingB = false;
        c.CrashPanel.SetActive(true);
        Assert.Equal(0, title.canvasRenderer.GetAlpha());
        c.Run("frames 15");
        Assert.InRange(title.canvasRenderer.GetAlpha(), 0.3f, 0.7f);
        c.Run("frames 20");
        Assert.Equal(1, title.canvasRenderer.GetAlpha());
        Assert.False(title.GetComponent<Fading>().enabled);
    }

    [Fact]
    public void ActivityWithFadingBStartsFadingOut()
    {
        Controller c = Game.Start();
        Image title = c.CrashPanel.transform.GetChild(0).GetComponent<Image>();
        c.CrashPanel.SetActive(true);
        // Left at its default, activation enables Fading; deactivating the panel disables it
        // again.
        Assert.True(title.GetComponent<Fading>().enabled);
        c.Run("frames 60");
        Assert.InRange(title.canvasRenderer.GetAlpha(), 0.85f, 0.95f);
        c.CrashPanel.SetActive(false);
        Assert.False(title.GetComponent<Fading>().enabled);
    }

    [Fact]
    public void CameraFollowLerpsToTheTargetPlusOffset()
    {
        Controller c = Game.Start();
        Vector3 from = c.cam.transform.position, to = c.SpaceShips[2].transform.position + c.cam.Offset;
        c.cam.Follow(c.SpaceShips[2].transform, 0.25f);
        // Follow with 0.25 moves the camera a quarter of the way: going from (0,0,0) towards
        // (8,4,0), it would land on (2,1,0).
        Assert.True((c.cam.transform.position - (from + (to - from) * 0.25f)).magnitude < 1e-4f);
    }
}
