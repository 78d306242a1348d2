/*
 * Tracks the player bus's health, fuel and route progress, and drives its dashboard needles and
 * the UI panels reached through S_gameManager.S_gameUIManager. Update stops the engine and
 * disables the active bus's wheel colliders while health or fuel is at zero, burns fuel while the
 * engine runs, and turns the RPM and speed needles. The physics callbacks do the rest: trigger
 * entries set per-stop and per-stand flags that gate busStopS and busStopB for each level,
 * triggers show fuel, repair, toll and tutorial panels, and collisions cost health and XP.
 * CheckPointReset clears the route flags and is called from Start. GlobalValues.activebus picks
 * the index into every per-bus array and branch.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// S_RccCarController, RpmNeedleMesh and KMHNeedleMesh are all indexed by GlobalValues.activebus,
/// so each needs an entry at every bus index in use; the wheel branches below handle indexes 0, 1
/// and 2.
/// </summary>
public class BusController : MonoBehaviour
{
    public GameManageR S_gameManager;
    /// <summary>
    /// Update and OnCollisionEnter read engineRunning and speed from the entry at
    /// GlobalValues.activebus, and call KillOrStartEngine on it.
    /// </summary>
    public RCCCarControllerV2[] S_RccCarController;
    /// <summary>
    /// Set when the bus enters the object named BusInsPointS. On levels 1, 3, 5, 7 and 9 this also
    /// needs busStopB and a set of visited stops; on levels 0, 2, 4, 6, 8 and 10 it is set at once.
    /// Only CheckPointReset clears it.
    /// </summary>
    public bool busStopS;
    /// <summary>
    /// The mirror of busStopS, set at the object named BusInsPointB. The even levels need busStopS
    /// first, so the two flags form a round trip; CheckPointReset clears it.
    /// </summary>
    public bool busStopB;
    public static bool levelReset;
    /// <summary>
    /// FixedUpdate sets this when the shed sprite ahead is red; any trigger exit clears it.
    /// </summary>
    public bool BusSide;
    /// <summary>
    /// True while the bus sits in an FLPark trigger or after it enters a stop or stand. Any trigger
    /// exit clears it, and FixedUpdate shows the door knobs only while it is set.
    /// </summary>
    public bool busStopCol;
    /// <summary>
    /// Static, so the value is shared by every instance and readable from other classes; Awake sets
    /// it to true.
    /// </summary>
    public static bool Doorknob = false;
    /// <summary>
    /// One needle per bus, rotated on Z each frame by Update.
    /// </summary>
    public GameObject[] RpmNeedleMesh;
    public GameObject[] KMHNeedleMesh;
    public float BoundaryCount;
    /// <summary>
    /// 1 is full health. Collisions take healthConsum off it, and at 0 or below Update stops the
    /// engine and disables the wheels; the Service trigger shows the repair panel while it is under
    /// 1.
    /// </summary>
    public float BusHealth;
    /// <summary>
    /// Fraction of a full tank, from 1 at Start down to 0. At 0 or below Update disables the
    /// wheels, and the Gas trigger offers the station panel below 0.9.
    /// </summary>
    public float gas;
    /// <summary>
    /// Health lost per qualifying collision. For example, at 0.25 a full bus is disabled by the
    /// fourth hit: 1, 0.75, 0.5, 0.25, 0.
    /// </summary>
    public float healthConsum;
    /// <summary>
    /// Raised by one each time the bus enters an object named Red in Carrior mode.
    /// </summary>
    public float TrafficViolation;
    /// <summary>
    /// These needle values are static, so they are shared across instances and across bus switches.
    /// </summary>
    public static float B_KMHNeedleRotation;
    public static float B_RPMNeedleRotation;
    public static float B_smoothedNeedleRotation;
    /// <summary>
    /// Read by Update to get the RPM needle angle; this class never assigns it.
    /// </summary>
    public static float B_engineRPM;
    /// <summary>
    /// Index of the BSn stop trigger entered most recently.
    /// </summary>
    public int CurrentStop;
    /// <summary>
    /// Holds "Right" or "Left", depending on which toll collider the bus entered last.
    /// </summary>
    public string TollGateSide;
    /// <summary>
    /// Index n is set when the bus enters the object named BSn, for n from 0 to 55.
    /// </summary>
    public bool[] totalStops = new bool[56];
    /// <summary>
    /// Index n-1 is set when the bus enters BusStandn, so BusStand1 maps to index 0 and BusStand7
    /// to index 6.
    /// </summary>
    public bool[] totalBusStands = new bool[7];

    /// <summary>
    /// Awake runs before any Start, so Doorknob is already true by the time other components start.
    /// </summary>
    private void Awake()
    {
        Doorknob = true;
    }

    /// <summary>
    /// Clears the route flags, sets starting health by game mode, fills the tank and sets
    /// GlobalValues.ParkSts to true.
    /// </summary>
    void Start()
    {
        CheckPointReset();
        // The tutorial starts at 0.75 health, so the Service trigger shows the repair panel from
        // the first visit.
        if (GlobalValues.GameMode == "Tutorial")
            BusHealth = 0.75f;
        else
            BusHealth = 1f;
        gas = 1f;
        GlobalValues.ParkSts = true;
    }

    /// <summary>
    /// Each physics step, a ray cast to the bus's local right looks for a shed. The shed's sprite
    /// color decides whether the two door knob objects are shown.
    /// </summary>
    public void FixedUpdate()
    {
        var hit = new RaycastHit();
        // TransformDirection turns local right into world space, so the ray turns with the bus.
        var ray = new Ray(transform.position, transform.TransformDirection(Vector3.right));
        // The ray has no length limit.
        // Debug.DrawRay uses world right, not the bus's local right, so the drawn line can point a
        // different way from the real ray.
        Debug.DrawRay(gameObject.transform.position, Vector3.right, Color.blue, 2f);
        // Raycast reports only the nearest collider, so a shed behind another collider on that
        // line is not found.
        if (Physics.Raycast(ray, out hit))
        {
            // GetComponentInChildren also searches the hit object itself, so the sprite can sit on
            // the shed or on any child of it.
            if (hit.collider.transform.CompareTag("Shed"))
            {
                // This step and the color tests below run in the same step. So when the door
                // status is "Close", the sprite turns green, the status becomes "Move", and the
                // green branch then hides the knobs.
                if (S_gameManager.S_gameUIManager.DoorSts == "Close")
                {
                    hit.collider.GetComponentInChildren<SpriteRenderer>().color = Color.green;
                    S_gameManager.S_gameUIManager.DoorSts = "Move";
                }

                // On red, the knobs appear only if busStopCol is also true. BusSide was just set
                // to true, so the else branch runs exactly when busStopCol is false, and it clears
                // BusSide again.
                if (hit.collider.GetComponentInChildren<SpriteRenderer>().color == Color.red)
                {
                    print("red");
                    BusSide = true;
                    if (BusSide == true && busStopCol == true)
                    {
                        S_gameManager.S_gameUIManager.BusDoorKnob[0].SetActive(true);
                        S_gameManager.S_gameUIManager.BusDoorKnob[1].SetActive(true);
                    }
                    else
                    {
                        BusSide = false;
                        S_gameManager.S_gameUIManager.BusDoorKnob[0].SetActive(false);
                        S_gameManager.S_gameUIManager.BusDoorKnob[1].SetActive(false);
                    }
                }
                else if (hit.collider.GetComponentInChildren<SpriteRenderer>().color == Color.green)
                {
                    BusSide = false;
                    S_gameManager.S_gameUIManager.BusDoorKnob[0].SetActive(false);
                    S_gameManager.S_gameUIManager.BusDoorKnob[1].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// The health block and the fuel block below each switch the active bus's wheel colliders on or
    /// off every frame. The fuel block runs second, and switches them back on only while health is
    /// above 0.
    /// </summary>
    void Update()
    {
        //Engine Problem
        if (BusHealth <= 0f)
        {
            // BusProblemPanel[0] is the health warning and BusProblemPanel[1] is the fuel warning;
            // each block shows its own panel at zero and hides it otherwise.
            S_gameManager.S_gameUIManager.BusProblemPanel[0].SetActive(true);
            // KillOrStartEngine is called only while engineRunning is true, so later frames at
            // zero health leave a stopped engine alone.
            if (S_RccCarController[GlobalValues.activebus].engineRunning)
            {
                S_RccCarController[GlobalValues.activebus].KillOrStartEngine();
            }

            // Wheel sets by bus: bus 0 uses four colliders in Wheels1, bus 1 uses six in Wheels2,
            // and bus 2 uses eight in Wheels3. Any other activebus value changes no wheels.
            if (GlobalValues.activebus == 0)
            {
                for (int i = 0; i < 4; i++)
                {
                    S_gameManager.S_gameUIManager.Wheels1[i].GetComponent<WheelCollider>().enabled = false;
                }
            }
            else if (GlobalValues.activebus == 1)
            {
                for (int i = 0; i < 6; i++)
                {
                    S_gameManager.S_gameUIManager.Wheels2[i].GetComponent<WheelCollider>().enabled = false;
                }
            }
            else if (GlobalValues.activebus == 2)
            {
                for (int i = 0; i < 8; i++)
                {
                    S_gameManager.S_gameUIManager.Wheels3[i].GetComponent<WheelCollider>().enabled = false;
                }
            }
        }
        else if (BusHealth > 0f)
        {
            // This re-enables the wheels on every frame that health is positive, even if fuel is
            // empty; the fuel block below then decides the final state for the frame.
            S_gameManager.S_gameUIManager.BusProblemPanel[0].SetActive(false);
            if (GlobalValues.activebus == 0)
            {
                for (int i = 0; i < 4; i++)
                {
                    S_gameManager.S_gameUIManager.Wheels1[i].GetComponent<WheelCollider>().enabled = true;
                }
            }
            else if (GlobalValues.activebus == 1)
            {
                for (int i = 0; i < 6; i++)
                {
                    S_gameManager.S_gameUIManager.Wheels2[i].GetComponent<WheelCollider>().enabled = true;
                }
            }
            else if (GlobalValues.activebus == 2)
            {
                for (int i = 0; i < 8; i++)
                {
                    S_gameManager.S_gameUIManager.Wheels3[i].GetComponent<WheelCollider>().enabled = true;
                }
            }
        }

        // With health 0.2 and gas 0, the health block enables the wheels and this block disables
        // them again, so they end the frame disabled.
        if (gas <= 0f)
        {
            S_gameManager.S_gameUIManager.BusProblemPanel[1].SetActive(true);
            if (S_RccCarController[GlobalValues.activebus].engineRunning)
            {
                S_RccCarController[GlobalValues.activebus].KillOrStartEngine();
            }
            if (GlobalValues.activebus == 0)
            {

                for (int i = 0; i < 4; i++)
                {
                    S_gameManager.S_gameUIManager.Wheels1[i].GetComponent<WheelCollider>().enabled = false;
                }
            }
            else if (GlobalValues.activebus == 1)
            {
                for (int i = 0; i < 6; i++)
                {
                    S_gameManager.S_gameUIManager.Wheels2[i].GetComponent<WheelCollider>().enabled = false;
                }
            }
            else if (GlobalValues.activebus == 2)
            {
                for (int i = 0; i < 8; i++)
                {
                    S_gameManager.S_gameUIManager.Wheels3[i].GetComponent<WheelCollider>().enabled = false;
                }
            }
        }
        else if (gas > 0f)
        {
            // This panel hides once fuel is above 0 again, whatever the health.
            S_gameManager.S_gameUIManager.BusProblemPanel[1].SetActive(false);
            if (BusHealth > 0f && GlobalValues.activebus == 0)
            {
                for (int i = 0; i < 4; i++)
                {
                    S_gameManager.S_gameUIManager.Wheels1[i].GetComponent<WheelCollider>().enabled = true;
                }
            }
            else if (BusHealth > 0f && GlobalValues.activebus == 1)
            {
                for (int i = 0; i < 6; i++)
                {
                    S_gameManager.S_gameUIManager.Wheels2[i].GetComponent<WheelCollider>().enabled = true;
                }
            }
            else if (BusHealth > 0f && GlobalValues.activebus == 2)
            {
                for (int i = 0; i < 8; i++)
                {
                    S_gameManager.S_gameUIManager.Wheels3[i].GetComponent<WheelCollider>().enabled = true;
                }
            }
        }
        // Dividing by 50 gives the needle angle in degrees; for example, 4000 RPM gives 80
        // degrees.
        B_RPMNeedleRotation = B_engineRPM / 50f;
        // Speed is scaled so that 360 maps to 470 degrees; for example, speed 90 gives 90 / 360 *
        // 470 = 117.5 degrees.
        B_KMHNeedleRotation = (S_RccCarController[GlobalValues.activebus].speed / 360f) * 470f;
        // Only the RPM needle is smoothed. With a factor of deltaTime * 5, at 60 frames per second
        // it closes about 8% of the remaining gap each frame, while the speed needle jumps
        // straight to its value.
        B_smoothedNeedleRotation = Mathf.Lerp(B_smoothedNeedleRotation, B_RPMNeedleRotation, Time.deltaTime * 5f);
        // The angle is written into world-space eulerAngles, keeping the current X and Y and
        // putting the negated value on Z.
        RpmNeedleMesh[GlobalValues.activebus].transform.eulerAngles = new Vector3(RpmNeedleMesh[GlobalValues.activebus].transform.eulerAngles.x, RpmNeedleMesh[GlobalValues.activebus].transform.eulerAngles.y, -B_smoothedNeedleRotation);
        KMHNeedleMesh[GlobalValues.activebus].transform.eulerAngles = new Vector3(KMHNeedleMesh[GlobalValues.activebus].transform.eulerAngles.x, KMHNeedleMesh[GlobalValues.activebus].transform.eulerAngles.y, -B_KMHNeedleRotation);

        // Fuel burns only while the engine runs, in fraction of a full tank per second. At speed
        // 100 or more a full tank lasts 1/0.008 = 125 s. From 10 to under 100 it lasts 200 s. At
        // idle (under 10) it lasts 2000 s.
        if (S_RccCarController[GlobalValues.activebus].engineRunning)
        {
            // Speed is read each frame, so crossing 100 or 10 changes the burn rate at once. The
            // last branch covers every speed below 10, including reversing speeds if they come
            // through as negative.
            if (S_RccCarController[GlobalValues.activebus].speed >= 100)
                gas -= 0.008f * Time.deltaTime;
            else if (S_RccCarController[GlobalValues.activebus].speed >= 10)
                gas -= 0.005f * Time.deltaTime;
            else if (S_RccCarController[GlobalValues.activebus].speed < 10)
                gas -= 0.0005f * Time.deltaTime;
        }
    }

    /// <summary>
    /// Clears both endpoint flags and every stop and stand flag, so the route conditions in
    /// OnTriggerEnter must be met again from scratch. The loops expect the arrays to hold at least
    /// 7 and 56 entries.
    /// </summary>
    public void CheckPointReset()
    {
        busStopB = false;
        busStopS = false;
        for (int i = 0; i < 7; i++)
        {
            totalBusStands[i] = false;
        }

        for (int i = 0; i < 56; i++)
        {
            totalStops[i] = false;
        }
    }


    /// <summary>
    /// Shows blockInfo[0] for five seconds. WaitForSeconds counts scaled time, so while
    /// Time.timeScale is 0 the panel stays up.
    /// </summary>
    IEnumerator Block1()
    {
        S_gameManager.S_gameUIManager.blockInfo[0].SetActive(true);
        yield return new WaitForSeconds(5);
        S_gameManager.S_gameUIManager.blockInfo[0].SetActive(false);
    }
    /// <summary>
    /// Same as Block1, for blockInfo[1].
    /// </summary>
    IEnumerator Block2()
    {
        S_gameManager.S_gameUIManager.blockInfo[1].SetActive(true);
        yield return new WaitForSeconds(5);
        S_gameManager.S_gameUIManager.blockInfo[1].SetActive(false);
    }
    /// <summary>
    /// Flashes the signal-violation text for one second of scaled time, after a Red trigger entry.
    /// </summary>
    IEnumerator TVText()
    {
        S_gameManager.S_gameUIManager.signalVText.SetActive(true);
        yield return new WaitForSeconds(1);
        S_gameManager.S_gameUIManager.signalVText.SetActive(false);
    }

    /// <summary>
    /// Runs every physics step while the bus overlaps a trigger. Each tag is tested on its own, so
    /// an object carrying several roles would run more than one block.
    /// </summary>
    public void OnTriggerStay(Collider col)
    {
        if (col.transform.CompareTag("FLPark"))
        {
            busStopCol = true;
        }
        // Because this runs on every step, the refuel panel hides as soon as gas reaches 0.9 while
        // the bus is still inside the station.
        if (col.transform.CompareTag("Gas"))
        {
            for (int i = 0; i < S_gameManager.fuelStationArrows.Length; i++)
            {
                S_gameManager.fuelStationArrows[i].SetActive(false);
            }
            if (gas < 0.9f)
            {
                S_gameManager.S_gameUIManager.gasStationPanel.SetActive(true);
            }
            else
            {
                S_gameManager.S_gameUIManager.gasStationPanel.SetActive(false);
            }
        }

        if (col.transform.CompareTag("Garage"))
        {
            for (int i = 0; i < S_gameManager.garageArrows.Length; i++)
            {
                S_gameManager.garageArrows[i].SetActive(false);
            }
            // The door loops expect GarageDoor to hold at least three Animators. CloseG is cleared
            // before OpenG is set, so no door has both bools true at once.
            for (int a = 0; a < 3; a++)
            {
                S_gameManager.GarageDoor[a].SetBool("CloseG", false);
            }
            for (int a = 0; a < 3; a++)
            {
                S_gameManager.GarageDoor[a].SetBool("OpenG", true);
            }
        }


        // Like the Gas case, the repair panel hides on the step when health reaches 1.
        if (col.transform.CompareTag("Service"))
        {
            if (BusHealth < 1f)
            {
                S_gameManager.S_gameUIManager.RepairPanel.SetActive(true);
            }
            else
            {
                S_gameManager.S_gameUIManager.RepairPanel.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Closes the garage doors three scaled seconds after a Garage exit. If the bus comes back in
    /// before then, this still sets CloseG, but the next OnTriggerStay step clears it and sets
    /// OpenG again.
    /// </summary>
    IEnumerator GDoorClose()
    {
        yield return new WaitForSeconds(3f);
        for (int a = 0; a < 3; a++)
        {
            S_gameManager.GarageDoor[a].SetBool("OpenG", false);
        }
        for (int a = 0; a < 3; a++)
        {
            S_gameManager.GarageDoor[a].SetBool("CloseG", true);
        }
    }

    /// <summary>
    /// Leaving any trigger clears busStopCol and BusSide whatever its tag. So leaving an unrelated
    /// trigger while parked drops the flags, and only an FLPark stay sets busStopCol again.
    /// </summary>
    public void OnTriggerExit(Collider col)
    {
        busStopCol = false;
        BusSide = false;
        // Leaving the station hides the panel and shows the station arrows again.
        if (col.transform.CompareTag("Gas"))
        {
            for (int i = 0; i < S_gameManager.fuelStationArrows.Length; i++)
            {
                S_gameManager.fuelStationArrows[i].SetActive(true);
            }
            S_gameManager.S_gameUIManager.gasStationPanel.SetActive(false);

            // In the tutorial, leaving a Gas trigger pauses the game, shows step panel 5, swaps
            // map and collider 1 for 2, and sets the step to 6. There is no step check here, so
            // every Gas exit in the tutorial repeats this.
            if (GlobalValues.GameMode == "Tutorial")
            {
                S_gameManager.TutorialsSteps[5].SetActive(true);
                Time.timeScale = 0f;
                S_gameManager.DisAbleAudioSource();

                S_gameManager.tutorialMaps[1].SetActive(false);
                S_gameManager.tutorialMaps[2].SetActive(true);

                S_gameManager.tutorialColliders[1].SetActive(false);
                S_gameManager.tutorialColliders[2].SetActive(true);
                S_gameManager.TutorialSteps = 6;

            }
        }
        if (col.transform.CompareTag("Garage"))
        {

            // Started on every Garage exit, so several quick exits can have several close
            // coroutines pending at once.
            StartCoroutine(GDoorClose());
            // The step 4 check means only the first Garage exit at that step advances the tutorial
            // to 5.
            if (GlobalValues.GameMode == "Tutorial" && S_gameManager.TutorialSteps == 4)
            {
                S_gameManager.TutorialsSteps[3].SetActive(true);
                Time.timeScale = 0f;
                S_gameManager.DisAbleAudioSource();

                S_gameManager.tutorialMaps[0].SetActive(false);
                S_gameManager.tutorialMaps[1].SetActive(true);

                S_gameManager.tutorialColliders[0].SetActive(false);
                S_gameManager.tutorialColliders[1].SetActive(true);
                S_gameManager.DisAbleAudioSource();
                S_gameManager.TutorialSteps = 5;
            }
            for (int i = 0; i < S_gameManager.garageArrows.Length; i++)
            {
                S_gameManager.garageArrows[i].SetActive(true);
            }
        }
        // The fuel and repair panels are hidden on every exit, even when the trigger left was
        // neither station.
        S_gameManager.S_gameUIManager.gasStationPanel.SetActive(false);
        S_gameManager.S_gameUIManager.RepairPanel.SetActive(false);
    }


    /// <summary>
    /// Block-tagged contacts start their info panels. Any contact not tagged Environ at speed 15 or
    /// more costs healthConsum in Carrior and Free modes; the tutorial takes no damage.
    /// </summary>
    public void OnCollisionEnter(Collision cols)
    {
        if (cols.transform.CompareTag("Block1"))
        {
            StartCoroutine(Block1());
        }
        if (cols.transform.CompareTag("Block2"))
        {
            StartCoroutine(Block2());
        }
        // In Carrior mode, a hit on an object tagged other than Environ or Building at speed 20 in
        // bus 1 with healthConsum 0.25 takes health from 1 to 0.75 and XP down by 40.
        if (!cols.transform.CompareTag("Environ"))
        {
            if (GlobalValues.GameMode == "Carrior")
            {
                // Speed is read when the contact starts, so a slow touch that later turns into a
                // harder push costs nothing.
                if (S_RccCarController[GlobalValues.activebus].speed >= 15)
                {
                    if (GlobalValues.activebus == 0)
                    {
                        BusHealth -= healthConsum;
                        // The XP cost falls as the bus index rises: 50 for bus 0, 40 for bus 1 and
                        // 30 for bus 2. Building hits cost health only.
                        if (!cols.transform.CompareTag("Building"))
                        {
                            S_gameManager.currentXp -= 50;
                        }
                    }
                    else if (GlobalValues.activebus == 1)
                    {
                        BusHealth -= healthConsum;
                        if (!cols.transform.CompareTag("Building"))
                        {
                            S_gameManager.currentXp -= 40;
                        }
                    }
                    else if (GlobalValues.activebus == 2)
                    {
                        BusHealth -= healthConsum;
                        if (!cols.transform.CompareTag("Building"))
                        {
                            S_gameManager.currentXp -= 30;
                        }
                    }
                }
            }
            else if (GlobalValues.GameMode == "Free")
            {
                if (S_RccCarController[GlobalValues.activebus].speed >= 15)
                {
                    if (GlobalValues.activebus == 0)
                    {
                        BusHealth -= healthConsum;
                    }
                    else if (GlobalValues.activebus == 1)
                    {
                        BusHealth -= healthConsum;
                    }
                    else if (GlobalValues.activebus == 2)
                    {
                        BusHealth -= healthConsum;
                    }
                }
            }
        }
    }
    /// <summary>
    /// The checks below are independent, so one trigger can match several of them. Tutorial
    /// triggers pause the game with Time.timeScale 0 and mute audio through DisAbleAudioSource.
    /// </summary>
    public void OnTriggerEnter(Collider col)
    {
        if (col.transform.CompareTag("Trig2"))
        {
            S_gameManager.TutorialsSteps[1].SetActive(true);
            S_gameManager.TutorialSteps = 2;
            Time.timeScale = 0f;
            S_gameManager.DisAbleAudioSource();
        }
        if (col.transform.CompareTag("Trig3"))
        {
            S_gameManager.TutorialSteps = 3;
            S_gameManager.TutorialsSteps[2].SetActive(true);
            Time.timeScale = 0f;
            S_gameManager.DisAbleAudioSource();
        }
        // Trig5 sets step 5, the same value a Garage exit at step 4 sets.
        if (col.transform.CompareTag("Trig5"))
        {
            S_gameManager.TutorialsSteps[4].SetActive(true);
            S_gameManager.TutorialSteps = 5;
            Time.timeScale = 0f;
            S_gameManager.DisAbleAudioSource();
        }
        // Both toll sides open the same panel; only TollGateSide records which side was taken.
        if (col.transform.CompareTag("RightTollCollider"))
        {
            S_gameManager.TollPanel.SetActive(true);
            TollGateSide = "Right";
        }
        if (col.transform.CompareTag("LeftTollCollider"))
        {
            S_gameManager.TollPanel.SetActive(true);
            TollGateSide = "Left";
        }
        if (col.transform.CompareTag("Garage"))
        {
            for (int i = 0; i < S_gameManager.garageArrows.Length; i++)
            {
                S_gameManager.garageArrows[i].SetActive(false);
            }
            for (int a = 0; a < 3; a++)
            {
                S_gameManager.GarageDoor[a].SetBool("CloseG", false);
            }
            for (int a = 0; a < 3; a++)
            {
                S_gameManager.GarageDoor[a].SetBool("OpenG", true);
            }
        }
        if (col.transform.CompareTag("Service"))
        {
            if (BusHealth < 1f)
            {
                S_gameManager.S_gameUIManager.RepairPanel.SetActive(true);
            }
        }
        // Red is matched by object name, not by tag, and only in Carrior mode. Each entry costs 25
        // XP and one violation; the sound plays only when the Audio preference is "On".
        if (col.transform.name.Equals("Red") && GlobalValues.GameMode == "Carrior")
        {
            if (PlayerPrefs.GetString("Audio") == "On")
            {
                AudioSource.PlayClipAtPoint(S_gameManager.S_gameUIManager.XpMinus, S_gameManager.Bus[GlobalValues.activebus].transform.position);
            }

            StartCoroutine(TVText());
            TrafficViolation += 1;
            S_gameManager.currentXp -= 25;
        }
        // Repeats the OnTriggerStay Gas logic so the panel appears on the first step inside.
        if (col.transform.CompareTag("Gas"))
        {
            for (int i = 0; i < S_gameManager.fuelStationArrows.Length; i++)
            {
                S_gameManager.fuelStationArrows[i].SetActive(false);
            }
            if (gas < 0.9f)
            {
                S_gameManager.S_gameUIManager.gasStationPanel.SetActive(true);
            }
            else
            {
                S_gameManager.S_gameUIManager.gasStationPanel.SetActive(false);
            }
        }

        //INS and OUTS
        if (transform.CompareTag("Player") && col.transform.name.Equals("BusInsPointS"))
        {
            // LevelCheck is tested in order and the first true entry wins. On levels 1, 3, 5, 7
            // and 9, reaching S needs busStopB plus the listed stops; on level 0 the first S visit
            // sets busStopS at once, and only then can B succeed.
            if (S_gameManager.LevelCheck[1])//SourceBox1-0
            {
                if (busStopB && totalStops[17] && totalStops[16] && totalStops[1] && totalStops[3] && totalStops[45] && totalStops[6] && totalStops[34] && totalStops[35] && totalStops[38])
                {
                    busStopS = true;
                    print(busStopS + "S");
                }
            }
            else if (S_gameManager.LevelCheck[3])//SourceBox3-0
            {
                if (busStopB && totalStops[34] && totalStops[5] && totalStops[31] && totalStops[20] && totalStops[10] && totalStops[38] && totalStops[27] && totalStops[39])
                {
                    busStopS = true;
                    print(busStopS + "S");
                }
            }
            else if (S_gameManager.LevelCheck[5])//SourceBox5-0
            {
                if (busStopB && totalStops[17] && totalStops[33] && totalStops[34] && totalStops[32] && totalStops[19] && totalStops[9] && totalStops[38] && totalStops[40] && totalStops[41] && totalStops[43] && totalStops[44] && totalStops[28])
                {
                    busStopS = true;
                    print(busStopS + "S");
                }
            }
            else if (S_gameManager.LevelCheck[7])//SourceBox7-0
            {
                if (busStopB && totalStops[32] && totalStops[35] && totalStops[26] && totalStops[21] && totalStops[22] && totalStops[23] && totalStops[24] && totalStops[25] && totalStops[53] && totalStops[36] && totalStops[27])
                {
                    busStopS = true;
                    print(busStopS + "S");
                }
            }
            else if (S_gameManager.LevelCheck[9])//SourceBox9-0
            {
                if (busStopB && totalStops[33] && totalStops[18] && totalStops[32] && totalStops[19] && totalStops[9] && totalStops[26] && totalStops[21] && totalStops[22] && totalStops[23] && totalStops[24] && totalStops[25] && totalStops[53] && totalStops[37] && totalStops[47] && totalStops[4] && totalStops[30] && totalStops[29] && totalStops[27])
                {
                    busStopS = true;
                    print(busStopS + "S");
                }
            }
            else if (S_gameManager.LevelCheck[0] ||// BoxTo1-2
                     S_gameManager.LevelCheck[2] || //BoxTo3-4
                     S_gameManager.LevelCheck[4] || //BoxTo3-5
                     S_gameManager.LevelCheck[6] || //BoxTo5-6
                     S_gameManager.LevelCheck[8] || //BoxTo7-8
                     S_gameManager.LevelCheck[10])  //BoxTo9-10
            {
                busStopS = true;
                print(busStopS + "S");
            }
        }
        // Mirrors the S point: levels 0, 2, 4, 6 and 8 need busStopS plus their stops, level 14
        // needs stands 1 to 3 and its stops but not busStopS, and the odd levels count at once.
        // Level 10 matches no branch here.
        if (transform.CompareTag("Player") && col.transform.name.Equals("BusInsPointB"))
        {
            if (S_gameManager.LevelCheck[0])//BoxTo1-2
            {
                if (busStopS && totalStops[12] && totalStops[11] && totalStops[37] && totalStops[47] && totalStops[4] && totalStops[45] && totalStops[6] && totalStops[34])
                {
                    busStopB = true;
                    print(busStopB + "B");
                }
            }
            else if (S_gameManager.LevelCheck[2])//BoxTo3-4
            {
                if (busStopS && totalStops[1] && totalStops[31] && totalStops[20] && totalStops[46] && totalStops[5] && totalStops[7] && totalStops[17] && totalStops[16] && totalStops[14] && totalStops[13] && totalStops[47] && totalStops[4])
                {
                    busStopB = true;
                    print(busStopB + "B");
                }
            }
            else if (S_gameManager.LevelCheck[4])//BoxTo3-5
            {
                if (busStopS && totalStops[42] && totalStops[43] && totalStops[31] && totalStops[20] && totalStops[29] && totalStops[11] && totalStops[36] && totalStops[46] && totalStops[5] && totalStops[45] && totalStops[6])
                {
                    busStopB = true;
                    print(busStopB + "B");
                }
            }
            else if (S_gameManager.LevelCheck[6])//BoxTo5-6
            {
                if (busStopS && totalStops[11] && totalStops[26] && totalStops[21] && totalStops[22] && totalStops[23] && totalStops[24] && totalStops[25] && totalStops[53] && totalStops[36] && totalStops[47] && totalStops[4])
                {
                    busStopB = true;
                    print(busStopB + "B");
                }
            }
            else if (S_gameManager.LevelCheck[8])//BoxTo7-8
            {
                if (busStopS && totalStops[0] && totalStops[2] && totalStops[44] && totalStops[33] && totalStops[18] && totalStops[35] && totalStops[26] && totalStops[21] && totalStops[22] && totalStops[23] && totalStops[24] && totalStops[25] && totalStops[53] && totalStops[37] && totalStops[47] && totalStops[4])
                {
                    busStopB = true;
                    print(busStopB + "B");
                }
            }
            else if (S_gameManager.LevelCheck[14])//BusStanda1-2
            {
                // On level 14, stands 2 and 3 record straight away, so these three stand flags
                // follow from visiting each stand once in any order.
                if (totalBusStands[0] && totalBusStands[1] && totalBusStands[2] && totalStops[37] && totalStops[47] && totalStops[5] && totalStops[45] && totalStops[6] && totalStops[17] && totalStops[16] && totalStops[1] && totalStops[3])
                {
                    busStopB = true;
                    print(busStopB + "B");
                }
            }
            else if (S_gameManager.LevelCheck[1] || S_gameManager.LevelCheck[3] || S_gameManager.LevelCheck[5] || S_gameManager.LevelCheck[7] || S_gameManager.LevelCheck[9])
            {
                busStopB = true;
                print(busStopB + "B");
            }
            // In the tutorial, any entry at the B point sets the flag regardless of level or
            // stops.
            if (GlobalValues.GameMode == "Tutorial")
            {
                busStopB = true;
            }
        }

        //BUSSTOPS
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS0"))
        {
            totalStops[0] = true;
            CurrentStop = 0;
            busStopCol = true;
            print(totalStops[0] + "0");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS1"))
        {
            totalStops[1] = true;
            CurrentStop = 1;
            busStopCol = true;
            print(totalStops[1] + "1");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS2"))
        {
            totalStops[2] = true;
            CurrentStop = 2;
            busStopCol = true;
            print(totalStops[2] + "2");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS3"))
        {
            totalStops[3] = true;
            print(totalStops[3] + "3");
            busStopCol = true;
            CurrentStop = 3;
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS4"))
        {
            totalStops[4] = true;
            print(totalStops[4] + "4");
            busStopCol = true;
            CurrentStop = 4;
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS5"))
        {
            CurrentStop = 5;
            totalStops[5] = true;
            busStopCol = true;
            print(totalStops[5] + "5");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS6"))
        {
            totalStops[6] = true;
            CurrentStop = 6;
            busStopCol = true;
            print(totalStops[6] + "6");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS7"))
        {
            totalStops[7] = true;
            CurrentStop = 7;
            busStopCol = true;
            print(totalStops[7] + "7");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS8"))
        {
            totalStops[8] = true;
            CurrentStop = 8;
            busStopCol = true;
            print(totalStops[8] + "8");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS9"))
        {
            totalStops[9] = true;
            CurrentStop = 9;
            busStopCol = true;
            print(totalStops[9] + "9");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS10"))
        {
            totalStops[10] = true;
            print(totalStops[10] + "10");
            busStopCol = true;
            CurrentStop = 10;
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS11"))
        {
            totalStops[11] = true;
            CurrentStop = 11;
            print(totalStops[11] + "11");
            busStopCol = true;
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS12"))
        {
            totalStops[12] = true;
            CurrentStop = 12;
            print(totalStops[12] + "12");
            busStopCol = true;
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS13"))
        {
            totalStops[13] = true;
            CurrentStop = 13;
            print(totalStops[13] + "13");
            busStopCol = true;
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS14"))
        {
            totalStops[14] = true;
            CurrentStop = 14;
            busStopCol = true;
            print(totalStops[14] + "14");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS15"))
        {
            totalStops[15] = true;
            print(totalStops[15] + "15");
            busStopCol = true;
            CurrentStop = 15;
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS16"))
        {
            totalStops[16] = true;
            CurrentStop = 16;
            busStopCol = true;
            print(totalStops[16] + "16");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS17"))
        {
            totalStops[17] = true;
            CurrentStop = 17;
            busStopCol = true;
            print(totalStops[17] + "17");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS18"))
        {
            totalStops[18] = true;
            CurrentStop = 18;
            busStopCol = true;
            print(totalStops[18] + "18");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS19"))
        {
            totalStops[19] = true;
            busStopCol = true;
            print(totalStops[19] + "19");
            CurrentStop = 19;
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS20"))
        {
            totalStops[20] = true;
            CurrentStop = 20;
            busStopCol = true;
            print(totalStops[20] + "20");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS21"))
        {
            totalStops[21] = true;
            print(totalStops[21] + "21");
            busStopCol = true;
            CurrentStop = 21;
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS22"))
        {
            totalStops[22] = true;
            CurrentStop = 22;
            busStopCol = true;
            print(totalStops[22] + "22");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS23"))
        {
            totalStops[23] = true;
            CurrentStop = 23;
            busStopCol = true;
            print(totalStops[23] + "23");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS24"))
        {
            totalStops[24] = true;
            print(totalStops[24] + "24");
            busStopCol = true;
            CurrentStop = 24;
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS25"))
        {
            totalStops[25] = true;
            print(totalStops[25] + "25");
            busStopCol = true;
            CurrentStop = 25;
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS26"))
        {
            totalStops[26] = true;
            print(totalStops[26] + "26");
            busStopCol = true;
            CurrentStop = 26;
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS27"))
        {
            totalStops[27] = true;
            CurrentStop = 27;
            busStopCol = true;
            print(totalStops[27] + "27");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS28"))
        {
            totalStops[28] = true;
            CurrentStop = 28;
            busStopCol = true;
            print(totalStops[28] + "28");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS29"))
        {
            totalStops[29] = true;
            print(totalStops[29] + "29");
            busStopCol = true;
            CurrentStop = 29;
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS30"))
        {
            totalStops[30] = true;
            CurrentStop = 30;
            busStopCol = true;
            print(totalStops[30] + "30");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS31"))
        {
            totalStops[31] = true;
            CurrentStop = 31;
            busStopCol = true;
            print(totalStops[31] + "31");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS32"))
        {
            totalStops[32] = true;
            print(totalStops[32] + "32");
            busStopCol = true;
            CurrentStop = 32;
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS33"))
        {
            totalStops[33] = true;
            CurrentStop = 33;
            busStopCol = true;
            print(totalStops[33] + "33");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS34"))
        {
            totalStops[34] = true;
            CurrentStop = 34;
            busStopCol = true;
            print(totalStops[34] + "34");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS35"))
        {
            totalStops[35] = true;
            CurrentStop = 35;
            busStopCol = true;
            print(totalStops[35] + "35");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS36"))
        {
            totalStops[36] = true;
            print(totalStops[36] + "36");
            busStopCol = true;
            CurrentStop = 36;
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS37"))
        {
            totalStops[37] = true;
            CurrentStop = 37;
            busStopCol = true;
            print(totalStops[37] + "37");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS38"))
        {
            totalStops[38] = true;
            CurrentStop = 38;
            busStopCol = true;
            print(totalStops[38] + "38");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS39"))
        {
            totalStops[39] = true;
            CurrentStop = 39;
            busStopCol = true;
            print(totalStops[39] + "39");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS40"))
        {
            totalStops[40] = true;
            CurrentStop = 40;
            busStopCol = true;
            print(totalStops[40] + "40");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS41"))
        {
            totalStops[41] = true;
            CurrentStop = 41;
            busStopCol = true;
            print(totalStops[41] + "41");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS42"))
        {
            totalStops[42] = true;
            CurrentStop = 42;
            busStopCol = true;
            print(totalStops[42] + "42");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS43"))
        {
            totalStops[43] = true;
            CurrentStop = 43;
            busStopCol = true;
            print(totalStops[43] + "43");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS44"))
        {
            totalStops[44] = true;
            CurrentStop = 44;
            busStopCol = true;
            print(totalStops[44] + "44");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS45"))
        {
            totalStops[45] = true;
            CurrentStop = 45;
            busStopCol = true;
            print(totalStops[45] + "45");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS46"))
        {
            totalStops[46] = true;
            CurrentStop = 46;
            busStopCol = true;
            print(totalStops[46] + "46");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS47"))
        {
            totalStops[47] = true;
            CurrentStop = 47;
            busStopCol = true;
            print(totalStops[47] + "47");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS48"))
        {
            totalStops[48] = true;
            CurrentStop = 48;
            busStopCol = true;
            print(totalStops[48] + "48");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS49"))
        {
            totalStops[49] = true;
            CurrentStop = 49;
            busStopCol = true;
            print(totalStops[49] + "49");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS50"))
        {
            totalStops[50] = true;
            CurrentStop = 50;
            busStopCol = true;
            print(totalStops[50] + "50");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS51"))
        {
            totalStops[51] = true;
            CurrentStop = 51;
            busStopCol = true;
            print(totalStops[51] + "51");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS52"))
        {
            totalStops[52] = true;
            CurrentStop = 52;
            busStopCol = true;
            print(totalStops[52] + "52");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS53"))
        {
            totalStops[53] = true;
            CurrentStop = 53;
            busStopCol = true;
            print(totalStops[53] + "53");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS54"))
        {
            totalStops[54] = true;
            CurrentStop = 54;
            busStopCol = true;
            print(totalStops[54] + "54");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BS55"))
        {
            // Index 55 is the last slot of the 56-entry stop array; a BS56 object would match no
            // block.
            totalStops[55] = true;
            CurrentStop = 55;
            busStopCol = true;
            print(totalStops[55] + "55");
        }

        //BUSSTANDS

        if (transform.CompareTag("Player") && col.transform.name.Equals("BusStand1"))
        {
            // Stand 1 records on every level, with no precondition.
            totalBusStands[0] = true;
            busStopCol = true;
            print("Busstand1");
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BusStand2"))
        {
            // On level 10, stand 2 counts only after busStopS, stand 1 and the listed stops; on
            // levels 11 to 14 it counts at once, and on other levels not at all. Unlike the other
            // stands, this block leaves busStopCol unchanged.
            if (S_gameManager.LevelCheck[10])
            {
                if (busStopS && totalStops[42] && totalStops[14] && totalStops[13] && totalStops[11] && totalStops[54] && totalBusStands[0])
                {
                    totalBusStands[1] = true;
                    print("Busstand2");
                }
            }
            else if (S_gameManager.LevelCheck[11] || S_gameManager.LevelCheck[12] || S_gameManager.LevelCheck[13] || S_gameManager.LevelCheck[14])
            {
                totalBusStands[1] = true;
                print("Busstand2");
            }
        }

        if (transform.CompareTag("Player") && col.transform.name.Equals("BusStand3"))
        {
            // On level 13, stand 3 counts only after stands 4, 5, 6 and 7 (indexes 3 to 6) have
            // been recorded, so the route ends there.
            if (S_gameManager.LevelCheck[13])
            {
                if (totalBusStands[3] && totalBusStands[4] && totalBusStands[5] && totalBusStands[6])
                {
                    print("Busstand3");
                    busStopCol = true;
                    totalBusStands[2] = true;
                }
            }
            else if (S_gameManager.LevelCheck[11] || S_gameManager.LevelCheck[12] || S_gameManager.LevelCheck[10] || S_gameManager.LevelCheck[14])
            {
                print("Busstand3");
                busStopCol = true;
                totalBusStands[2] = true;
            }
        }

        if (transform.CompareTag("Player") && col.transform.name.Equals("BusStand4"))
        {
            // On level 11, stand 4 needs stands 2 and 3 (indexes 1 and 2) to have been visited
            // first.
            if (S_gameManager.LevelCheck[11])
            {
                if (totalBusStands[2] && totalBusStands[1])
                {
                    print("Busstand4");
                    busStopCol = true;
                    totalBusStands[3] = true;
                }
            }
            else if (S_gameManager.LevelCheck[12] || S_gameManager.LevelCheck[13] || S_gameManager.LevelCheck[10] || S_gameManager.LevelCheck[14])
            {
                print("Busstand4");
                busStopCol = true;
                totalBusStands[3] = true;
            }
        }

        // Stands 5 and 6 record on every level with no precondition, so the ordered checks for
        // stands 3, 4 and 7 can rely on them.
        if (transform.CompareTag("Player") && col.transform.name.Equals("BusStand5"))
        {
            print("Busstand5");
            busStopCol = true;
            totalBusStands[4] = true;
        }
        if (transform.CompareTag("Player") && col.transform.name.Equals("BusStand6"))
        {
            print("Busstand6");
            busStopCol = true;
            totalBusStands[5] = true;
        }

        if (transform.CompareTag("Player") && col.transform.name.Equals("BusStand7"))
        {
            // On level 12, stand 7 needs stands 4, 5 and 6 (indexes 3 to 5) to have been visited
            // first; levels 10, 11, 13 and 14 count it at once.
            if (S_gameManager.LevelCheck[12])
            {
                if (totalBusStands[3] && totalBusStands[4] && totalBusStands[5])
                {
                    print("Busstand7");
                    busStopCol = true;
                    totalBusStands[6] = true;
                }
            }
            else if (S_gameManager.LevelCheck[13] || S_gameManager.LevelCheck[11] || S_gameManager.LevelCheck[10] || S_gameManager.LevelCheck[14])
            {
                busStopCol = true;
                totalBusStands[6] = true;
            }
        }
    }
}
