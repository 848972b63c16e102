/*
 * Runs the game's main loop and menus as a single state machine whose GameState value decides,
 * every frame in Update, whether the camera follows the chosen ship, steering input is passed to
 * the Player, new track fields are spawned, the crash and revive screen is shown, or the
 * ship-selection screen is driven by swipes. The selected ship index, coin balance, last bought
 * ship and music flag are kept in PlayerPrefs, so Start, the restart methods, the purchase check
 * and GetGift all read and write the same keys. Panel buttons call Pause, Resume, Revive,
 * RestartQuick and RestartFull, and each of these switches State together with the matching
 * panels. ChangeScene starts coroutines that blend lighting towards the Islands or Lava preset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;

public class Controller : MonoBehaviour
{

    public float TranslateSpeed;
    /// <summary>
    /// Update has one branch per value; PlayMode and PauseMode make the camera follow the ship,
    /// while StartMode runs the ship selector.
    /// </summary>
    public enum GameState { StartMode, PlayMode, PauseMode, CrashMode }
    public GameState State;
    /// <summary>
    /// SpaceShips and Crates are matched by index; the StartMode loop reads SpaceShips[i] for every
    /// Crates index, so SpaceShips must be at least as long as Crates.
    /// </summary>
    public GameObject[] SpaceShips;
    public GameObject[] Crates;
    /// <summary>
    /// Index into SpaceShips; it is wrapped in StartMode and saved as "LastUsedShip" when a run
    /// begins.
    /// </summary>
    public int currentSpaceShip;
    public SwipeManager startSwipePanel;
    public CameraFollow cam;
    public GameObject TapToPlay;
    public GameObject ShipCost;
    public Text ShipCostText;
    public GameObject ReadyToBuy;
    //Score and Money---------------------------------------------------------------------------------------------------------------------
    [Space(20f)]
    public Text Score1, Score2;
    public Text Money1, Money2;
    //Panels--------------------------------------------------------------------------------------------------------------------------------
    public GameObject GamePanel, StartPanel;
    /// <summary>
    /// Hold state of the two steering buttons, set by PressDir and release handlers and turned into
    /// Player.changeDirection in PlayMode.
    /// </summary>
    bool PressDirBool1, PressDirBool2;
    //LEVELS------------------------------------------------------------------------------------------------
    [Space(20f)]
    [Header("LEVELS")]
    public FieldCreator field;
    public float[] durations;
    /// <summary>
    /// Track length covered by one spawned field; CreateLevel uses it to place each field and to
    /// decide when the next one is due.
    /// </summary>
    public float distance;
    /// <summary>
    /// Number of fields spawned in the current run; DestroyLevels resets it to zero.
    /// </summary>
    public int countLevels;
    public List<GameObject> activeLevels;
    /// <summary>
    /// Extra z offset so a new field appears ahead of the ship rather than at the spawn boundary.
    /// </summary>
    public float visibilityDistance;
    //CRASHED + Rewarded
    public GameObject CrashPanel;
    public GameObject PausePanel;
    public GameObject ExclamationPoint;
    public GameObject PlusIAP;
    public GameObject IAPPanel;
    public GameObject TapProtection;
    public Image ReviveCircle;
    public GameObject ReviveText;
    /// <summary>
    /// Seconds of collision immunity left after a revive, counted down by ShipProtection.
    /// </summary>
    public float timeAfterRevive; 
    /// <summary>
    /// Revives used in this run; the revive offer in CrashMode is hidden once it reaches 3.
    /// </summary>
    public int revived;
    public float playerDistance;
    //PARTICLES
    public ParticleSystem StartRubbish;
    /// <summary>
    /// Keeps Play and Pause of StartRubbish from being issued every frame.
    /// </summary>
    public bool startRubbishIsPlaying;
    //MUSIC
    [Header("MUSIC")]
    public Sprite MusicOn;
    public Sprite MusicOff;
    public Image Music1, Music2;
    //SCENE LIGHTING
    [Header("Scene Light")]
    public Lighting SceneSettings;
    public enum Lighting { Islands, Lava };
    public Color SolidColorIslands, SolidColorLava, LightIslands, LightLava;
    public float lightIntensityIslands, lightIntensityLava;
    public Color ambientIslands, ambientLava;
    public Material SkyboxIslands, SkyboxLava;
    public Color fogIslands, fogLava;
    public Light Sun;
    [HideInInspector]
    public float panelChangerTime;
    /// <summary>
    /// Deadline shared by both colour-changer coroutines; they stop blending once Time.time reaches
    /// it.
    /// </summary>
    float changerTime;

    [Header("GIFT")]
    public GameObject GiftPanel;
    public Image Gift;
    public Image CoinGift;
    public Text CoinGiftText;
    /// <summary>
    /// While true, CrashMode skips resetting the gift images and running the revive countdown.
    /// </summary>
    public bool giftSession;
    public Slider LevelSlider;
    public Share ShareCode; 

    private void Awake()
    {
        // Enabled on Awake so the overlay blocks taps until Start fades and destroys it one second
        // later.
        TapProtection.SetActive(true);
    }

    void Start()
    {
        // On first launch, every stored key starts with a known value, so later GetInt calls read
        // defined numbers.
        if (!PlayerPrefs.HasKey("Setted"))
        {
            PlayerPrefs.SetInt("Setted", 1);
            PlayerPrefs.SetInt("LastUsedShip", 0);
            PlayerPrefs.SetInt("LastBoughtShip", 0);
            PlayerPrefs.SetInt("BestScore", 0);
            PlayerPrefs.SetInt("Money", 0);
            PlayerPrefs.SetInt("distance_reached", 0);
            PlayerPrefs.SetInt("Music", 1);
        }


        cam = Camera.main.gameObject.GetComponent<CameraFollow>();
        currentSpaceShip = PlayerPrefs.GetInt("LastUsedShip");
        // With at least 100 coins and an unbought ship next in line, the selector opens on that
        // ship. For example, with LastBoughtShip 2, five ships and 130 coins, it opens on ship 3.
        if (PlayerPrefs.GetInt("Money") >= 100 && SpaceShips.Length > PlayerPrefs.GetInt("LastBoughtShip") + 1)
        {
            currentSpaceShip = PlayerPrefs.GetInt("LastBoughtShip") + 1;
        }

        // ChangeMusic flips the stored flag, so calling it twice leaves the saved setting as it
        // was while applying the matching sprites and volume. For example, Music 1 becomes 0 and
        // then 1, and the On sprite and volume 1 are applied.
        ChangeMusic();
        ChangeMusic();

        Destroy(TapProtection, 1.0f);
        TapProtection.GetComponent<Image>().CrossFadeAlpha(0.0f, 1.0f, false);
    }

    /// <summary>
    /// Toggles the purchase panel; while it is open, the plus button's fade is stopped and the
    /// button is held fully opaque.
    /// </summary>
    public void CallIAPPanel()
    {
        if (IAPPanel.activeInHierarchy)
        {
            IAPPanel.SetActive(false);
            PlusIAP.GetComponent<FadeAlphaStart>().enabled = true;
        }
        else
        {
            IAPPanel.SetActive(true);
            PlusIAP.GetComponent<FadeAlphaStart>().enabled = false;
            PlusIAP.GetComponent<CanvasRenderer>().SetAlpha(1.0f);
        }
    }

    /// <summary>
    /// The four press and release handlers only record button state; Update converts it into a
    /// direction each frame.
    /// </summary>
    public void PressDir1()
    {
        PressDirBool1 = true;
    }

    public void releaseDir1()
    {
        PressDirBool1 = false;
    }

    public void PressDir2()
    {
        PressDirBool2 = true;
    }

    public void releaseDir2()
    {
        PressDirBool2 = false;
    }

    /// <summary>
    /// Starts a new run straight away without returning to the ship selector, and is ignored until
    /// panelChangerTime has passed.
    /// </summary>
    public void RestartQuick()
    {
        if (panelChangerTime < Time.time)
        {
           LevelSlider.value = 0.0f;
            // Resets the ship, re-enables its collider, clears the revive count, removes spawned
            // fields and undoes the crash blur before play resumes.
            SpaceShips[currentSpaceShip].GetComponent<Player>().FakeDeath();
            SpaceShips[currentSpaceShip].transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
            revived = 0;
            Time.timeScale = 1;
            DestroyLevels();
            cam.gameObject.GetComponent<BlurOptimized>().enabled = false;
            cam.gameObject.GetComponent<BlurOptimized>().downsample = 0;
            cam.gameObject.GetComponent<BlurOptimized>().blurSize = 0.1f;
            State = GameState.PlayMode;
            // Passing "Islands" does nothing if the scene already uses Islands lighting, because
            // ChangeScene only acts on a change.
            ChangeScene("Islands");
            SpaceShips[currentSpaceShip].GetComponent<Player>().enabled = true;
            GamePanel.SetActive(true);
            StartPanel.SetActive(false);
            CrashPanel.SetActive(false);
            PausePanel.SetActive(false);
            PlayerPrefs.SetInt("LastUsedShip", currentSpaceShip);
        }
        else
        {
            print("got yuuu!");
        }
    }

    /// <summary>
    /// Flips the music setting between 1 and 0, updates both toggle icons and sets the global
    /// listener volume to match.
    /// </summary>
    public void ChangeMusic()
    {
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            Music1.sprite = MusicOff;
            Music2.sprite = MusicOff;
            AudioListener.volume = 0;
            PlayerPrefs.SetInt("Music", 0);
        }
        else
        {
            Music1.sprite = MusicOn;
            Music2.sprite = MusicOn;
            AudioListener.volume = 1;
            PlayerPrefs.SetInt("Music", 1);
        }
    }

    /// <summary>
    /// Resets the run like RestartQuick but returns to the StartMode ship selector instead of
    /// starting play.
    /// </summary>
    public void RestartFull()
    {
        LevelSlider.value = 0.0f;
        SpaceShips[currentSpaceShip].GetComponent<Player>().FakeDeath();
        SpaceShips[currentSpaceShip].transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
        revived = 0;
        Time.timeScale = 1;
        DestroyLevels();
        cam.gameObject.GetComponent<BlurOptimized>().enabled = false;
        cam.gameObject.GetComponent<BlurOptimized>().downsample = 0;
        cam.gameObject.GetComponent<BlurOptimized>().blurSize = 0.1f;

        // If a new ship can be afforded, the selector is moved to it for purchase; otherwise the
        // current ship is saved as the last used.
        if (PlayerPrefs.GetInt("Money") >= 100 && SpaceShips.Length > PlayerPrefs.GetInt("LastBoughtShip") + 1)
        {
            currentSpaceShip = PlayerPrefs.GetInt("LastBoughtShip") + 1;
        }
        else
        {
            PlayerPrefs.SetInt("LastUsedShip", currentSpaceShip);
        }

        State = GameState.StartMode;
        ChangeScene("Islands");
        GamePanel.SetActive(false);
        StartPanel.SetActive(true);
        CrashPanel.SetActive(false);
        PausePanel.SetActive(false);
    }
    
    /// <summary>
    /// Resetting countLevels makes CreateLevel spawn from the first field again; the list is
    /// cleared, and each object that was in it is then destroyed.
    /// </summary>
    public void DestroyLevels()
    {
        countLevels = 0;
        // Make an array that will contain all elements of List 
        GameObject[] levels = new GameObject[activeLevels.Count];
       
        // Copy the contents of List to the array FIFO
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i] = activeLevels[i];
        }
        // Clean the List 
        activeLevels.Clear();
        // Destroy the copied levels
        foreach (var level in levels)
        {
            Destroy(level);
        }
    }

    /// <summary>
    /// Raises the camera blur by 0.01 per frame until it reaches 10, so from 0.1 it takes about 990
    /// frames. Because it counts frames, it keeps running while timeScale is 0.
    /// </summary>
    public IEnumerator CameraDepthIncreasing()
    {
        cam.gameObject.GetComponent<BlurOptimized>().downsample = 2;
        while (cam.gameObject.GetComponent<BlurOptimized>().blurSize < 10)
        {
            cam.gameObject.GetComponent<BlurOptimized>().blurSize += 0.01f;
            yield return null;
        }
    }

    public void Resume()
    {
        State = GameState.PlayMode;
        PausePanel.SetActive(false);
        GamePanel.SetActive(true);
        CrashPanel.SetActive(false);
        StartPanel.SetActive(false);
        Time.timeScale = 1;
    }

    /// <summary>
    /// Setting timeScale to 0 freezes time-scaled motion, but Update still runs and keeps the
    /// camera on the ship.
    /// </summary>
    public void Pause()
    {
        State = GameState.PauseMode;
        PausePanel.SetActive(true);
        GamePanel.SetActive(false);
        CrashPanel.SetActive(false);
        StartPanel.SetActive(false);
        Time.timeScale = 0;
    }
    

    /// <summary>
    /// Puts the ship back at the camera position minus the follow offset and removes the crash
    /// blur. It also clears any held steering so the ship does not turn at once.
    /// </summary>
    public void Revive()
    {
        State = GameState.PlayMode;
        cam.gameObject.GetComponent<BlurOptimized>().enabled = false;
        cam.gameObject.GetComponent<BlurOptimized>().downsample = 0;
        cam.gameObject.GetComponent<BlurOptimized>().blurSize = 0.1f;
        SpaceShips[currentSpaceShip].transform.position = cam.transform.position - cam.Offset;

        SpaceShips[currentSpaceShip].GetComponent<Player>().StartCoroutine("resizeCrashedObject");
        PressDirBool1 = false;
        PressDirBool2 = false;
        CrashPanel.SetActive(false);
        GamePanel.SetActive(true);
        // The ship's collider is turned off here and turned back on by ShipProtection, which gives
        // a short period of immunity.
        SpaceShips[currentSpaceShip].transform.GetChild(0).GetComponent<BoxCollider>().enabled = false;
        SpaceShips[currentSpaceShip].GetComponent<Player>().enabled = true;
        timeAfterRevive = 5.0f;
        revived += 1;
        StartCoroutine("ShipProtection");
    }

    /// <summary>
    /// Counts timeAfterRevive down once per fixed step and re-enables the collider when less than
    /// one second is left. Starting from 5 seconds, the ship is immune for about 4 seconds.
    /// </summary>
    public IEnumerator ShipProtection()
    {
        while (timeAfterRevive > 0.0f)
        {
            timeAfterRevive -= Time.deltaTime;
            if (timeAfterRevive < 1.0f)
            SpaceShips[currentSpaceShip].transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
            yield return new WaitForFixedUpdate();
        }
        
    }

    /// <summary>
    /// Switches the skybox at once, then blends the light, ambient, background and fog colours over
    /// 5 seconds. Asking for the lighting already in use does nothing.
    /// </summary>
    public void ChangeScene(string code)
    {

        if (code == "Islands" && SceneSettings != Lighting.Islands)
        {
            SceneSettings = Lighting.Islands;
            RenderSettings.skybox = SkyboxIslands;
            changerTime = Time.time + 5.0f;
            StartCoroutine("colorChangerIslands");
        }

        if (code == "Lava" && SceneSettings != Lighting.Lava)
        {
            SceneSettings = Lighting.Lava;
            RenderSettings.skybox = SkyboxLava;
            changerTime = Time.time + 5.0f;
            StartCoroutine("colorChangerLava");
        }
    }

    /// <summary>
    /// Each step moves every value a fraction deltaTime/2 of the remaining distance to its target,
    /// so it approaches the target without reaching it exactly. For example, at a delta of 0.02
    /// each step closes 1% of the gap.
    /// </summary>
    public IEnumerator colorChangerIslands()
    {
        while (changerTime > Time.time)
        {
            Sun.intensity = Mathf.Lerp(Sun.intensity, lightIntensityIslands, Time.deltaTime / 2);
            Sun.color = Color.Lerp(Sun.color, LightIslands, Time.deltaTime / 2);
            RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight, ambientIslands, Time.deltaTime / 2);
            cam.gameObject.GetComponent<Camera>().backgroundColor = Color.Lerp(cam.gameObject.GetComponent<Camera>().backgroundColor, SolidColorIslands, Time.deltaTime / 2);
            RenderSettings.fogColor = Color.Lerp(RenderSettings.fogColor, fogIslands, Time.deltaTime / 2);
            yield return new WaitForFixedUpdate();
        }
        
    }

    /// <summary>
    /// Lava counterpart of colorChangerIslands, with the same per-step blending and the same
    /// deadline from changerTime.
    /// </summary>
    public IEnumerator colorChangerLava()
    {
        while (changerTime > Time.time)
        {

            Sun.intensity = Mathf.Lerp(Sun.intensity, lightIntensityLava, Time.deltaTime / 2);
            Sun.color = Color.Lerp(Sun.color, LightLava, Time.deltaTime / 2);
            RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight, ambientLava, Time.deltaTime / 2);
            cam.gameObject.GetComponent<Camera>().backgroundColor = Color.Lerp(cam.gameObject.GetComponent<Camera>().backgroundColor, SolidColorLava, Time.deltaTime / 2);
            RenderSettings.fogColor = Color.Lerp(RenderSettings.fogColor, fogLava, Time.deltaTime / 2);
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// Applies a preset at once with no blending and without touching changerTime. Any code other
    /// than "Islands" or "Lava" leaves the scene unchanged.
    /// </summary>
    public void ChangeSceneEditor(string code)
    {
        if (code == "Islands")
        {
            SceneSettings = Lighting.Islands;
            Sun.intensity = lightIntensityIslands;
            Sun.color = LightIslands;
            RenderSettings.ambientLight = ambientIslands;
            cam.gameObject.GetComponent<Camera>().backgroundColor = SolidColorIslands;
            RenderSettings.fogColor = fogIslands;
            RenderSettings.skybox = SkyboxIslands;
        }

        if (code == "Lava")
        {
            SceneSettings = Lighting.Lava;
            Sun.intensity = lightIntensityLava;
            Sun.color = LightLava;
            RenderSettings.ambientLight = ambientLava;
            cam.gameObject.GetComponent<Camera>().backgroundColor = SolidColorLava;
            RenderSettings.fogColor = fogLava;
            RenderSettings.skybox = SkyboxLava;
        }
    }
    
    /// <summary>
    /// Adds 90 coins, stores "Gift" as 1 and copies the new balance into the Player's
    /// moneyCollected and both money labels.
    /// </summary>
    public void GetGift()
    {
        Gift.gameObject.SetActive(false);
        CoinGift.CrossFadeAlpha(1f, 0.3f, true);
        CoinGiftText.CrossFadeAlpha(1f, 0.3f, true);
        GameObject.Find("CoinSound").GetComponent<AudioSource>().Play();

        int money = PlayerPrefs.GetInt("Money");
        money += 90;
        PlayerPrefs.SetInt("Money", money);
        SpaceShips[currentSpaceShip].GetComponent<Player>().moneyCollected = PlayerPrefs.GetInt("Money");
        PlayerPrefs.SetInt("Gift", 1);
        Money1.text = money.ToString();
        Money2.text = money.ToString();

    }
    void Update()
    {

        if (Input.GetKey(KeyCode.C))
        {
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 10);
        }

        if (Input.GetKey(KeyCode.R))
        {
            PlayerPrefs.DeleteAll();
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            if (SpaceShips[currentSpaceShip].transform.GetChild(0).GetComponent<BoxCollider>().enabled)
            {
                SpaceShips[currentSpaceShip].transform.GetChild(0).GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                SpaceShips[currentSpaceShip].transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
            }
        }
        if (Input.GetKey(KeyCode.F))
        {
            Time.timeScale += 0.05f;
        }
        if (Input.GetKey(KeyCode.N))
        {
            Time.timeScale = 1;
        }

        // While paused, the camera still follows the ship.
        if (State == GameState.PauseMode)
        {
            cam.Follow(SpaceShips[currentSpaceShip].transform, 1f);
        }

        if (State == GameState.PlayMode)
        {
            // The start particle effect is paused once the ship passes z = 5.
            if ((SpaceShips[currentSpaceShip].transform.position.z >= 5f) && startRubbishIsPlaying)
            {
                StartRubbish.Pause();
                startRubbishIsPlaying = false;
            }

            playerDistance = SpaceShips[currentSpaceShip].transform.position.z;
            cam.Follow(SpaceShips[currentSpaceShip].transform, 1.0f);
            // When both buttons or neither are held, the direction is 0; when only the second is
            // held, it is 1; when only the first is held, it is -1.
            if (PressDirBool1 && PressDirBool2)
            {
                SpaceShips[currentSpaceShip].GetComponent<Player>().changeDirection = 0;
            }

            if (!PressDirBool1 && !PressDirBool2)
            {
                SpaceShips[currentSpaceShip].GetComponent<Player>().changeDirection = 0;
            }

            if (!PressDirBool1 && PressDirBool2)
            {
                SpaceShips[currentSpaceShip].GetComponent<Player>().changeDirection = 1;
            }

            if (PressDirBool1 && !PressDirBool2)
            {
                SpaceShips[currentSpaceShip].GetComponent<Player>().changeDirection = -1;
            }

            // The progress bar fills over the first 8000 units, then refills over the next 2000.
            // For example, z 4000 gives 0.5, and z 9000 gives (9000 - 8000) / 2000 = 0.5. From
            // 10000 onward it is left unchanged.
            if (playerDistance < 8000)
            {
                LevelSlider.value = playerDistance / 8000f;

            }

            if ((playerDistance >= 8000.0f) && (playerDistance < 10000.0f))
            {
                LevelSlider.value = (playerDistance - 8000.0f) / 2000f;
            }

            CreateLevel();
        }

        if (State == GameState.CrashMode)
        {
            PressDirBool1 = false;
            PressDirBool2 = false;

            // The crash panel is held back while the share code reports that it is processing.
            if (!ShareCode.isProcessing)
            {
                CrashPanel.SetActive(true);
                GamePanel.SetActive(false);
            }

            if (!giftSession)
            {
                CoinGift.gameObject.GetComponent<CanvasRenderer>().SetAlpha(0f);
                CoinGiftText.gameObject.GetComponent<CanvasRenderer>().SetAlpha(0f);
                Gift.enabled = false;
                ReviveText.GetComponent<Image>().enabled = true;
                // The revive offer needs time left on the circle, fewer than 3 revives used and
                // more than 1000 units travelled. The circle drains by 0.1 per second, so a full
                // circle lasts 10 seconds.
                if (ReviveCircle.fillAmount > 0.0f && revived < 3 && playerDistance > 1000)
                {
                    ReviveCircle.gameObject.SetActive(true);
                    ReviveText.GetComponent<FadeAlphaStart>().enabled = true;
                    ReviveCircle.fillAmount -= (0.1f * Time.deltaTime);
                }
                else
                {
                    ReviveCircle.gameObject.SetActive(false);
                    ReviveText.GetComponent<FadeAlphaStart>().enabled = false;

                    // When revives are used up, the label is hidden at once; in any other case it
                    // fades out over 0.4 seconds.
                    if (revived >= 3 && playerDistance > 1000)
                    {
                        ReviveText.GetComponent<Image>().CrossFadeAlpha(0.0f, 0.0f, false);
                    }
                    else
                    {
                        ReviveText.GetComponent<Image>().CrossFadeAlpha(0.0f, 0.4f, false);

                    }

                }
            }

            // The exclamation mark is shown when a new ship can be bought, using the same
            // condition as the purchase check.
            if (PlayerPrefs.GetInt("Money") >= 100 && SpaceShips.Length > PlayerPrefs.GetInt("LastBoughtShip") + 1)
            {
                ExclamationPoint.SetActive(true);
            }
            else
            {
                ExclamationPoint.SetActive(false);
            }
        }

        if (State == GameState.StartMode)
        {
            LevelSlider.value = 0;
            if (!startRubbishIsPlaying)
            {
                StartRubbish.Play();
                startRubbishIsPlaying = true;
            }

            // Adds the swipe result to the selection and wraps it at both ends. For example, with
            // four ships, index 3 plus 1 wraps to 0 and index 0 minus 1 wraps to 3.
            currentSpaceShip += startSwipePanel.CheckSwipe();
            if (currentSpaceShip < 0)
            {
                currentSpaceShip = SpaceShips.Length - 1;
            }
            if (currentSpaceShip > SpaceShips.Length - 1)
            {
                currentSpaceShip = 0;
            }
            cam.Follow(SpaceShips[currentSpaceShip].transform, 0.2f);


            // Ships up to LastBoughtShip are shown; ships past it are hidden, and their crates are
            // shown instead.
            for (int i = 0; i < Crates.Length; i++)
            {
                if (i <= PlayerPrefs.GetInt("LastBoughtShip"))
                {
                    Crates[i].SetActive(false);
                    SpaceShips[i].SetActive(true);
                }
                else
                {
                    Crates[i].SetActive(true);
                    SpaceShips[i].SetActive(false);
                }
            }



            // A ship that is already owned shows Tap To Play. An unowned ship shows its cost, and
            // shows Ready To Buy only when it is the next ship in line and 100 coins are
            // available.
            if (PlayerPrefs.GetInt("LastBoughtShip") >= currentSpaceShip)
            {
                TapToPlay.SetActive(true);
                ShipCost.SetActive(false);
                PlusIAP.SetActive(false);
                IAPPanel.SetActive(false);
            }
            else
            {
                if (PlayerPrefs.GetInt("Money") >= 100 && SpaceShips.Length > PlayerPrefs.GetInt("LastBoughtShip") + 1 && currentSpaceShip == PlayerPrefs.GetInt("LastBoughtShip") + 1)
                {
                    ReadyToBuy.SetActive(true);
                    PlusIAP.SetActive(false);
                    IAPPanel.SetActive(false);
                }
                else
                {
                    ReadyToBuy.SetActive(false);
                    PlusIAP.SetActive(true);
                    // An open purchase panel keeps the plus button solid; otherwise the button's
                    // fade runs.
                    if (IAPPanel.activeInHierarchy)
                    {
                        PlusIAP.GetComponent<FadeAlphaStart>().enabled = false;
                        PlusIAP.GetComponent<CanvasRenderer>().SetAlpha(1.0f);
                    }
                    else
                    {
                        PlusIAP.GetComponent<FadeAlphaStart>().enabled = true;
                    }
                }


                // The price is 100 coins, shown against the current balance, for example
                // "130/100".
                ShipCostText.text = PlayerPrefs.GetInt("Money") + "/100";
                TapToPlay.SetActive(false);
                ShipCost.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Spawns at most one field per frame once the ship is 40 units past the last boundary. For
    /// example, with distance 100, the first field appears when z passes 40 and is placed at z 100
    /// + visibilityDistance. The next appears when z passes 140.
    /// </summary>
    public void CreateLevel()
    {
        if ((SpaceShips[currentSpaceShip].transform.position.z - 40) > (countLevels) * distance)
        {
            countLevels++;
            Vector3 instantiatePosition = new Vector3(SpaceShips[currentSpaceShip].transform.position.x, 0, (countLevels) * distance + visibilityDistance);
            field.CreateAField(instantiatePosition);
            // From the fifth field onward, it hides the entry in activeLevels at index countLevels
            // - 5. For example, at countLevels 6 it hides entry 1.
            if (countLevels > 4)
            {
                activeLevels[countLevels - 5].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Starts play with an owned ship, or buys the next ship. A purchase costs 100 coins and raises
    /// LastBoughtShip but leaves State in StartMode, so a second press then starts the run.
    /// </summary>
    public void PressStartPanel()
    {
        if (PlayerPrefs.GetInt("LastBoughtShip") >= currentSpaceShip)
        {
            State = GameState.PlayMode;
            for (int i = 0; i < SpaceShips.Length; i++)
            {
                if (currentSpaceShip != i)
                {
                    SpaceShips[i].SetActive(false);
                }
            }
            SpaceShips[currentSpaceShip].GetComponent<Player>().enabled = true;
            GamePanel.SetActive(true);
            StartPanel.SetActive(false);
            PlayerPrefs.SetInt("LastUsedShip", currentSpaceShip);
        }

        if (PlayerPrefs.GetInt("Money") >= 100 && SpaceShips.Length > PlayerPrefs.GetInt("LastBoughtShip") + 1 && currentSpaceShip == PlayerPrefs.GetInt("LastBoughtShip") + 1)
        {
            this.GetComponent<AudioSource>().Play();
            PlayerPrefs.SetInt("LastBoughtShip", currentSpaceShip);
            print("Ship_" + (currentSpaceShip + 1).ToString());
            Analytics.CustomEvent("Ship_" + (currentSpaceShip + 1).ToString());
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - 100);
        }
        
    }

    public void Rate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.ExampleStudio.RacingPlanet");
    }

    /// <summary>
    /// Hides the revive offer before the rewarded ad starts, so it cannot be tapped twice.
    /// </summary>
    public void ShowAd()
    {
        ReviveCircle.gameObject.SetActive(false);
        ReviveText.GetComponent<FadeAlphaStart>().enabled = false;
        ReviveText.GetComponent<Image>().CrossFadeAlpha(0.0f, 0.2f, false);
        StartCoroutine(ShowRewardedAd());
    }
    /// <summary>
    /// Checks once per frame until the "rewardedVideo" placement is ready, then shows it with
    /// HandleShowResult as the callback.
    /// </summary>
    private IEnumerator ShowRewardedAd()
    {

        // Wait untill ad is ready (not always the case)
        while (!Advertisement.IsReady("rewardedVideo"))
        {
            yield return null;
        }

        // Create options
        var options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show("rewardedVideo", options);
    }

    /// <summary>
    /// The player is revived only when the ad is watched to the end; a skipped or failed ad leaves
    /// the crash screen in place.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                Revive();
                Advertisement.IsReady("rewardedVideo");
                break;
            case ShowResult.Skipped:

                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
