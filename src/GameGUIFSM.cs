/*
 * Drives the in-game HUD and session flow of a run. Start restores the high score and coin totals
 * from PlayerPrefs and hides the result panels. Depending on static flags that survive scene
 * reloads, it then shows a start screen, opens car selection or begins a run directly.
 * PlayButtonHit starts a one-second Timer that burns gas, Update reads tilt and touch input, and
 * LateUpdate turns the bike's z position into a score, updates the gas gauge and unlocks cars. The
 * static GameEnd flag gates input and scoring; the pause, buy-gas, escape and game-end handlers
 * flip it and switch the camera culling mask to show one UI layer at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Random = UnityEngine.Random;

/// <summary>
/// This class is for UI - in game UI actions
/// </summary>
public class GameGUIFSM : MonoBehaviour
{
    #region Public Variables

    /// <summary>
    /// Resolved in Start from the object tagged Player when it is not assigned in the Inspector;
    /// nearly every method here dereferences it.
    /// </summary>
    public BikeFSM bike;

    /// <summary>
    /// Size of the wire cube that OnDrawGizmos draws at this object's position in the editor.
    /// </summary>
    public Vector3 drawCube = Vector3.one;

    /// <summary>
    /// Boolean marker for game end
    /// </summary>
    public static bool GameEnd = true;


    /// <summary>
    /// Game Mask panel
    /// </summary>
    public GameObject maskPlane;

    /// <summary>
    /// Game UI elements as gameobjects
    /// </summary>
    public BoxCollider[] uiElements;

    /// <summary>
    /// Current score mesh
    /// </summary>
    public TextMesh currentScoreMesh;

    /// <summary>
    /// current score mesh backgorund
    /// </summary>
    public GameObject currentScoreBG;

    /// <summary>
    /// Hight score mesh
    /// </summary>
    public TextMesh hightScoreMesh;

    /// <summary>
    /// high score mesh background
    /// </summary>
    public GameObject highScoreBG = null;
    /// <summary>
    /// Shown by OnGameEnd only when the run beat the stored high score, and hidden again in Start.
    /// </summary>
    public GameObject newScoreBG = null;

    /// <summary>
    /// Filled with this run's CoinsCollected on the end screen.
    /// </summary>
    public TextMesh currentCoinsMesh;
    /// <summary>
    /// current coins mesh background
    /// </summary>
    public GameObject currentCoinseBG = null;

    /// <summary>
    /// Shows TotalCoinsCollected after OnGameEnd has added the run's coins to it.
    /// </summary>
    public TextMesh TotalCoinsMesh;
    /// <summary>
    /// total coins mesh background
    /// </summary>
    public GameObject TotalCoinseBG = null;

    /// <summary>
    /// Missile prefab GO
    /// </summary>
    public GameObject Missile;

    /// <summary>
    /// Score text object which goes in side and follows the bike
    /// </summary>
    public TextMesh scoreText;

    /// <summary>
    /// Gas refillf fills in once the bike hits it
    /// </summary>
    public GameObject GasRefill;

    /// <summary>
    /// The gas text object which shows the amount of gas left in can
    /// </summary>
    public TextMesh GasText;
    /// <summary>
    /// Prompt on the buy gas panel; ShowBuyGas resets it and BoughtGasContinue replaces it when the
    /// player cannot pay.
    /// </summary>
    public TextMesh BuyGasText;
    /// <summary>
    /// Shows the current price, e.g. "x 1000" for the first purchase, rising by 1000 after each
    /// one.
    /// </summary>
    public TextMesh BuyGasCoinText;

    public GameObject DonotShoot;
    public TextMesh DonotShootText;

    /// <summary>
    /// Shared message object: the tap-to-accelerate prompt and the car unlocked notice both reuse
    /// it, and MyUpdate grows it from zero scale.
    /// </summary>
    public GameObject TapToSpeed;
    public TextMesh TapToSpeedText;

    /// <summary>
    /// The number of gas player has got
    /// </summary>
    public int GasCount;
    /// <summary>
    /// Gas gauge background that GasFillerBlink toggles while the tank is empty.
    /// </summary>
    public GameObject GasBG;

    /// <summary>
    /// Once this gets 3 then game ends
    /// </summary>
    public int CiviliansShootCount = 0;

    /// <summary>
    /// Number of coins collected so far
    /// </summary>
    public int CoinsCollected = 0;

    /// <summary>
    /// Total number of coins collected from previous runs also.
    /// </summary>
    public int TotalCoinsCollected = 0;

    /// <summary>
    /// Text object to be updated when coins is collected.
    /// </summary>
    public TextMesh CoinsCollectedText;

    /// <summary>
    /// Gamegameobject UI gameobject which needs to be activated when score is over
    /// </summary>
    public GameObject InGame_UI;

    public AudioClip blastSound;
    /// <summary>
    /// Warning played while gas is empty; stopped when gas returns or the player skips buying.
    /// </summary>
    public AudioSource GasNillSound;
    public AudioClip buttonClip;
    public AudioClip FirstBulletLaunchSound;
    public AudioClip AllUnitsRespondSound;

    public AudioClip Horn;

    /// <summary>
    /// Glowing UI object
    /// </summary>
    public GameObject GlowUI;

    /// <summary>
    /// This is to set the glow over the end screen boundaries
    /// </summary>
    public GameObject GlowUIEndScreen;
    /// <summary>
    /// Targets that GlowUIToEndScreen cycles through; it reads indices 0 to 2, so at least three
    /// are needed.
    /// </summary>
    public GameObject[] GlowUIEndScreenComp;

    public GameObject CheckPoint;

    public GameObject CoinsAtBuyGas;
    public TextMesh TotalCoinsAtBuyGasText;


    public bool PlaySoundHorn = true;

    public float MoveSideSpeedofPolice = 0.05f;

    public List<Vector3> OffsetPoliceChukPoschild;
    public Vector3 OffsetPoliceChukPos = new Vector3(0f, 1f, 3.6f);
    public bool NotstoredChildpos = true;
    public Vector3 OffsetveesPos = new Vector3(0f, 0.2f, 10f);
    #endregion

    #region Private Variables

    /// <summary>
    /// The Instance reference
    /// </summary>
    private static GameGUIFSM m_Instance;

    /// <summary>
    /// Mesh for the particle effects of ammunition missile hit the target
    /// </summary>
    public Mesh PoliceHitMesh;

    /// <summary>
    /// Buy gas panel
    /// </summary>
    public GameObject BuyGas;

    public TextMesh TotalCoinsCarScreen;

    /// <summary>
    /// start time counter, for GAS running out.
    /// </summary>
    private int startTime = 0;

    /// <summary>
    /// Backs the static BikeTravelDistance, so the distance can be read without an instance.
    /// </summary>
    private static float bikeTravelDistance;

    /// <summary>
    /// Whole metres travelled this run, recomputed every LateUpdate from the bike's z position.
    /// </summary>
    private int currentScore = 0;

    /// <summary>
    /// High score loaded in Start; compared against currentScore for car unlocks and for saving a
    /// new record.
    /// </summary>
    private int hiScore = 0;

    /// <summary>
    /// This is the vehicle explode effect
    /// </summary>
    public GameObject VehicleExploreEffect;
    public GameObject Vehicle_Go_ExploreEffect;
    /// <summary>
    /// texture on the sides of the exploded polivevan and limo rear part
    /// </summary>
    public Texture VehicleExploreTexture;
    /// <summary>
    /// texture on the sides of the exploded police van and limo front part
    /// </summary>
    public Texture PoliceVehicleExploreTexture;
    /// <summary>
    /// spawned when the police car is exploded
    /// </summary>
    public GameObject PoliceVehicleExploreChunks;
    /// <summary>
    /// array for the raggs thrown by police cop when hit by bike
    /// </summary>
    public GameObject[] ChunksPolice;

    /// <summary>
    /// array for the chunks thrown by limo when exploded
    /// </summary>
    public GameObject[] Vees;
    public GameObject[] VeeGos;

    /// <summary>
    /// array of all the chunks thrown by the rear side of bus and police van
    /// </summary>
    public GameObject[] VehicleExploreChunksAll;
    /// <summary>
    /// array of all the texture which needs to be applied over the cubes
    /// </summary>
    public Texture[] VehicleExploreTexturesAll;

    /// <summary>
    /// This is the firsttime shoot by police effect
    /// </summary>
    public GameObject PoliceVehicleFirstShotSmoke;
    public ShaderMover sm;
    public GameObject[] carsToSelect;
    public GameObject[] SelcctiobButtons;
    public Transform Base;
    /// <summary>
    /// Cleared when GameStart finishes its delay.
    /// </summary>
    public static bool RoadBlocked = false;
    public static int NonSafeZ = 0;

    public AdmofiUIManager AddManager;

    public GameObject[] GasCans;

    /// <summary>
    /// Static, so it survives a scene reload; when set, the next Start opens car selection instead
    /// of starting a run, and then clears it.
    /// </summary>
    public static bool carselectionEnd;
    public GameObject Lock;

    /// <summary>
    /// Static counter that starts at 3 and is decremented once per Start; Timer schedules the
    /// tap-to-accelerate prompt only when it reads 2, so only the first Start in the process shows
    /// it.
    /// </summary>
    public static int copMesSessionCount = 3;

    /// <summary>
    /// Reused scratch vector for the gas gauge scale, so that only its x is changed.
    /// </summary>
    private Vector3 GasFillerScale = Vector3.zero;
    #endregion

    #region Public Methods
    /// <summary>
    /// Instance of the object
    /// </summary>
    public static GameGUIFSM Instance
    {
        get
        {
            return m_Instance;
        }

        set
        {
            m_Instance = value;
        }
    }
    /// <summary>
    /// Counter for total distance traveled by the bike
    /// </summary>
    public static float BikeTravelDistance 
    {
        get
        {
            return bikeTravelDistance;
        }
        set
        {
            bikeTravelDistance = value;
        }
    }




    #endregion

    #region Private Methods

    /// <summary>
    /// Start is called only once while this object is loading
    /// </summary>
    void Start()
    {
        copMesSessionCount--;
        Application.targetFrameRate = 60;
        Debug.Log(camera.cullingMask);
        startTime = 0;
        // Any exception below is logged with the time and aborts the rest of initialisation,
        // leaving the later UI steps undone.
        try
        {
            // Set first because the code that follows, and other methods, reach fields through
            // Instance.
            Instance = this;

            if (bike == null)
            {
                // Falls back to the Player-tagged object; if it has no BikeFSM, GetComponent
                // returns null and the error is logged.
                bike = GameObject.FindWithTag("Player").GetComponent<BikeFSM>();
                if (bike == null)
                {
                    Debug.LogError("Car FSM is not found on GameGUI FSM!!");
                }
            }

            if(Instance.maskPlane)
            {
                Instance.maskPlane.SetActive(false);
            }

            // On first launch the high score key is seeded with 100; SetHiScore only writes when
            // the key exists, so creating it here is what lets later records be saved.
            if(PlayerPrefs.HasKey("HiScore"))
            {
                hiScore = GetHiScore();
                hightScoreMesh.text = hiScore.ToString();
                Debug.Log("HiScore: " + hightScoreMesh.text);
            }
            else
            {
                PlayerPrefs.SetInt("HiScore", 100);
                hiScore = 100;
                Debug.Log("New HiScore has been created and saved to safe location! " + GetHiScore());
            }


            if(PlayerPrefs.HasKey("Coins"))
            {
                TotalCoinsCollected = GetTotalCoins();
            }
            else
            {
                // Created with 0 for the same reason: SetTotalCoins ignores writes when the key is
                // missing.
                PlayerPrefs.SetInt("Coins", 0);
            }

            TotalCoinsCarScreen.text = TotalCoinsCollected.ToString();
               
            currentScore = 0;
            currentScoreMesh.text = string.Empty;

            ///Turn off all the UI components
            if (hightScoreMesh)
            {
                // The result panels stay hidden until OnGameEnd turns them on.
                hightScoreMesh.gameObject.SetActive(false);
            }

            if(highScoreBG)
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



            if (currentCoinsMesh)
            {
                currentCoinsMesh.gameObject.SetActive(false);
            }
            if (currentCoinseBG)
            {
                currentCoinseBG.SetActive(false);
            }

            if (TotalCoinsMesh)
            {
                TotalCoinsMesh.gameObject.SetActive(false);
            }
            if (TotalCoinseBG)
            {
                TotalCoinseBG.SetActive(false);
            }

            if (newScoreBG != null)
            {
                newScoreBG.SetActive(false);
            }




            // first and GameEnd are static and keep their values across scene reloads. On the very
            // first Start only layer 18 is rendered; later Starts after a finished run go straight
            // to car selection or into a new run.
            if (GameEnd && first)
            {
                Debug.Log(gameObject.camera.cullingMask);
                gameObject.camera.cullingMask = (1 << 18);
                first = false;
            }
            else if(GameEnd && !first)
            {
                
                // carselectionEnd is consumed here so the following reload starts a run instead.
                if(carselectionEnd)
                {
                    ShowCarSelected();
                    carselectionEnd = false;
                }
                else
                {
                    PlayButtonHit();
                }
                
                

            }
        }
        catch(System.Exception ex)
        {
            Debug.LogError(ex.Message + Time.time + " @ Init Error!");
        }



      

    }
    /// <summary>
    /// Static, so it is true only until the first Start of the process.
    /// </summary>
    public static bool first = true;
    void showSpeedMessage()
    {
        TapToSpeedText.text = "Tap & Hold \n to \n Accelerate";
        TapToSpeed.transform.localScale = Vector3.zero;
        TapToSpeed.SetActive(true);
    }

    /// <summary>
    /// Runs once a second from PlayButtonHit's InvokeRepeating. startTime counts seconds of driving
    /// with gas, and LateUpdate burns 100 gas units per count, so a GasCount of 2500 lasts 25
    /// seconds. Counting pauses while the tank is empty, which freezes the gauge until gas is
    /// added.
    /// </summary>
    void Timer()
    {
        // On the first tick of the first session the prompt is scheduled for 4 seconds later; it
        // is hidden when startTime reaches 7.
        if (startTime == 0 && copMesSessionCount == 2)
        {
            Invoke("showSpeedMessage", 4);

        }
        else if (startTime == 7)
        {
            TapToSpeed.SetActive(false);
        }
        if (!bike.EmptyGas)
        {
            startTime++;
        }
        // Invincibility time is counted down in these one-second ticks; when it drops below 1 the
        // bike ends it.
        if (bike.IsInvincibleActivated)
        {
            bike.EnergyTime--;
            if (bike.EnergyTime < 1)
            {
                bike.StopInvinciblity();
            }
        }

    }
    public int copMesCount=4;



    /// <summary>
    /// Adds 2500 gas units, 25 more seconds at 100 per tick, and raises the police side speed in
    /// 0.005 steps; from the default 0.05 the raises stop after roughly six pickups.
    /// </summary>
    public void GasCountAdd()
    {
        GasCount += 2500;
        if (MoveSideSpeedofPolice < 0.08f)
        {
            MoveSideSpeedofPolice += .005f;
        }
    }
    /// <summary>
    /// Calls AddManager.RequestBanner, then waits two seconds of scaled time before enabling the UI
    /// colliders and clearing GameEnd, so input and scoring in Update and LateUpdate start only
    /// then.
    /// </summary>
    IEnumerator GameStart()
    {
        Debug.Log("startss");
        AddManager.RequestBanner();
        yield return new WaitForSeconds(2);
         
            ToggleUIElementsActions(true);
            GameEnd = false;
            RoadBlocked = false;
        
        
    }
    /// <summary>
    /// Starts a run: it shows the selected car, renders layer 8 and lets the bike set itself up. It
    /// then starts GameStart and the Timer, which first fires after one second.
    /// </summary>
    public void PlayButtonHit() 
    {
        carsToSelect[ActiveCarNum].SetActive(true);
        gameObject.camera.cullingMask = 1 << 8;
        bike.SetTheselectedCartoRide();
        StartCoroutine(GameStart());
        
        InvokeRepeating("Timer",1,1);
      sm.MyStart();

        bike.MyStart();

        AudioSource.PlayClipAtPoint(AllUnitsRespondSound, bike.transform.position);
        // Game music starts two seconds later, matching the GameStart delay.
        gameObject.audio.PlayDelayed(2.0f);
       
    }
    public static int ActiveCarNum;
    /// <summary>
    /// Stops the end-screen glow cycle started by OnGameEnd before switching to layer 19.
    /// </summary>
    public void NextButtonHit()
    {
        CancelInvoke("GlowUIToEndScreen");
        gameObject.camera.cullingMask = 1 << 19;
        
    }
    public void QuitYesHit()
    {
        Application.Quit();
    }
    /// <summary>
    /// Undoes the escape prompt from MyUpdate by restoring the saved culling mask and GameEnd. Time
    /// stays frozen only when the saved mask is layer 23, the one GamePause uses, so closing the
    /// prompt over the pause screen leaves the game paused.
    /// </summary>
    public void QuitNoHit()
    {
        escape = false;
        camera.cullingMask = MaskValue;
        if (MaskValue == (1 << 23))
        {

            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1.0f;
        }
        
        GameEnd = Started;
        bike.audio.Play();
        gameObject.audio.Play();
    }
    /// <summary>
    /// Culling mask saved when the escape prompt opens; it defaults to layer 8, the in-run layer.
    /// </summary>
    int MaskValue = (1<<8);
    /// <summary>
    /// Adds one coin to this run only; the banked total changes at game end or when gas is bought.
    /// </summary>
    public void CoinCollectedMethod()
    {
        CoinsCollected++;
        CoinsCollectedText.text = CoinsCollected.ToString();
    }

    /// <summary>
    /// Next slot in GasCans; it wraps after index 4, so five cans are reused in turn.
    /// </summary>
    int GasCanCount;
    /// <summary>
    /// Moves the next pooled gas can to pos and activates it; the array must hold at least five
    /// entries.
    /// </summary>
    public void GiveGasCan(Vector3 pos)
    {
        GasCans[GasCanCount].transform.position = pos;

        GasCans[GasCanCount].SetActive(true);
        GasCans[GasCanCount].GetComponent<CoinSensor>().GasCanMove();
        GasCanCount++;
        if (GasCanCount>4)
        {
            GasCanCount = 0;
        }
    }
    /// <summary>
    /// Called at the start of Update whatever GameEnd is, so escape handling and car rotation also
    /// work on menu screens.
    /// </summary>
    void MyUpdate()
    {
        // Grows the message from zero scale by one unit per second until x reaches 0.7, which
        // takes about 0.7 seconds.
        if(TapToSpeed.activeSelf)
        {
            if (TapToSpeed.transform.localScale.x < .7f)
            {
                TapToSpeed.transform.localScale += Vector3.one * Time.deltaTime;
            }
        }
        // While layer 21 is shown, the base and the current car turn at 10 degrees a second.
        if (camera.cullingMask == (1 << 21))
        {
           Base.transform.Rotate(Vector3.forward, 10 * Time.deltaTime);
           carsToSelect[ActiveCarNum].transform.Rotate(Vector3.down, 10 * Time.deltaTime);
        }
        // Only in scene index 0. The first press calls AddManager.ShowAdd, freezes time, saves
        // GameEnd in Started and the culling mask in MaskValue, and shows layer 20; a second press
        // while the prompt is open quits.
        if (Input.GetKeyDown(KeyCode.Escape) && Application.loadedLevel == 0)
        {
            if (escape)
            {
                Application.Quit();
                return;
            }
            else
            {
                escape = true;
                AddManager.ShowAdd();
                Time.timeScale = 0;
                Started = GameEnd;
                GameEnd = true;

                
                MaskValue = camera.cullingMask;
               
                camera.cullingMask = (1 << 20);
                bike.audio.Pause();
                gameObject.audio.Pause();
            }
        }
        // Every touch that ends on a collider tagged Shoot within 10 units fires, subject to the
        // cooldown in shoots.
        if(Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch tch = Input.GetTouch(i);
                if(tch.phase == TouchPhase.Ended && camera)
                {

                    Ray ray = camera.ScreenPointToRay(tch.position);
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit, 10))
                    {
                        if (hit.collider.gameObject.tag == "Shoot")
                        {
                            shoots();
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Cooldown flag for shoots, reset 0.2 seconds after each shot.
    /// </summary>
    bool canShoot = true;
    private void Update()
    {
        
        
        MyUpdate();

        if (!GameEnd)
        {
            // Releasing every finger turns speeding off.
            if (Input.touchCount == 0 && bike.Speeding)
            {
                bike.Speeding = false;
            }
            // Tilt beyond 0.15 either way steers, and inside that dead zone the running animation
            // plays. This is skipped while jumping or dead, so steering cannot override those
            // states.
            if (bike.State != BikeFSM.BikeState.Jump &&  bike.State != BikeFSM.BikeState.Death)
            {
                if (Input.acceleration.x > .15f)
                {
                    PlayRightMove();
                }
                else if (Input.acceleration.x < -.15f)
                {
                    PlayLeftMove();
                }
                else
                {
                    PlayRunning();
                }
            }
            

        }
    }

    void LateUpdate()
    {
        if (!GameEnd)
        {
            try
            {
                /// Score text updation
                if (scoreText && bike)
                {
                    // The distance is the bike's z minus 33, so a z of 133 scores 100 m.
                    BikeTravelDistance = bike.transform.position.z - 33;
                    currentScore = Mathf.RoundToInt(BikeTravelDistance);
                    scoreText.text= currentScore.ToString() + " m";

                    // 100 gas units are burnt per Timer tick; e.g. a GasCount of 2500 after 20
                    // ticks leaves 500.
                    GasLeft = GasCount - (startTime * 100);
                    // On entering empty, the flag is set once, the gauge starts blinking every 0.2
                    // seconds after a 1 second delay and the warning plays. Timer then stops
                    // counting, so GasLeft stays put.
                    if (GasLeft < 1 && !bike.EmptyGas)
                    {
                        bike.EmptyGas = true;
                        InvokeRepeating("GasFillerBlink", 1, .2f);
                            GasNillSound.Play();
                        
                        
                    }
                    else if (GasLeft > 1 && bike.EmptyGas)
                    {
                        // Gas was added while empty: the blink stops and GasBG is forced visible,
                        // because the blink may have left it hidden.
                        bike.EmptyGas = false;
                        CancelInvoke("GasFillerBlink");
                        GasNillSound.Stop();
                        GasBG.SetActive(true);
                    }

                    // Gasrefill UI changes.
                    if (GasLeft > 10)
                    {
                        // GasLeft 2500 reads "25 Can" and scales the bar to 1.0, while 1250 gives
                        // 0.5; values above 2500 are clamped to a full bar.
                        GasText.text = (GasLeft * .01f) + " Can";
                        GasFillerScale = GasRefill.transform.localScale;
                        GasFillerScale.x = GasLeft * .0004f;
                        GasFillerScale.x = Mathf.Clamp(GasFillerScale.x, 0, 1.0f);
                        

                        GasRefill.transform.localScale = GasFillerScale;
                    }
                    else
                    {
                        // At 10 or less the bar is emptied and the text switches.
                        GasFillerScale = GasRefill.transform.localScale;
                        GasFillerScale.x =0;
                        GasRefill.transform.localScale = GasFillerScale;
                        GasText.text = "Nill GAS";
                    }

                    // A car unlocks only when the run beats the stored high score and passes
                    // carUnlockScore times the next unlock count: with 30000 and no cars unlocked
                    // that is past 30000 m, then past 60000 m. The count is saved at once and the
                    // shared message shows for 3 seconds.
                    if (currentScore > hiScore && currentScore > (carUnlockScore * (CarsUnlockNum + 1)))
                    {
                        CarsUnlockNum++;
                        SetUnlockCars();
                        TapToSpeedText.text = "Car \n Unlocked";
                        TapToSpeed.transform.localScale = Vector3.zero;
                        TapToSpeed.SetActive(true);
                        Invoke("HideUnlockMessage", 3);
                    }


                }
            }
            catch (System.Exception ex)
            {
                Debug.LogError(ex.Message + Time.time + " @ Score Late Update Error!");
            }
        }

    }
    void HideUnlockMessage()
    {
        TapToSpeed.SetActive(false);
    }
    /// <summary>
    /// Price of the next gas purchase; it starts at 1000 and rises by 1000 after each purchase in
    /// this session.
    /// </summary>
    int BuyGasCoins = 1000;
    #region Buying Gas
    /// <summary>
    /// This is used to continue the game when player bought gas
    /// </summary>
    public void BoughtGasContinue()
    {

        // Run coins are spent first.
        if (CoinsCollected >= BuyGasCoins)
        {

            CoinsCollected -= BuyGasCoins;
            BuyGasCoins += 1000;
        }
        else if ((TotalCoinsCollected + CoinsCollected) >= BuyGasCoins)
        {
            // Otherwise the run coins are folded into the total and the price is taken from it.
            // E.g. 400 run coins plus 800 banked, at a price of 1000, leaves a total of 200 and 0
            // run coins. Zeroing CoinsCollected keeps OnGameEnd from adding them twice.
            TotalCoinsCollected =TotalCoinsCollected + CoinsCollected;

            if (TotalCoinsCollected >= BuyGasCoins)
            {
                
                TotalCoinsCollected -= BuyGasCoins;
                CoinsCollected = 0;
            }
            BuyGasCoins += 1000;
        }
        else
        {
                // Not enough coins: the panel stays up with time frozen.
                BuyGasText.text = "Less coins \n to \n Buy";
          return;
        }
        // Restores time, adds 1000 gas units (10 more seconds), lets the bike continue and
        // re-enables the collider that ShowBuyGas disabled.
        Time.timeScale = 1;
       CoinsAtBuyGas.SetActive(true);

        BuyGas.SetActive(false);
        GasCount += 1000;
        bike.LetGo();

        uiElements[3].enabled = true;
    }
    /// <summary>
    /// skipping the gas
    /// </summary>
    public void SkipGasContinue()
    {
        // Closes the panel without gas and hands the outcome to the bike.
        CoinsAtBuyGas.SetActive(true);
        GasNillSound.Stop();
        BuyGas.SetActive(false);
        bike.SkipGas();
        Time.timeScale = 1;
    }
    /// <summary>
    /// Shows the buygas screen
    /// </summary>
    public void ShowBuyGas()
    {

        // Hides the do-not-shoot notice so it does not show over the panel.
        if (DonotShoot.activeSelf)
        {
            DonotShoot.SetActive(false);
        }
        // Shows the coins available for buying, run coins plus banked coins.
        TotalCoinsAtBuyGasText.text = (CoinsCollected + TotalCoinsCollected).ToString();
        CoinsAtBuyGas.SetActive(false);
        BuyGasText.text = "Buy Gas \n to \n continue";
        BuyGasCoinText.text = "x " + BuyGasCoins.ToString();
        BuyGas.SetActive(true);
        
        // Collider 3 is disabled while the panel is open and time is frozen.
        uiElements[3].enabled = false; 
        Time.timeScale = 0;

    }
    #endregion

    /// <summary>
    /// Repeated every 0.2 seconds while the tank is empty; toggling stops once GameEnd is set.
    /// </summary>
    public void GasFillerBlink()
    {
        if (!GameEnd)
        {
            GasBG.SetActive(!GasBG.activeSelf);
        }        
    }

    /// <summary>
    /// Steering limits on x: PlayRightMove refuses beyond 6 and PlayLeftMove refuses below -6.
    /// </summary>
    private const int LEFTMOST_RANGE = 6;
    private const int RIGHTMOST_RANGE = -6;

    /// <summary>
    /// Editor-only wire boxes: one at this object sized by drawCube, and a fixed 6 by 10 by 10 box
    /// at (200, 0, 5).
    /// </summary>
    void OnDrawGizmos()
    {
      
        Gizmos.DrawWireCube(transform.position, drawCube);
        Gizmos.DrawWireCube(new Vector3(200,0,5) ,new Vector3(6,10,10));
    }
    /// <summary>
    /// Fills the missile pool with 15 inactive clones of Missile; Missilescollection must already
    /// have at least 15 slots.
    /// </summary>
    void MissileCreator()
    {
        if (Missile)
        {
            Debug.Log("im exist");
        }
        for (int i = 0; i < 15; i++)
        {



            Missilescollection[i] = (GameObject)Instantiate(Missile);

            Missilescollection[i].SetActive(false);
        }




    }
    public GameObject[] Missilescollection;
    int MissileNumber;
    /// <summary>
    /// Hands out pooled missiles round-robin. The index is advanced before use, so the first call
    /// returns slot 1, and after 12 it wraps to 0, so slots 0 to 12 are used.
    /// </summary>
    GameObject GetAmmo()
    {
        MissileNumber++;
        if (MissileNumber > 12)
        {
            MissileNumber = 0;
        }


        Missilescollection[MissileNumber].SetActive(true);


        return Missilescollection[MissileNumber];

    }

    /// <summary>
    /// Places the missile 3 units ahead of the bike at height 1 and fires it.
    /// </summary>
    void Shoot()
    {
        ///Launching Missile
        GameObject bullet = GetAmmo();

        Vector3 bikePosition = bike.transform.position;

        bikePosition.z += 3.0f;
        bikePosition.y = 1.0f;

        bullet.transform.position = bikePosition;
        bullet.GetComponent<Bullet>().BulletTrig();
    }
    /// <summary>
    /// Fires at most once per 0.2 seconds and only during a run; the cooldown runs on scaled time,
    /// so it does not expire while time is frozen.
    /// </summary>
    public void shoots()
    {
        
            if (canShoot && !GameEnd)
            {
                canShoot = false;
                Shoot();

                Invoke("shootControl", 0.2f);
            }

        
    }
    void shootControl()
    {
        canShoot = true;
    }
    /// <summary>
    /// Fires an unpooled missile from 10 units behind the bike. Missile is switched on around
    /// Instantiate because a clone copies the template's active state, then switched off again so
    /// the template stays hidden.
    /// </summary>
    public void ShoottoFirePlayer()
    {
        Missile.SetActive(true);
        GameObject BulletTop = (GameObject)Instantiate(Missile);

       

            Vector3 bikePosition = bike.transform.position;

            bikePosition.z -= 10.0f;
            bikePosition.y = 1.0f;

            BulletTop.transform.position = bikePosition;
            BulletTop.GetComponent<Bullet>().BulletTrig();
        Missile.SetActive(false);
    }
    /// <summary>
    /// The third hit on a civilian hands the game end over to the bike's coroutine.
    /// </summary>
    public void CivilianShooted()
    {
        CiviliansShootCount++;
        if (CiviliansShootCount >= 3)
        {
            StartCoroutine(bike.GameendsByExeedingLaw());
        }
    }

    #region Helper functions
    /// <summary>
    /// This function is to avail a police vehicle chunk game object
    /// </summary>
    /// <returns>returns the pooled gameobject</returns>
    int pci = 0;
    /// <summary>
    /// Round-robin over ChunksPolice: the index advances before use and wraps after 9, so ten
    /// entries are needed.
    /// </summary>
    public GameObject GetPoliceChunk()
    {
        pci++;
        if (pci > 9)
        {
            pci = 0;
        }

        ChunksPolice[pci].SetActive(true);
        return ChunksPolice[pci];
    }

    /// <summary>
    /// This function is to avail a vehicle chunk game object
    /// </summary>
    /// <returns></returns>
    int veegoc = 0;
    /// <summary>
    /// Same rotation over Vees, with its own counter wrapping after 9.
    /// </summary>
    public GameObject GetVee()
    {
        veegoc++;
        if (veegoc > 9)
        {
            veegoc = 0;
        }

        Vees[veegoc].SetActive(true);
        return Vees[veegoc];
    }
    /// <summary>
    /// Does not advance the counter; it returns the VeeGos entry that matches the last GetVee, so
    /// call GetVee first to pair them.
    /// </summary>
    public GameObject GetVeeGo()
    {
        VeeGos[veegoc].SetActive(true);
        return VeeGos[veegoc];
    }

    /// <summary>
    /// Acts only while Running: a jump returns early, and the move is refused once x is past 6.
    /// Exceptions, such as a missing bike, are logged with the time.
    /// </summary>
    public void PlayRightMove()
    {
        try
        {
            if (bike.State == BikeFSM.BikeState.Jump)
            {
                return;
            }

            if (bike.State == BikeFSM.BikeState.Running)
            {
                if (bike.transform.position.x > LEFTMOST_RANGE)
                {
                    return;
                }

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
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message + Time.time + " @ Play righ shifting error!");
        }
    }
    /// <summary>
    /// This function plays the left side shift
    /// </summary>
    public void PlayLeftMove()
    {
        // Mirror of PlayRightMove, with the limit at x below -6.
        try
        {
            if (bike.State == BikeFSM.BikeState.Jump)
            {
                return;
            }

            if (bike.State == BikeFSM.BikeState.Running)
            {
                if (bike.transform.position.x < RIGHTMOST_RANGE)
                {
                    return;
                }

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
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message + Time.time + " @ Play left shifting error!");
        }
    }

    /// <summary>
    /// This function plays the jump action
    /// </summary>
    public void PlayJumpShift()
    {
        try
        {
            // Only sets the bike's Jumping flag while Running; the bike acts on it.
            if (bike.State == BikeFSM.BikeState.Running)
            {
                bike.Jumping = true;
            }

            
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message + Time.time + " @ Play jump shift error!");
        }
    }

    /// <summary>
    /// This function turns on the running animation of the bike
    /// </summary>
    public void PlayRunning()
    {
        try
        {
            // Called every frame from Update whenever tilt is inside the dead zone.
            if (bike)
            {
                bike.PlayRunningAnim();
            }
            else
            {
                Debug.LogError("Bike is not found on GameGUIFSM");
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message + Time.time + " @ Play running error!");
        }
    }

    #region GameGUI functions
    /// <summary>
    /// Activates or De-activates the UI interface
    /// </summary>
    /// <param name="flag"></param>
    public void ToggleUIElementsActions(bool flag)
    {
        // Sets enabled on every collider in uiElements; GameStart enables them after its delay. A
        // null array is caught and logged.
        try
        {
            if (Instance.uiElements.Length > 0)
            {
                foreach (BoxCollider box in Instance.uiElements)
                {
                    box.enabled = flag;
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message + Time.time + " @ Toggling UI elements error!");
        }
    }
    /// <summary>
    /// Plays the mask animation
    /// </summary>
    public void PlayMaskAnim()
    {
        try
        {
            // The mask's parent follows the bike's lane: x above 3 gives 1.5, below -3 gives -1.5,
            // otherwise 0. The mask animation plays after that.
            if (Instance.bike && Instance.maskPlane)
            {
                Instance.maskPlane.SetActive(true);
                if (bike.transform.position.x > 3.0f)
                {
                    Instance.maskPlane.transform.parent.localPosition = new Vector3(1.5f, -0.5f, 0);
                }
                else if (bike.transform.position.x < -3.0f)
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
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message + Time.time + " @ Mask animation error!");
        }
    }
    /// <summary>
    /// This function is to pause the game
    /// </summary>
    public void GamePause()
    {
        // Pausing swaps uiElements 2 in for 1, freezes time, sets GameEnd so Update and LateUpdate
        // stop, and shows layer 23; GameResume reverses each step and returns to layer 8.
        try
        {
            bike.audio.Pause();
            gameObject.audio.Pause();
            uiElements[2].gameObject.SetActive(true);
            uiElements[1].gameObject.SetActive(false);
            Debug.Log("Paused");
            Time.timeScale = 0;
            GameEnd = true;
            camera.cullingMask = (1 << 23);
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message + Time.time + " @ Game Pause error!");
        }
    }

    /// <summary>
    /// This function is to resume the game
    /// </summary>
    public void GameResume()
    {
        try
        {
            uiElements[2].gameObject.SetActive(false);
            uiElements[1].gameObject.SetActive(true);
            GameEnd = false;
            Time.timeScale = 1;
            bike.audio.Play();
            gameObject.audio.Play();
            camera.cullingMask = (1 << 8);
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message + Time.time + " @ Game Resuming error!");
        }
    }

    /// <summary>
    /// This function is to turn off the in game components and run the End game pop up
    /// </summary>
    public void OnGameEnd()
    {
        try
        {
            // Shows the result panels, banks the run's coins into the saved total, and saves a new
            // high score when it was beaten.
            AddManager.ShowAdd();
            InGame_UI.SetActive(false);

            currentScoreMesh.gameObject.SetActive(true);
            currentScoreBG.SetActive(true);
            currentScoreMesh.text = currentScore.ToString();

            hightScoreMesh.gameObject.SetActive(true);
            highScoreBG.SetActive(true);

            hightScoreMesh.text = GetHiScore().ToString();

            currentCoinsMesh.gameObject.SetActive(true);
            currentCoinseBG.SetActive(true);
            currentCoinsMesh.text = CoinsCollected.ToString();


            // Coins are banked once here; BoughtGasContinue zeroes the run coins when it spends
            // from the total, so they are not counted twice.
            TotalCoinsCollected = TotalCoinsCollected + CoinsCollected;
            TotalCoinsMesh.gameObject.SetActive(true);
            TotalCoinseBG.SetActive(true);
        TotalCoinsMesh.text = TotalCoinsCollected.ToString();


        SetTotalCoins(TotalCoinsCollected);

        // Compared with the hiScore loaded in Start; the panel then shows the stored value read
        // back from PlayerPrefs.
        if(currentScore>hiScore)
        {
            SetHiScore(currentScore);
            if (newScoreBG != null)
            {
                newScoreBG.SetActive(true);
            }
            hightScoreMesh.text = GetHiScore().ToString();
        }
            GameEnd = true;
            gameObject.audio.Stop();
            // Stops the coroutines of this component, including a GameStart still waiting and any
            // car slide in progress.
            StopAllCoroutines();
            // Starts cycling the glow after 0.1 seconds, then every 0.5; NextButtonHit cancels it.
            InvokeRepeating("GlowUIToEndScreen", .1f, .5f);

        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message + Time.time + " @ On Game End error!");
        }
    }

    /// <summary>
    /// Each tick moves the glow to component whomToGlow, hides that component's own renderer and
    /// restores the one hidden on the tick before. So 0 shows 2 and hides 0, 1 shows 0 and hides 1,
    /// and 2 shows 1 and hides 2.
    /// </summary>
    void GlowUIToEndScreen()
    {
        switch (whomToGlow)
        {
            case 0: GlowUIEndScreenComp[2].renderer.enabled = true; GlowUIEndScreenComp[0].renderer.enabled = false;
                GlowUIEndScreen.transform.position = GlowUIEndScreenComp[whomToGlow].transform.position; GlowUIEndScreen.SetActive(true); break;
            case 1: GlowUIEndScreenComp[0].renderer.enabled = true; GlowUIEndScreenComp[1].renderer.enabled = false;
                GlowUIEndScreen.transform.position = GlowUIEndScreenComp[whomToGlow].transform.position; GlowUIEndScreen.SetActive(true); break;
            case 2: GlowUIEndScreenComp[1].renderer.enabled = true; GlowUIEndScreenComp[2].renderer.enabled = false;
                GlowUIEndScreen.transform.position = GlowUIEndScreenComp[whomToGlow].transform.position; GlowUIEndScreen.SetActive(true); break;
        }

        // Wraps 0, 1, 2, 0.
        whomToGlow++;
        if (whomToGlow == 3)
            whomToGlow = 0;
    }

    private int whomToGlow = 0;
    /// <summary>
    /// This function is to stop the game if paused
    /// </summary>
    public void OnPauseGameEnd()
    {
        // Banks the coins and the high score when leaving from the pause screen, without showing
        // the result panels.
        AddManager.ShowAdd();
        try
        {
            TotalCoinsCollected = TotalCoinsCollected + CoinsCollected;
            SetTotalCoins(TotalCoinsCollected);

            if (currentScore > hiScore)
            {
                SetHiScore(currentScore);
            }
            StopAllCoroutines();

        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message + Time.time + " @ On Game End error!");
        }
    }

    /// <summary>
    /// Gets the player high score
    /// </summary>
    /// <returns>returns HiScore</returns>
    public int GetHiScore()
    {
        // Returns 0 with an error log if the key is missing, e.g. after ClearHighScore.
        if (PlayerPrefs.HasKey("HiScore"))
        {
            return PlayerPrefs.GetInt("HiScore");
        }
        else
        {
            Debug.LogError("HiScore is not saved properly, So returning as ZERO, 0!");
            return 0;
        }
    }

    /// <summary>
    /// Setting new HiScore to playerprefs
    /// </summary>
    /// <param name="score">The new score</param>
    public void SetHiScore(int score)
    {
        // Writes only when the key exists, so after ClearHighScore no new record is saved until
        // Start recreates it.
        if (PlayerPrefs.HasKey("HiScore"))
        {
            PlayerPrefs.SetInt("HiScore", score);
        }
        else
        {
            Debug.LogError("there is no HiScore player pref");
        }
    }
    /// <summary>
    /// Action on the component's context menu in the editor.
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

    public int GetTotalCoins()
    {
        if (PlayerPrefs.HasKey("Coins"))
        {
            return PlayerPrefs.GetInt("Coins");
        }
        else
        {
            Debug.LogError("Coins is not saved properly, So returning as ZERO, 0!");
            return 0;
        }
    }

    /// <summary>
    /// Same key rule as SetHiScore, for coins.
    /// </summary>
    public void SetTotalCoins(int coins)
    {
        if (PlayerPrefs.HasKey("Coins"))
        {
            PlayerPrefs.SetInt("Coins", coins);
        }
        else
        {
            Debug.LogError("there is no Coins player pref");
        }
    }

    #endregion

    /// <summary>
    /// Number of unlocked cars beyond the first; 0 when it was never saved.
    /// </summary>
    int GetUnlockCars()
    {
        if (PlayerPrefs.HasKey("Cars"))
        {
            return PlayerPrefs.GetInt("Cars");
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// Writes directly, creating the key if needed.
    /// </summary>
    void SetUnlockCars()
    {
        PlayerPrefs.SetInt("Cars", CarsUnlockNum);
    }

    public int carUnlockScore = 30000;
    /// <summary>
    /// Static, so car selection and LateUpdate share it; a car index above it shows the lock.
    /// </summary>
    public static int CarsUnlockNum;
    /// <summary>
    /// Opens selection at layer 21, reloads the unlock count and always starts from car 0, which is
    /// never locked.
    /// </summary>
    public void ShowCarSelection()
    {
        gameObject.camera.cullingMask = 1 << 21;
        CarsUnlockNum = GetUnlockCars();

        showZero();
        showselectionButtons();
    }
    /// <summary>
    /// Reopens selection on the car last chosen; ActiveCarNum is static and survives the reload.
    /// </summary>
    public void ShowCarSelected()
    {
        gameObject.camera.cullingMask = 1 << 21;
        carsToSelect[ActiveCarNum].SetActive(true);
        showselectionButtons();
    }
    void showZero()
    {
        ActiveCarNum = 0;
        carsToSelect[ActiveCarNum].SetActive(true);
        Lock.SetActive(false);
    }
    public TextMesh UnlockText;
    /// <summary>
    /// Button 0 is hidden at the first car and button 1 at the last car; button 2 is hidden while
    /// the lock shows.
    /// </summary>
    void showselectionButtons()
    {
        if (ActiveCarNum == 0)
        {
            SelcctiobButtons[0].SetActive(false);
            SelcctiobButtons[1].SetActive(true);
        }
        else if (ActiveCarNum == carsToSelect.Length - 1)
        {
            SelcctiobButtons[0].SetActive(true);
            SelcctiobButtons[1].SetActive(false);
        }
        else
        {
            SelcctiobButtons[0].SetActive(true);
            SelcctiobButtons[1].SetActive(true);
        }

        if (Lock.activeSelf)
        {
            SelcctiobButtons[2].SetActive(false);
            // Index 1 reads "Unlock at 15000 m" and index 2 reads "Unlock at 30000 m".
            int score = (ActiveCarNum * 15);
            UnlockText.text = "Unlock at " + score + "000 m";
        }
        else
        {
            SelcctiobButtons[2].SetActive(true);
            UnlockText.text = "    Unlocked";
        }
    }
    
    public void MoveRight()
    {
        StartCoroutine(MoveRightCor());
    }
    /// <summary>
    /// Set while a slide runs; a second move request during it is ignored.
    /// </summary>
    bool moving=false;
    /// <summary>
    /// Waits a frame, then slides the next car in from z 3 while the current car moves on toward
    /// -z, both at 5.5 units a second; going from 3 to 0.2 takes about half a second. The incoming
    /// car grows from zero at 1.5 per second per axis while below its original size, and the
    /// outgoing car shrinks by the same amount.
    /// </summary>
    public IEnumerator MoveRightCor()
    {
        yield return null;
        if(!moving)
        {

            moving = true;
            // The index changes before the slide, so ActiveCarNum already names the new car while
            // it animates.
            ActiveCarNum++;
            GameObject PrevCar = carsToSelect[ActiveCarNum - 1];

            GameObject NextCar = carsToSelect[ActiveCarNum];

            Vector3 ScaleNextCar = NextCar.transform.localScale;
            Vector3 ScalePrevCar = PrevCar.transform.localScale;

            NextCar.SetActive(true);

            
            Vector3 TempPosNextCar = NextCar.transform.localPosition;
            TempPosNextCar.z = 3;
            NextCar.transform.localPosition = TempPosNextCar;

            Vector3 TempPosPrevCar = PrevCar.transform.localPosition;

            Vector3 TempScaleNextCar = Vector3.zero;
            NextCar.transform.localScale = TempScaleNextCar;

            Vector3 TempScalePrevCar = PrevCar.transform.localScale;
            while (NextCar.transform.localPosition.z >.2f)
            {
                TempPosNextCar.z -= 5.5f * Time.deltaTime;
                NextCar.transform.localPosition = TempPosNextCar;

                TempPosPrevCar.z -= 5.5f * Time.deltaTime;
                PrevCar.transform.localPosition = TempPosPrevCar;

                if(TempScaleNextCar.x < ScaleNextCar.x)
                {
                    TempScaleNextCar.x += 1.5f * Time.deltaTime;
                    TempScaleNextCar.y += 1.5f * Time.deltaTime;
                    TempScaleNextCar.z += 1.5f * Time.deltaTime;


                    TempScalePrevCar.x -= 1.5f * Time.deltaTime;
                    TempScalePrevCar.y -= 1.5f * Time.deltaTime;
                    TempScalePrevCar.z -= 1.5f * Time.deltaTime;

                }

                NextCar.transform.localScale = TempScaleNextCar;
                PrevCar.transform.localScale = TempScalePrevCar;

                yield return new WaitForEndOfFrame();


            }
            // The loop stops somewhere below 0.2, so both cars snap to exact positions; the
            // outgoing car is parked at z 3 with its original scale and hidden.
            TempPosNextCar.z = 0;
            NextCar.transform.localPosition = TempPosNextCar;

            TempPosPrevCar.z = 3;
            PrevCar.transform.localPosition = TempPosPrevCar;

            NextCar.transform.localScale = ScaleNextCar;
            PrevCar.transform.localScale = ScalePrevCar;
            PrevCar.SetActive(false);
            
            // Cars with an index above the saved unlock count are locked.
            if(CarsUnlockNum<ActiveCarNum)
            {
                Lock.SetActive(true);
            }
            else
            {
                Lock.SetActive(false);
            }
            showselectionButtons();
            moving = false;

        }
     }
    public void MoveLeft()
    {
        StartCoroutine(MoveLeftCor());
    }
    /// <summary>
    /// Mirror of MoveRightCor: the next car enters from z -3, both cars move toward +z until it
    /// passes -0.2, and the outgoing car is parked at z -3.
    /// </summary>
    public IEnumerator MoveLeftCor()
    {
        yield return null; 
        if(!moving)
        {


            moving = true;
            ActiveCarNum--;
            GameObject PrevCar = carsToSelect[ActiveCarNum + 1];

            GameObject NextCar = carsToSelect[ActiveCarNum];

            Vector3 ScaleNextCar = NextCar.transform.localScale;
            Vector3 ScalePrevCar = PrevCar.transform.localScale;

            NextCar.SetActive(true);

            Vector3 TempPosNextCar = NextCar.transform.localPosition;
            TempPosNextCar.z = -3;
            NextCar.transform.localPosition = TempPosNextCar;

            Vector3 TempPosPrevCar = PrevCar.transform.localPosition;

            Vector3 TempScaleNextCar = Vector3.zero;
            NextCar.transform.localScale = TempScaleNextCar;

            Vector3 TempScalePrevCar = PrevCar.transform.localScale;


            
            TempScaleNextCar = Vector3.zero;
            while (NextCar.transform.localPosition.z <-.2f)
            {
                TempPosNextCar.z += 5.5f * Time.deltaTime;
                NextCar.transform.localPosition = TempPosNextCar;

                TempPosPrevCar.z += 5.5f * Time.deltaTime;
                PrevCar.transform.localPosition = TempPosPrevCar;

                if (TempScaleNextCar.x < ScaleNextCar.x)
                {
                    TempScaleNextCar.x += 1.5f * Time.deltaTime;
                    TempScaleNextCar.y += 1.5f * Time.deltaTime;
                    TempScaleNextCar.z += 1.5f * Time.deltaTime;


                    TempScalePrevCar.x -= 1.5f * Time.deltaTime;
                    TempScalePrevCar.y -= 1.5f * Time.deltaTime;
                    TempScalePrevCar.z -= 1.5f * Time.deltaTime;

                }

                NextCar.transform.localScale = TempScaleNextCar;
                PrevCar.transform.localScale = TempScalePrevCar;
                yield return new WaitForEndOfFrame();


            }
            TempPosNextCar.z = 0;
            NextCar.transform.localPosition = TempPosNextCar;

            TempPosPrevCar.z = -3;
            PrevCar.transform.localPosition = TempPosPrevCar;

            NextCar.transform.localScale = ScaleNextCar;
            PrevCar.transform.localScale = ScalePrevCar;
            PrevCar.SetActive(false);
            
            if(CarsUnlockNum<ActiveCarNum)
            {
                Lock.SetActive(true);
            }
            else
            {
                Lock.SetActive(false);
            }
            showselectionButtons();
            moving = false;

        }
        
    }


    
    #region Private variables

    /// <summary>
    /// True while the escape quit prompt is open; a second escape then quits.
    /// </summary>
    bool escape = false;

    /// <summary>
    /// GameEnd as it was when the escape prompt opened, restored by QuitNoHit.
    /// </summary>
    private bool Started;
    /// <summary>
    /// Gas units left, GasCount minus 100 per Timer tick, computed in LateUpdate.
    /// </summary>
    int GasLeft;
    #endregion
   
    #endregion

    public bool FirstBulletLaunch = false;

    #endregion
}
