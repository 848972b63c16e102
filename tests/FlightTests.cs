using System.Linq;
using UnityEngine;
using Xunit;

public class FlightTests
{
    [Fact]
    public void PlayFliesForwardScoresAndTheCameraFollows()
    {
        Controller c = Game.Start();
        c.Run("click PressStartPanel", "frames 120");
        Transform ship = c.Ship();
        Assert.Equal(Controller.GameState.PlayMode, c.State);
        Assert.False(c.SpaceShips[1].activeSelf);
        Assert.True(GameObject.Find("EngineStart").GetComponent<AudioSource>().isPlaying);
        Assert.True(ship.position.z > 50);
        Assert.Equal((int)(ship.position.z / 10) + " m", c.Score1.text);
        Assert.Equal(ship.position.z / 8000f, c.LevelSlider.value, 3);
        Assert.Equal(ship.position.z + c.cam.Offset.z, c.cam.transform.position.z, 3);
        Assert.Equal(10, PlayerPrefs.GetInt("distance_reached"));
    }

    [Fact]
    public void SteeringDriftsAndTiltsTheShip()
    {
        Controller c = Game.Start();
        Player p = c.Ship().GetComponent<Player>();
        c.Run("click PressStartPanel", "frames 30", "click PressDir1", "frames 30");
        Assert.Equal(-1, p.changeDirection);
        Assert.True(c.Ship().position.x < -0.5f);
        Assert.InRange(c.Ship().eulerAngles.z, 1, 15);
        c.Run("click PressDir2", "frames 1");
        Assert.Equal(0, p.changeDirection);
        c.Run("click releaseDir1", "frames 1");
        Assert.Equal(1, p.changeDirection);
        c.Run("click releaseDir2", "frames 1");
        Assert.Equal(0, p.changeDirection);
    }

    [Fact]
    public void EachFieldHasADecorationParticlesIslandsAndOneCoin()
    {
        Controller c = Game.Start();
        c.Run("click PressStartPanel");
        c.FlyPast(5 * c.distance + 41);
        Assert.Equal(6, c.activeLevels.Count);
        Assert.False(c.activeLevels[1].activeSelf);
        Assert.True(c.activeLevels[2].activeSelf);
        foreach (GameObject holder in c.activeLevels)
        {
            var parts = Game.Parts(holder);
            Assert.Single(parts, o => o.name.StartsWith("Particles"));
            Assert.Single(parts, o => o.name.StartsWith("Clouds") || o.name.StartsWith("Rocks"));
            Assert.Single(parts, o => o.tag == "Money");
            Assert.Contains(parts, o => o.name.StartsWith("Island1") || o.name.StartsWith("RockyIsland1"));
        }
    }

    [Fact]
    public void IslandsComeFromTheBandOfTheShipsDistance()
    {
        Controller c = Game.Start();
        FieldCreator f = c.field;
        var bands = new[] { (500f, f.Islands1), (1500f, f.Islands2), (2500f, f.Islands3), (5000f, f.Islands4), (9000f, f.Islands5), (11000f, f.Islands6) };
        foreach (var (z, islands) in bands)
        {
            c.Ship().position = new Vector3(0, 0, z);
            Assert.Contains(f.randomIsland(), islands);
            Assert.Equal(z > 8000 ? Controller.Lighting.Lava : Controller.Lighting.Islands, c.SceneSettings);
        }
    }

    [Fact]
    public void ChangeSceneLerpsTheLightForFiveSecondsAndTheEditorSetsItAtOnce()
    {
        Controller c = Game.Start();
        c.Run("click ChangeScene Lava");
        Assert.Same(c.SkyboxLava, RenderSettings.skybox);
        c.Run("frames 60");
        Assert.InRange(c.Sun.intensity, c.lightIntensityLava + 0.1f, c.lightIntensityIslands - 0.1f);
        c.Run("frames 250");
        float sun = c.Sun.intensity;
        c.Run("frames 60");
        Assert.Equal(sun, c.Sun.intensity);
        c.Run("click ChangeSceneEditor Islands");
        Assert.Equal(c.lightIntensityIslands, c.Sun.intensity);
        Assert.Equal(c.fogIslands, RenderSettings.fogColor);
        Assert.Equal(c.SolidColorIslands, Camera.main.backgroundColor);
        Assert.Same(c.SkyboxIslands, RenderSettings.skybox);
    }

    [Fact]
    public void FlyingThroughACoinAddsItAndRemovesIt()
    {
        Controller c = Game.Start();
        c.Run("click PressStartPanel", "frames 60");
        GameObject coin = Game.Parts(c.activeLevels[0]).Single(o => o.tag == "Money");
        Quaternion spin = coin.transform.rotation;
        c.Run("frames 1");
        Assert.NotEqual(spin, coin.transform.rotation);
        coin.transform.position = c.Ship().position + new Vector3(0, 0, 6);
        c.Run("frames 5");
        Assert.False(coin);
        Assert.Equal("1", c.Money1.text);
        Assert.True(GameObject.Find("CoinSound").GetComponent<AudioSource>().isPlaying);
        Assert.True(c.Ship().GetComponent<ParticleSystem>().isPlaying);
    }
}
