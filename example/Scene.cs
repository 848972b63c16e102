// The host's part (what Unity would load): builds the game's scene with its inspector values. Art is blank.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Scene
{
    /// <summary>
    /// Makes a named object under parent when one is given (the check uses Object truthiness, so
    /// null leaves it at the root) and sets its own active flag. An active child of an inactive
    /// parent still counts as hidden in the hierarchy.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var o = new GameObject(name);
        if (parent) o.transform.parent = parent.transform;
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Creates a new object holding a single component of type T and returns that component, so the
    /// caller can set its inspector fields in the same expression.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    /// <summary>
    /// Sets the asset flag, so the object stands for a prefab template handed to the game's scripts
    /// rather than an object placed in the scene.
    /// </summary>
    static GameObject Prefab(string name)
    {
        GameObject o = Make(name);
        o.asset = true;
        return o;
    }

    /// <summary>
    /// Makes two prefabs per band: a 4 by 4 island, and a 6 by 6 rocky island with a Stone child
    /// that carries FlyingStonePositionSetter. The band number goes only into the names, so all six
    /// bands get the same shapes.
    /// </summary>
    static GameObject[] Islands(int band)
    {
        GameObject island = Prefab("Island" + band);
        island.AddComponent<BoxCollider>().size = new Vector3(4, 2, 4);
        island.AddComponent<FlyingIsland>();
        GameObject rocky = Prefab("RockyIsland" + band);
        rocky.AddComponent<BoxCollider>().size = new Vector3(6, 2, 6);
        rocky.AddComponent<FlyingIsland>();
        Make("Stone", rocky).AddComponent<FlyingStonePositionSetter>();
        return new[] { island, rocky };
    }

    public static Controller Build()
    {
        Engine.Reset();
        var camera = Add<Camera>("Main Camera");
        // Camera.main returns the first active object tagged MainCamera, so without this tag it
        // would find none.
        camera.gameObject.tag = "MainCamera";
        camera.gameObject.AddComponent<CameraFollow>().Offset = new Vector3(0, 3, -8);
        camera.gameObject.AddComponent<BlurOptimized>().enabled = false;

        var c = Add<Controller>("Game");
        // Controller, FieldCreator, Share and an AudioSource share the Game object. Share depends
        // on this, because it finds the Controller with GetComponent on its own object.
        var field = c.field = c.gameObject.AddComponent<FieldCreator>();
        c.ShareCode = c.gameObject.AddComponent<Share>();
        c.gameObject.AddComponent<AudioSource>();
        Add<AudioSource>("EngineStart");
        Add<AudioSource>("CoinSound");
        c.StartRubbish = Add<ParticleSystem>("StartRubbish");
        c.Sun = Add<Light>("Sun");
        // Each look keeps an islands value and a lava value on the Controller, and the islands
        // value is also applied now, so the scene opens in the islands look. For example, the sun
        // starts at intensity 1, against 0.5 for lava.
        c.Sun.intensity = c.lightIntensityIslands = 1;
        c.lightIntensityLava = 0.5f;
        c.Sun.color = c.LightIslands = new Color(1, 1, 0.9f);
        c.LightLava = new Color(1, 0.4f, 0.2f);
        c.SolidColorIslands = camera.backgroundColor = new Color(0.5f, 0.8f, 1);
        c.SolidColorLava = new Color(0.3f, 0.1f, 0.1f);
        c.ambientIslands = RenderSettings.ambientLight = new Color(0.6f, 0.6f, 0.7f);
        c.ambientLava = new Color(0.5f, 0.2f, 0.1f);
        c.fogIslands = RenderSettings.fogColor = new Color(0.7f, 0.8f, 1);
        c.fogLava = new Color(0.4f, 0.1f, 0);
        c.SkyboxIslands = RenderSettings.skybox = new Material { name = "Islands" };
        c.SkyboxLava = new Material { name = "Lava" };

        // These objects start hidden: ShipCost, ReadyToBuy, PlusIAP, IAPPanel, GamePanel,
        // PausePanel, CrashPanel and ExclamationPoint. The children of the crash panel stay hidden
        // along with it.
        c.StartPanel = Make("StartPanel");
        c.startSwipePanel = c.StartPanel.AddComponent<SwipeManager>();
        c.TapToPlay = Make("TapToPlay", c.StartPanel);
        c.ShipCost = Make("ShipCost", c.StartPanel, false);
        c.ShipCostText = Add<Text>("ShipCostText", c.ShipCost);
        c.ReadyToBuy = Make("ReadyToBuy", c.StartPanel, false);
        c.PlusIAP = Make("PlusIAP", c.StartPanel, false);
        c.PlusIAP.AddComponent<Image>();
        c.PlusIAP.AddComponent<FadeAlphaStart>();
        c.IAPPanel = Make("IAPPanel", c.StartPanel, false);
        c.Music1 = Add<Image>("Music1", c.StartPanel);
        c.GamePanel = Make("GamePanel", null, false);
        c.Score1 = Add<Text>("Score1", c.GamePanel);
        c.Money1 = Add<Text>("Money1", c.GamePanel);
        c.LevelSlider = Add<Slider>("LevelSlider", c.GamePanel);
        c.PausePanel = Make("PausePanel", null, false);
        c.CrashPanel = Make("CrashPanel", null, false);
        var title = Add<Image>("CrashTitle", c.CrashPanel);
        title.gameObject.AddComponent<Activity>().FadingB = true;
        title.gameObject.AddComponent<Fading>().enabled = false;
        c.Score2 = Add<Text>("Score2", c.CrashPanel);
        c.Money2 = Add<Text>("Money2", c.CrashPanel);
        c.Music2 = Add<Image>("Music2", c.CrashPanel);
        c.ExclamationPoint = Make("ExclamationPoint", c.CrashPanel, false);
        c.ReviveCircle = Add<Image>("ReviveCircle", c.CrashPanel);
        c.ReviveText = Add<Image>("ReviveText", c.CrashPanel).gameObject;
        c.ReviveText.AddComponent<FadeAlphaStart>().enabled = false;
        c.GiftPanel = Make("GiftPanel", c.CrashPanel);
        c.Gift = Add<Image>("Gift", c.GiftPanel);
        c.CoinGift = Add<Image>("CoinGift", c.GiftPanel);
        c.CoinGiftText = Add<Text>("CoinGiftText", c.GiftPanel);
        c.TapProtection = Add<Image>("TapProtection").gameObject;
        c.MusicOn = new Sprite { name = "MusicOn" };
        c.MusicOff = new Sprite { name = "MusicOff" };

        GameObject explosion = Prefab("Explosion");
        explosion.AddComponent<ParticleSystem>().isPlaying = true;
        c.SpaceShips = new GameObject[3];
        c.Crates = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject ship = c.SpaceShips[i] = Make("Ship" + i);
            Add<BoxCollider>("Body", ship).size = new Vector3(1, 1, 2);
            ship.AddComponent<ParticleSystem>();
            Player p = ship.AddComponent<Player>();
            p.enabled = false;
            p.gc = c;
            p.rb = ship.AddComponent<Rigidbody>();
            p.explosionPrefab = explosion.transform;
            p.forwardSpeed = 50;
            p.tiltMovementSpeedLerp = 2;
            p.tiltMovementSpeed = 30;
            p.tiltSpeed = 3;
            // Ship i stands at x = 15·i, which gives 0, 15 and 30, and its crate is placed at the
            // same spot.
            ship.transform.position = new Vector3(i * 15, 0, 0);
            c.Crates[i] = Make("Crate" + i);
            c.Crates[i].transform.position = ship.transform.position;
        }

        c.distance = 90;
        c.visibilityDistance = 150;
        c.activeLevels = new List<GameObject>();
        field.contr = c;
        field.fieldSize = new Vector2(30, 30);
        field.difficulty = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        field.Islands1 = Islands(1); field.Islands2 = Islands(2); field.Islands3 = Islands(3);
        field.Islands4 = Islands(4); field.Islands5 = Islands(5); field.Islands6 = Islands(6);
        // All six bands share one array object, so changing an element through any IslandsSpace
        // field changes it for all of them. The same holds for the decoration sets below.
        field.IslandsSpace1 = field.IslandsSpace2 = field.IslandsSpace3 = field.IslandsSpace4 = field.IslandsSpace5 = field.IslandsSpace6 = new[] { 1, 2 };
        GameObject rocks = Prefab("Rocks");
        GameObject rock = Make("Rock", rocks);
        var falling = rock.AddComponent<FlyingRock>();
        falling.splashPS = Add<ParticleSystem>("Splash", rock);
        falling.splashPS.gameObject.AddComponent<AudioSource>();
        falling.splashModel = Make("SplashModel", rock).transform;
        falling.splashModel.localScale = Vector3.zero;
        rock.transform.position = new Vector3(0, 80, 0);
        field.dec1 = field.dec2 = field.dec3 = field.dec4 = field.dec5 = field.dec6 = new[] { Prefab("Clouds"), rocks };
        field.particles = Prefab("Particles");
        field.particles.AddComponent<ParticleSystem>().isPlaying = true;
        field.particles.AddComponent<ParticleDisabler>();
        field.Coin = Prefab("Coin");
        field.Coin.tag = "Money";
        // Because the coin is a trigger, Physics reports its overlap with a ship's body as
        // OnTriggerEnter carrying the coin's collider, not as OnCollisionEnter.
        field.Coin.AddComponent<BoxCollider>().isTrigger = true;
        field.Coin.AddComponent<MoneyRotator>();

        // Load and a first frame run only after every object and inspector value is set, so the
        // returned Controller has already been through one frame.
        Engine.Load();
        Engine.Frame();
        return c;
    }

    // A finger dragged across the start panel: "left" or "right".
    public static void Swipe(string direction)
    {
        // Each frame moves the finger 100 pixels. Pressed at x 400, it is released at 100 for left
        // or 700 for right, a 300-pixel horizontal drag that is well over SwipeManager's 50-pixel
        // minimum. Any other word throws.
        int step = direction == "left" ? -100 : direction == "right" ? 100 : throw new ArgumentException("swipe left or swipe right");
        Input.mousePosition = new Vector3(400, 300, 0);
        for (int i = 0; i < 4; i++)
        {
            // The press comes in the first frame and the release in the fourth; the two middle
            // frames only move the finger.
            Input.mouseDown = i == 0;
            Input.mouseUp = i == 3;
            Engine.Frame();
            Input.mousePosition += new Vector3(step, 0, 0);
        }
        // Cleared after the loop so the release counts in one frame only. The next swipe starts
        // again at 400.
        Input.mouseUp = false;
    }

    public static void Show(Controller c)
    {
        // currentSpaceShip indexes the three ships built in Build, so it must be 0, 1 or 2.
        Transform ship = c.SpaceShips[c.currentSpaceShip].transform;
        var panels = new Dictionary<string, GameObject>
        {
            ["Start"] = c.StartPanel, ["Game"] = c.GamePanel, ["Crash"] = c.CrashPanel, ["Pause"] = c.PausePanel, ["IAP"] = c.IAPPanel,
            ["TapToPlay"] = c.TapToPlay, ["ShipCost"] = c.ShipCost, ["ReadyToBuy"] = c.ReadyToBuy, ["ExclamationPoint"] = c.ExclamationPoint,
        };
        Console.WriteLine($"state {c.State}, ship {c.currentSpaceShip} at {ship.position}");
        Console.WriteLine($"Score1 {c.Score1.text}, Money1 {c.Money1.text}, ShipCost {c.ShipCostText.text}, LevelSlider {c.LevelSlider.value:F3}");
        // Lists only panels active in the hierarchy, so TapToPlay is left out whenever StartPanel
        // is hidden.
        Console.WriteLine("panels: " + string.Join(" ", panels.Where(p => p.Value && p.Value.activeInHierarchy).Select(p => p.Key)));
        Console.WriteLine($"fields {c.activeLevels.Count(l => l && l.activeSelf)}, lighting {c.SceneSettings} (skybox {RenderSettings.skybox.name}, sun {c.Sun.intensity:F2}), timeScale {Time.timeScale:F2}");
        Console.WriteLine($"prefs Money {PlayerPrefs.GetInt("Money")}, LastBoughtShip {PlayerPrefs.GetInt("LastBoughtShip")}");
    }
}
