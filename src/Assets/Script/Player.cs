/*
 * Drives the player ship. On enable it loads the saved coin total and starts three coroutines that
 * raise the forward, sideways and tilt speeds by 10% each physics step until each passes its
 * configured target. FixedUpdate uses those rising values to bank the ship toward changeDirection,
 * ease it forward along z and push it sideways. Update shows distance and coins on the
 * Controller's labels and logs milestone distances. A collision with anything not tagged "Money"
 * spawns an explosion and disables the component, and ResumeCrash or FakeDeath then reset the ship
 * and save the coins.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

public class Player : MonoBehaviour {
    
	public float clamp;

    [Header("TILT")]
    public int tiltBorder = 15;
    public float tiltSpeed = 1;
    public float tiltMovementSpeed = 1;
    public float tiltMovementSpeedLerp = 1;

    [Header("MOVEMENT")]
    public int changeDirection;
    public float a = 1;
    public float forwardSpeed = 1;
    public Rigidbody rb;

    [Header("OTHER")]
    public Transform explosionPrefab;

    public int moneyCollected;
    public Controller gc;

    private float realSpeed;
    private float realMovementSpeed;
    private float realTiltSpeed;
    public Transform CrashedObject;


    void OnEnable()
    {
        // The coin count continues from the saved "Money" value, so coins add up across runs.
        moneyCollected = PlayerPrefs.GetInt("Money");
        Time.timeScale = 1;

        // These start values must be nonzero because the coroutines only multiply them. With
        // forwardSpeed 10, realSpeed goes 2, 2.2, 2.42 and so on, and passes 10 after 17 steps at
        // about 10.1. The final value can overshoot its target.
        realSpeed = 2;
        realMovementSpeed = 1;
        realTiltSpeed = 0.1f;
        GameObject.Find("EngineStart").GetComponent<AudioSource>().Play();
        print("EngineStart");

        StartCoroutine("IncreaseSpeed");
        StartCoroutine("IncreaseMovementSpeed");
        StartCoroutine("IncreaseTiltSpeed");

        
        Advertisement.IsReady("rewardedVideo");
       
    }

    public IEnumerator resizeCrashedObject()
    {
        if (CrashedObject != null) 
        {
            while (CrashedObject.localScale.x > 0.001f)
            {
                // Each axis is divided by 1.1 every physics step, but only x is checked. From a
                // scale of 1, x drops below 0.001 after 73 steps.
                CrashedObject.localScale = new Vector3(CrashedObject.localScale.x / 1.1f, CrashedObject.localScale.y / 1.1f, CrashedObject.localScale.z / 1.1f);
                yield return new WaitForFixedUpdate();
            } 
        }
    } 

    public IEnumerator IncreaseSpeed()
    {
        while (realSpeed < forwardSpeed)
        {
            realSpeed *= 1.1f;
            yield return new WaitForFixedUpdate();
        }
    }

    public IEnumerator IncreaseMovementSpeed()
    {
        while (realMovementSpeed < tiltMovementSpeed)
        {
            realMovementSpeed *= 1.1f;
            yield return new WaitForFixedUpdate();
        }
    }

    public IEnumerator IncreaseTiltSpeed()
    {
        while (realTiltSpeed < tiltSpeed)
        {
            realTiltSpeed *= 1.1f;
            yield return new WaitForFixedUpdate();
        }
    }

    void FixedUpdate()
    {
        // The target roll is -changeDirection * tiltBorder degrees, so changeDirection 1 with
        // tiltBorder 15 banks to -15 on z. The current x and y angles are kept.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y ,-changeDirection * tiltBorder), Time.deltaTime * realTiltSpeed);
        


        Vector3 newTranslate = transform.position;
        // The lerp aims at a point realSpeed units ahead. Each step moves only the fraction
        // deltaTime * tiltMovementSpeedLerp of that distance.
        newTranslate.z += realSpeed;
        transform.position = Vector3.Lerp(transform.position, newTranslate, Time.deltaTime * tiltMovementSpeedLerp);

        // Only the sign and size of changeDirection set the sideways push. At 0 no force is added.
        rb.AddForce(changeDirection * realMovementSpeed, 0, 0);
    }

    void Update()
    {
        // Distance is z divided by 10 and truncated, so z = 1234 shows "123 m".
        string text = ((int)(transform.position.z / 10)).ToString() + " m";

        gc.Score1.text = text;
        gc.Score2.text = text;
        gc.Money1.text = moneyCollected.ToString();
        gc.Money2.text = moneyCollected.ToString();
        ReportDistanceReached((int)(transform.position.z / 10));
    }

    void ReportDistanceReached(int value)
    {
        
            if (value == 10 || value == 100 || value == 200 || value == 300 || value == 400 || value == 500 || value == 700 || value == 1000 || value == 1500 || value == 2000 || value == 2500 || value == 3000 || value == 4000 || value == 5000 || value == 7000 || value == 10000)
            {

                // Update calls this every frame, and the same milestone can repeat for several
                // frames. Comparing with the stored best sends each milestone event only once, and
                // only when it beats the saved value.
                if (PlayerPrefs.GetInt("distance_reached") < value)
                {
                    PlayerPrefs.SetInt("distance_reached", value);
                    Analytics.CustomEvent("distance_reached_" + value.ToString());
                }
        }
        
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag != "Money")
        {
            Time.timeScale = 1;
            // Only the first contact is used. The explosion is turned so its up axis matches the
            // surface normal.
            ContactPoint contact = collision.contacts[0];
            Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
            Vector3 pos = contact.point;
            // The hit object's transform is kept for resizeCrashedObject to shrink.
            CrashedObject = collision.gameObject.transform;

            Instantiate(explosionPrefab, pos, rot);
            gc.gameObject.GetComponent<Share>().TakeScreenshot();
            // Disabling the component stops Update and FixedUpdate, which freezes the distance
            // display and the movement.
            enabled = false;
        }
    }

    public void ResumeCrash()
    {
        gc.panelChangerTime = Time.time + 0.7f;

        // The gift screen appears only past 1000 distance and only while no "Gift" key is saved.
        if (gc.playerDistance > 1000 && !PlayerPrefs.HasKey("Gift"))
        {
            gc.giftSession = true;
            gc.Gift.enabled = true;
            gc.ReviveText.GetComponent<Image>().enabled = false;
            gc.CoinGift.CrossFadeAlpha(0, 0, false);
            gc.CoinGiftText.CrossFadeAlpha(0, 0, false);
            gc.Gift.CrossFadeAlpha(1, 0.3f, false);
            gc.ReviveCircle.gameObject.SetActive(false);
            gc.ReviveText.GetComponent<FadeAlphaStart>().enabled = false;
            gc.ReviveText.GetComponent<Image>().CrossFadeAlpha(0, 0, false);
        }
        else
        {
            gc.giftSession = false;
        }

        Advertisement.IsReady("rewardedVideo");
        gc.State = Controller.GameState.CrashMode;
        gc.cam.gameObject.GetComponent<BlurOptimized>().enabled = true;
        gc.StartCoroutine("CameraDepthIncreasing");

        rb.angularVelocity = Vector3.zero;
        rb.velocity = Vector3.zero;
        transform.rotation = Quaternion.Euler(0, 0, 0);
        // The ship is placed at currentSpaceShip * 15 on x here, while FakeDeath uses * 2.
        transform.position = new Vector3(gc.currentSpaceShip * 15, 0, 0);
        changeDirection = 0;

        // Coins collected in the run are written to storage only here and in FakeDeath.
        PlayerPrefs.SetInt("Money", moneyCollected);
        gc.ReviveCircle.fillAmount = 1;
        gc.timeAfterRevive = 0;
    }

    public void FakeDeath()
    {
        Time.timeScale = 1;
        gc.cam.gameObject.GetComponent<BlurOptimized>().enabled = true;
        gc.StartCoroutine("CameraDepthIncreasing");

        rb.angularVelocity = Vector3.zero;
        rb.velocity = Vector3.zero;
        transform.rotation = Quaternion.Euler(0, 0, 0);
        transform.position = new Vector3(gc.currentSpaceShip * 2, 0, 0);
        changeDirection = 0;

        PlayerPrefs.SetInt("Money", moneyCollected);
        gc.ReviveCircle.fillAmount = 1;
        gc.timeAfterRevive = 0;
        // Unlike ResumeCrash, this method disables the component itself.
        enabled = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Money")
        {
            GameObject.Find("CoinSound").GetComponent<AudioSource>().Play();
            // Coins are picked up through triggers, which is why OnCollisionEnter skips "Money".
            // The labels are updated at once, but the total is not saved yet.
            moneyCollected++;
            gc.Money1.text = moneyCollected.ToString();
            gc.Money2.text = moneyCollected.ToString();
            GetComponent<ParticleSystem>().Play();
            Destroy(other.gameObject);
        }
    }
}
