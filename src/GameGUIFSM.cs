/*
 * Runs the in-game HUD and player input: tilt steers the bike, the bike's z position becomes the
 * score, and taps routed from UIButtonTests throw bombs, pause, resume or jump. Bomb stock is held
 * on BikeFSM as one shared count plus five per-slot counts; pickups add to both, and throws spend
 * from them and move one of the five BananaPeel objects in front of the bike. Start registers the
 * static Instance, loads or seeds the PlayerPrefs high score and hides the end-of-game panels, and
 * OnGameEnd shows those panels and saves a new record. Methods that read Instance need Start to
 * have run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 618
public class GameGUIFSM : MonoBehaviour
{
    public BikeFSM bike;
    public GameObject maskPlane;

    public BoxCollider[] uiElements;

    public TextMesh currentScoreMesh;
    public GameObject currentScoreBG;
    public TextMesh hightScoreMesh;
    public GameObject highScoreBG;
    public TextMesh killsScoreMesh;
    public GameObject restartButton;
    public GameObject homeButton;
    public GameObject newScoreBG;
    public TextMesh scoreText;
    public TextMesh bananaText;
    public TextMesh bananaTextSmall;
    public GameObject bananaCounter;
    public List<GameObject> bombsCounter;
    /// <summary>
    /// Static, so it keeps its value across scene loads; Awake sets it back to 0, and each pickup
    /// adds one.
    /// </summary>
    public static int currentcrakerslot;
    public GameObject bananaCounterSmall;
    public AdmofiUIManager adscript;
    public GameObject bomb;

    public VehicleManager vManager;

    public Vector3 drawCube = Vector3.one;
    public List<Transform> crackersbuttonpos = new List<Transform>();
    /// <summary>
    /// The 5 is only the initial capacity; the list starts with Count 0.
    /// </summary>
    public List<bool> currrentfill = new List<bool>(5);
    public AudioClip pickUpSound;
    /// <summary>
    /// Static index of the slot thrown most recently, written by both WaitAndThrow overloads.
    /// </summary>
    public static int bombNumber = 3;
    private int zombiesKilled;

    /// <summary>
    /// One BananaPeel object per slot; slot indices and Random.Range(0, 5) assume at least five
    /// entries.
    /// </summary>
    public List<GameObject> bombs = new List<GameObject>();
    public List<GameObject> gamend = new List<GameObject>();
    private static GameGUIFSM m_Instance;
    /// <summary>
    /// Static so other scripts can read the distance through BikeTravelDistance; LateUpdate
    /// refreshes it every frame.
    /// </summary>
    private static float bikeTravelDistance;
    private float currentScore = 0;
    private float hiScore = 0;

    #region Properties

    public static GameGUIFSM Instance
    {
        get { return m_Instance; }
        set
        {
            m_Instance = value;
        }
    }


    public static float BikeTravelDistance
    {
        get { return bikeTravelDistance; }
        set { bikeTravelDistance = value; }
    }

    #endregion
    void Awake()
    {
        currentcrakerslot = 0;
    }

    private void Start()
    {
        try
        {
            // Instance is set here in Start, not in Awake, so other scripts can only use it once
            // this Start has run.
            Instance = this;

            if (bike == null)
            {
                // If no Player-tagged object exists, the GetComponent call throws, and the catch
                // below skips the rest of the setup.
                bike = GameObject.FindWithTag("Player").GetComponent<BikeFSM>();
                if (bike == null)
                    Debug.LogError("Car FSM is not found on GameGUI FSM!!");
            }

            if (Instance.maskPlane)
            {
                Instance.maskPlane.SetActive(false);
            }



            // On the first run the key is seeded with 1000, so a new player has to beat 1000 m to
            // set a record.
            if (PlayerPrefs.HasKey("HiScore"))
            {
                hiScore = GetHiScore();
                hightScoreMesh.text = hiScore.ToString();
                Debug.Log("HiScore: " + hightScoreMesh.text);
            }
            else
            {
                PlayerPrefs.SetFloat("HiScore", 1000);
                hiScore = GetHiScore();
                Debug.Log("New HiScore has been created and saved to safe location! " + GetHiScore());
            }

            currentScore = 0;
            currentScoreMesh.text = string.Empty;

            // Turns on the colliders that make the UI buttons respond to taps.
            ToggleUIElementsActions(true);

            if (hightScoreMesh)
            {
                hightScoreMesh.gameObject.SetActive(false);
            }
            if (highScoreBG)
            {
                highScoreBG.SetActive(false);
            }
            if (currentScoreMesh)
            {
                currentScoreMesh.gameObject.SetActive(false);
            }
            if (currentScoreBG)
            {
                currentScoreBG.SetActive(false);
            }
            if (newScoreBG)
            {
                newScoreBG.SetActive(false);
            }
            if (restartButton)
            {
                restartButton.SetActive(false);
            }
            if (homeButton)
            {
                homeButton.SetActive(false);
            }
        }
        catch (Exception e)
        {
            // An exception here abandons every step after it, so panels that were not yet hidden
            // stay visible.
            Debug.LogError(e.Message + Time.time.ToString() + " @ Init Error!");
        }
    }

    private void Update()
    {
        // On Android the back key is reported as Escape. The time scale is restored because a
        // paused game leaves it at 0, and that value carries over into the next scene.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("loading");
            adscript.RequestFullScreen();
            Time.timeScale = 1;
            Application.LoadLevel(0);
        }

        // Speeding is set only by a Touch button tap and is cleared here once no finger is down,
        // so it lasts only while the screen is held.
        if (Input.touchCount == 0)
        {
            if (bike.Speeding)
            {
                bike.Speeding = false;
            }
        }
        // Tilt has a dead zone of ±0.15: for example, 0.2 steers right, -0.3 steers left and 0.1
        // plays the running animation, which is requested every frame while the device is level.
        if (bike.State != BikeFSM.BikeState.Jump && bike.State != BikeFSM.BikeState.Death)
        {
            if (Input.acceleration.x > 0.15f)
            {
                PlayRightMove();
            }

            else
                if (Input.acceleration.x < -0.15f)
                {
                    PlayLeftMove();
                }

                else
                {
                    PlayRunning();
                }
        }
    }

    private void LateUpdate()
    {
        try
        {
            if (scoreText && bike)
            {
                // Distance is measured from z = 7: for example, z = 132.6 gives 125.6, which
                // Mathf.Round turns into 126, shown as "126 m". Mathf.Round sends exact halves to
                // the even number.
                BikeTravelDistance = bike.transform.position.z - 7f;
                currentScore = Mathf.Round(BikeTravelDistance);
                scoreText.text = currentScore + " m";
            }


        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + Time.time.ToString() + " @ Score Late Update Error!");
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireCube(transform.position, drawCube);
    }

    /// <summary>
    /// Needs at least one bomb object. In godTests mode it throws without spending anything;
    /// otherwise it spends only the shared count, and WaitAndThrow picks a random slot, so per-slot
    /// counts are untouched. A count at 0 or below is set back to 0.
    /// </summary>
    public void PeelBanana()
    {
        if (bombs.Count != 0)
        {
            if (bike.godTests)
            {
                ThrowBanana();
                return;
            }
            if (bike.BananasCount > 0)
            {
                ThrowBanana();
                Instance.RemoveBanana();
            }
            else
                bike.BananasCount = 0;
        }
    }

    /// <summary>
    /// Throws the bomb in slot i (0..4) and spends one from that slot's own counter, hiding its
    /// icon once empty, and one from the shared count.
    /// </summary>
    public void PeelBomb(int i)
    {
        // Each slot follows the same steps. For example, with Bomb2Count = 1 and BananasCount = 3,
        // a tap on slot 2 throws, drops Bomb2Count to 0 and hides icon 2, and drops BananasCount
        // to 2 while the shared counter stays visible.
        Debug.Log(i);
        if (bombs.Count != 0)
        {
            Debug.Log(" count");
            // godTests mode throws the chosen slot without touching any count.
            if (bike.godTests)
            {
                Debug.Log("god");
                ThrowBanana(i);
                return;
            }
            switch (i)
            {
                case 0:
                    {
                        if (bike.Bomb0Count > 0)
                        {
                            ThrowBanana(0);
                            bike.Bomb0Count--;
                            RemoveBomb(0);
                            if (bike.Bomb0Count <= 0)
                            {
                                bombsCounter[0].SetActive(false);
                            }
                        }
                        else
                            bike.Bomb0Count = 0;
                        break;
                    }
                case 1:
                    {
                        if (bike.Bomb1Count > 0)
                        {
                            ThrowBanana(1);
                            bike.Bomb1Count--;
                            RemoveBomb(1);
                            if (bike.Bomb1Count <= 0)
                            {
                                bombsCounter[1].SetActive(false);
                            }
                        }
                        else
                            bike.Bomb1Count = 0;
                        break;
                    }
                case 2:
                    {
                        if (bike.Bomb2Count > 0)
                        {
                            ThrowBanana(2);
                            bike.Bomb2Count--;
                            RemoveBomb(2);
                            if (bike.Bomb2Count <= 0)
                            {
                                bombsCounter[2].SetActive(false);
                            }
                        }
                        else
                            bike.Bomb2Count = 0;
                        break;
                    }
                case 3:
                    {
                        if (bike.Bomb3Count > 0)
                        {
                            ThrowBanana(3);
                            bike.Bomb3Count--;
                            RemoveBomb(3);
                            if (bike.Bomb3Count <= 0)
                            {
                                bombsCounter[3].SetActive(false);
                            }
                        }
                        else
                            bike.Bomb3Count = 0;
                        break;
                    }
                case 4:
                    {
                        if (bike.Bomb4Count > 0)
                        {
                            ThrowBanana(4);
                            bike.Bomb4Count--;
                            RemoveBomb(4);
                            if (bike.Bomb4Count <= 0)
                            {
                                bombsCounter[4].SetActive(false);
                            }
                        }
                        else
                            bike.Bomb4Count = 0;
                        break;
                    }

            }
        }
    }

    /// <summary>
    /// Plays the throw animation at once; the bomb itself appears 0.15 seconds later in
    /// WaitAndThrow.
    /// </summary>
    private void ThrowBanana()
    {
        if (bike)
        {
            bike.PlayBananaThrowAnim();
        }

        StartCoroutine(WaitAndThrow());
    }

    private void ThrowBanana(int i)
    {
        if (bike)
        {
            // While surfing, the standing throw animation is used, and WaitAndThrow later returns
            // the bike to the matching pose.
            if (bike.Surfing)
            {
                bike.PlayBananaThrowStandAnim();
            }
            else
            {
                bike.PlayBananaThrowAnim();
            }

        }
        StartCoroutine(WaitAndThrow(i));
    }
    private IEnumerator WaitAndThrow(int i)
    {
        Debug.Log("throwed");
        // The short wait lets the throw animation start before the bomb appears.
        yield return new WaitForSeconds(0.15f);
        // The bomb appears 0.3 to the right of and 6 ahead of the bike, at a fixed height of 2.
        Vector3 bananapos = bike.transform.position;
        bananapos.x += 0.3f;
        bananapos.z += 6f;
        bananapos.y = 2;

        bombNumber = i;

        bombs[bombNumber].transform.position = bananapos;
        // BananaPeel.ThrowBanana starts the forward motion and the three-second return timer.
        bombs[bombNumber].GetComponent<BananaPeel>().ThrowBanana();
        // One second after the throw, the bike goes back to standing or idle, depending on whether
        // it is surfing at that moment.
        yield return new WaitForSeconds(1);
        if (bike)
        {
            if (bike.Surfing)
            {
                bike.PlaySetStandAnim();
            }
            else
            {
                bike.PlaySetIdleAnim();
            }
        }
    }

    private IEnumerator WaitAndThrow()
    {
        yield return new WaitForSeconds(0.15f);
        Vector3 bananapos = bike.transform.position;
        bananapos.x += 0.3f;
        bananapos.z += 6f;
        bananapos.y = 2;
        // The slot is random, so it may be a bomb still in flight; throwing it again moves it here
        // and restarts its return timer.
        bombNumber = UnityEngine.Random.Range(0, 5);
        bombs[bombNumber].transform.position = bananapos;
        bombs[bombNumber].GetComponent<BananaPeel>().ThrowBanana();
    }



    public void PlayRightMove()
    {
        try
        {
            // Sideways moves are accepted only while running; any other state does nothing.
            if (bike.State == BikeFSM.BikeState.Jump)
                return;
            if (bike.State == BikeFSM.BikeState.Running)
            {
                // Stops right steering beyond x = 5.5; PlayLeftMove mirrors this at -5.5.
                if (bike.transform.position.x > 5.5f)
                    return;
                if (bike)
                {
                    bike.PlayRightMoveAnim();
                }
                else
                {
                    Debug.LogError("Bike is not found on GameGUIFSM");
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + Time.time.ToString() + " @ Play righ shifting error!");
        }
    }

    public void PlayLeftMove()
    {
        try
        {
            if (bike.State == BikeFSM.BikeState.Jump)
                return;
            if (bike.State == BikeFSM.BikeState.Running)
            {
                if (bike.transform.position.x < -5.5f)
                    return;
                if (bike)
                {
                    bike.PlayLeftMoveAnim();
                }
                else
                {
                    Debug.LogError("Bike is not found on GameGUIFSM");
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + Time.time.ToString() + " @ Play left shifting error!");
        }
    }

    public void PlayJumpShift()
    {
        try
        {
            // Only sets the Jumping flag on the bike, and only from the running state.
            if (bike.State == BikeFSM.BikeState.Running)
            {
                bike.Jumping = true;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + Time.time.ToString() + " @ Play jump shift error!");
        }
    }

    public void PlayRunning()
    {
        try
        {
            if (bike)
            {
                bike.PlayRunningAnim();
            }
            else
            {
                Debug.LogError("Bike is not found on GameGUIFSM");
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + Time.time.ToString() + " @ Play running error!");
        }
    }

    /// <summary>
    /// Called by BananaPeel on each obstacle hit; OnGameEnd shows the total.
    /// </summary>
    public void AddZombiesKilled()
    {
        zombiesKilled++;
    }

    public void ToggleUIElementsActions(bool flag)
    {
        try
        {
            // Reads the array through Instance, so it relies on Start having already set Instance.
            if (Instance.uiElements.Length > 0)
            {
                foreach (BoxCollider col in Instance.uiElements)
                {
                    col.enabled = flag;
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + Time.time.ToString() + " @ Toggling UI elements error!");
        }
    }

    public void PlayMaskAnim()
    {
        try
        {
            // The mask's parent moves to follow the lane: x above 3 gives 1.5, x below -3 gives
            // -1.5, and anything between gives 0. For example, x = 4 places it at (1.5, -0.5, 0).
            if (Instance.bike && Instance.maskPlane)
            {
                Instance.maskPlane.SetActive(true);
                if (bike.transform.position.x > 3)
                {
                    Instance.maskPlane.transform.parent.localPosition = new Vector3(1.5f, -0.5f, 0);
                }
                else if (bike.transform.position.x < -3)
                {
                    Instance.maskPlane.transform.parent.localPosition = new Vector3(-1.5f, -0.5f, 0);
                }
                else
                {
                    Instance.maskPlane.transform.parent.localPosition = new Vector3(0, -0.5f, 0);
                }
                Instance.maskPlane.animation.Play();
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + Time.time.ToString() + " @ Mask animation error!");
        }
    }

    public void GamePause()
    {
        try
        {
            bike.audio.Pause();
            // Element 3 is shown and element 2 hidden while paused, and GameResume swaps them
            // back, so the order of uiElements matters.
            uiElements[3].gameObject.SetActive(true);
            uiElements[2].gameObject.SetActive(false);
            // A time scale of 0 also halts FixedUpdate and WaitForSeconds coroutines, so bombs in
            // flight freeze until resume.
            Time.timeScale = 0;
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + Time.time.ToString() + " @ Game Pause error!");
        }
    }

    public void GameResume()
    {
        try
        {
            uiElements[3].gameObject.SetActive(false);
            uiElements[2].gameObject.SetActive(true);
            Time.timeScale = 1;
            bike.audio.Play();
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + Time.time.ToString() + " @ Game Resuming error!");
        }
    }

    public void OnGameEnd()
    {
        try
        {
            // If any of these four references is missing, nothing happens at all, including the
            // vehicle reset below.
            if (restartButton && homeButton && currentScoreMesh && hightScoreMesh)
            {
                currentScoreMesh.gameObject.SetActive(true);
                currentScoreBG.SetActive(true);
                currentScoreMesh.text = currentScore.ToString();
                if (killsScoreMesh)
                {
                    killsScoreMesh.text = zombiesKilled.ToString();
                }
                hightScoreMesh.gameObject.SetActive(true);
                highScoreBG.SetActive(true);
                // The stored record is shown first and replaced only if this run beats it.
                hightScoreMesh.text = GetHiScore().ToString();
                restartButton.SetActive(true);
                homeButton.SetActive(true);
                // Compares against the record cached in Start. For example, with a record of 1000
                // and a score of 1250, 1250 is saved, the new-score background is shown and the
                // text reads 1250.
                if (currentScore > hiScore)
                {
                    SetHiScore(currentScore);
                    if (newScoreBG)
                    {
                        newScoreBG.SetActive(true);
                    }
                    hightScoreMesh.text = GetHiScore().ToString();
                }
                for (int i = 0; i < gamend.Count; i++)
                {
                    gamend[i].SetActive(true);
                }
                // Sends every managed vehicle back through its reset.
                foreach (var item in vManager.vehicles)
                {
                    item.GetComponent<Vehicle>().ResetVehicle();
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + Time.time.ToString() + " @ On Game End error!");
        }
    }

    public float GetHiScore()
    {
        if (PlayerPrefs.HasKey("HiScore"))
        {
            // The stored value is rounded before it is returned.
            return Mathf.Round(PlayerPrefs.GetFloat("HiScore"));
        }
        Debug.LogError("HiScore is not saved properly, So returning as ZERO, 0!");
        return 0;
    }

    public void SetHiScore(float score)
    {
        // Writes only while the key exists; after ClearHighScore, nothing is saved until Start
        // seeds the key again.
        if (PlayerPrefs.HasKey("HiScore"))
        {
            PlayerPrefs.SetFloat("HiScore", score);
        }
        else
        {
            Debug.LogError("there is no HiScore player pref");
        }
    }

    /// <summary>
    /// Can be run from the component's context menu in the Inspector.
    /// </summary>
    [ContextMenu("Clear High Score")]
    public void ClearHighScore()
    {
        if (PlayerPrefs.HasKey("HiScore"))
        {
            PlayerPrefs.DeleteKey("HiScore");
        }
        else
        {
            Debug.Log("The is no key associated with this!");
        }
    }

    /// <summary>
    /// Every pickup raises the shared count, showing its counter, and adds one to a random slot
    /// 0..4, showing that slot's icon.
    /// </summary>
    public void AddBanana()
    {
        if (pickUpSound)
        {
            // Plays at the slot-2 icon's position at volume 0.1.
            AudioSource.PlayClipAtPoint(pickUpSound, bombsCounter[2].transform.position, 0.1f);
        }

        // Each pickup raises the shared count and, through the random switch below, exactly one
        // slot count.
        bike.BananasCount++;
        bananaCounter.SetActive(true);
        int x = UnityEngine.Random.Range(0, 5);
        Debug.Log("Bomb Number" + x);
        switch (x)
        {
            case 0:
                {
                    bike.Bomb0Count++;
                    if (bike.Bomb0Count > 0)
                    {
                        bombsCounter[0].SetActive(true);
                    }
                    break;
                }
            case 1:
                {
                    bike.Bomb1Count++;
                    if (bike.Bomb1Count > 0)
                    {
                        bombsCounter[1].SetActive(true);
                    }
                    break;
                }
            case 2:
                {
                    bike.Bomb2Count++;
                    if (bike.Bomb2Count > 0)
                    {
                        bombsCounter[2].SetActive(true);
                    }
                    break;
                }
            case 3:
                {
                    bike.Bomb3Count++;
                    if (bike.Bomb3Count > 0)
                    {
                        bombsCounter[3].SetActive(true);
                    }
                    break;
                }
            case 4:
                {
                    bike.Bomb4Count++;
                    if (bike.Bomb4Count > 0)
                    {
                        bombsCounter[4].SetActive(true);
                    }
                    break;
                }

        }


        // Counts pickups since Awake.
        currentcrakerslot++;
    }


    /// <summary>
    /// The slot index is not used; only the shared count goes down, and its counter is hidden at
    /// zero or below.
    /// </summary>
    public void RemoveBomb(int i)
    {
        bike.BananasCount--;
        if (bike.BananasCount <= 0)
        {
            bananaCounter.SetActive(false);
        }
    }

    public void RemoveBanana()
    {
        Debug.Log("Banana");
        bike.BananasCount--;
        if (bike.BananasCount <= 0)
        {
            bananaCounter.SetActive(false);
        }
    }

}
