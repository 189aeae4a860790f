/*
 * Builds and steers two lines of IK-driven characters holding hands outward from a central robot,
 * one on each side along x. Start spawns seven, alternating sides; each spawn also places a hand
 * target whose HoldingHands component links the newcomer to its inward neighbour. Each frame a
 * touch gesture may shift the robot's target position and, through delayed coroutines, every
 * character by the same step. Removing a character also releases all beyond it, and Health, raised
 * per spawn and lowered per removal, shows the game-over panel at zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RootMotion.Demos;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Controller : MonoBehaviour {
    /// <summary>
    /// Static handle to the Controller whose Awake ran last.
    /// </summary>
    public static Controller Instance;
    public GameObject PanelGAmeOver;
    public GameObject GrandmaPrefab;
    public GameObject HandsTargetPrefab;
    public Transform Robot;
    /// <summary>
    /// Net slide steps, +1 right and -1 left, held within ±MaxMoveCountToOneSide; with 3 the lines
    /// shift at most three steps each way from the start.
    /// </summary>
    int MovePosition;
    public GameObject KidToDelete;

    [Tooltip("How fast robot (and kids) can move between frames. Or think - that is the speed.")]
    public float speed;

    /// <summary>
    /// Entry i is the target between character i and character i-1, or the robot when i is 0; adds
    /// and removals keep each of these the same length as the matching character list.
    /// </summary>
    public ArrayList HandsTargetRight = new ArrayList();
    public ArrayList HandsTargetLeft = new ArrayList();

    /// <summary>
    /// Ordered from the robot outward; GrandmasRightHand spawns on the positive-x side and
    /// GrandmasLeftHand on the negative-x side.
    /// </summary>
    public ArrayList GrandmasRightHand = new ArrayList();
    public ArrayList GrandmasLeftHand = new ArrayList();

    public Vector3 MoveDown = new Vector3(0.0f, -5f, 0f);
    public Vector3 MoveLength = new Vector3(1f, 0f, 0f);
    public float MultiToMove = 0.2f;
    public int MaxMoveCountToOneSide = 3;
    public float WhereToSpawnNewGrandmas = 0.4f;
    public float Offset = 0.6f;
    /// <summary>
    /// Seconds of delay per unit of distance from the robot before a character copies a step.
    /// </summary>
    public float GrandmaDelayScale = 0.007f;
    public float GrandmaMaximal = 10f;
    public float GrandmaMinimal = 7f;

    [Header("-----------------------")]
    private Vector3 targetRobotPosition;
    /// <summary>
    /// Share of the remaining gap the robot closes per frame: a 1-unit gap becomes 0.3, then 0.09.
    /// </summary>
    private float targetRobotLerpValue = 0.7f;
    private float PCspeedMultiplayer = 10f;

    private Vector2 touchStartPosition;
    private float touchTime;
    /// <summary>
    /// Staying inside touchSlideHole pixels for over touchTapInterval real seconds is a tap;
    /// leaving that radius is a slide.
    /// </summary>
    private float touchTapInterval = 0.1f;
    private float touchSlideHole = 35f;
    private bool touchUsed;
    /// <summary>
    /// One slide's step, added on a right slide and subtracted on a left one.
    /// </summary>
    public Vector3 slideAndShotMovementSpeedAndDirection;
    public Vector3 slideAndShotMovementSpeedAndDirectionPC;
    public Text touchText;
    public Text touchTapDistanceText;
    /// <summary>
    /// Fired at the start of each spawn or removal, before any list changes; null means no
    /// listener.
    /// </summary>
    public static Action addGrandma;
    public static Action removeGrandma;
    [HideInInspector]
    public int Health = 1;

    public List<Transform> tab;

    enum Direction {
        none,
        tap,
        slideLeft,
        slideRight
    }

    void Awake() {
        Instance = this;
        this.tab = new List<Transform>();
    }

    void Start() {
        // The decrement after the first spawn mirrors the sides: with defaults the first right
        // character lands at 0.4*1+0.6 = 1.0, Health falls back to 1, and the first left one lands
        // at -0.4*1-0.6 = -1.0; after all seven spawns Health is 7.
        AddGrandmaRight();
        Health--;
        AddGrandmaLeft();
        AddGrandmaRight();
        AddGrandmaLeft();
        AddGrandmaRight();
        AddGrandmaLeft();
        AddGrandmaRight();
        // Set after spawning and before the first Update, else the robot would ease toward the
        // origin.
        targetRobotPosition = Robot.position;
    }
    void Update() {
        // Checked every frame; nothing here hides the panel again.
        if (Health == 0) {
            PanelGAmeOver.SetActive(true);
        }

        // Tap timing uses real time, so gestures still register at timeScale 0, but the character
        // moves they start wait on scaled time until play resumes.
        SlideAndShot();
        if (Input.GetKeyDown(KeyCode.S)) {
            MoveDownTargets(HandsTargetLeft);
            MoveDownTargets(HandsTargetRight);

        }
        else if (Input.GetKeyDown(KeyCode.C) || Input.GetKeyDown(KeyCode.Q)) {

        }

        else if (Input.GetKeyDown(KeyCode.P)) {
            if (Time.timeScale < 0.5) {
                Time.timeScale = 1;
            }
            else {
                Time.timeScale = 0.0f;
            }
        }
        else if (Input.GetKeyDown(KeyCode.Y)) {
            Application.LoadLevel("game");
        }
    }
    private float MoveAndShotGetTouch() {

        if (Input.touchCount > 0) {
            Touch touch = Input.GetTouch(0);

            if (touch.phase == TouchPhase.Moved) {

                return touch.deltaPosition.x * speed;
            }
        }
        return 0;

    }
    /// <summary>
    /// Negative touch movement counts MovePosition up and positive counts it down, within the step
    /// limit; the step MoveLength*movement goes to both lines (delayed) and straight to the robot,
    /// not to its target.
    /// </summary>
    private void MoveAndShot() {

        float movement = MoveAndShotGetTouch();
        if (movement < 0 && MovePosition < MaxMoveCountToOneSide) {
            MovePosition += 1;
            Vector3 speed = MoveLength * movement;
            MoveToRight(GrandmasRightHand, speed);
            MoveToRight(GrandmasLeftHand, speed);
            Robot.position += speed;

        }
        else if (movement > 0 && MovePosition > -MaxMoveCountToOneSide) {
            MovePosition -= 1;
            Vector3 speed = MoveLength * movement;
            MoveToLeft(GrandmasRightHand, speed);
            MoveToLeft(GrandmasLeftHand, speed);
            Robot.position += speed;


        }
    }
    /// <summary>
    /// Yields at most one gesture per touch. Moving 35 or more pixels from the start is a slide,
    /// right if x grew and left otherwise, including a purely vertical drag; staying inside becomes
    /// a tap after 0.1 real seconds, or on release if nothing fired yet. The Began frame itself
    /// returns none.
    /// </summary>
    private Direction SlideAndShotGetTouch() {

        if (Input.touchCount > 0) {
            Touch touch = Input.GetTouch(0);

            switch (touch.phase) {
                case TouchPhase.Began:
                    this.touchStartPosition = touch.position;
                    this.touchTime = Time.realtimeSinceStartup;
                    this.touchUsed = false;
                    break;
            }

            if (!this.touchUsed) {
                switch (touch.phase) {
                    case TouchPhase.Stationary:
                    case TouchPhase.Moved:
                        if (Vector3.Distance(new Vector3(this.touchStartPosition.x, this.touchStartPosition.y), new Vector3(touch.position.x, touch.position.y)) < this.touchSlideHole) {
                            if (Time.realtimeSinceStartup > this.touchTime + this.touchTapInterval) {
                                this.touchUsed = true;
                                return Direction.tap;
                            }
                        }
                        else {
                            this.touchUsed = true;
                            if (touch.position.x - this.touchStartPosition.x > 0) {
                                return Direction.slideRight;
                            }
                            else {
                                return Direction.slideLeft;
                            }
                        }
                        break;
                    case TouchPhase.Ended:
                        this.touchUsed = true;
                        return Direction.tap;
                        
                }
            }
        }
        return Direction.none;
    }

    /// <summary>
    /// A slide within the step limit updates MovePosition, queues the step for every character and
    /// moves the robot's target; the robot then eases toward that target every frame, gesture or
    /// not.
    /// </summary>
    private void SlideAndShot() {
        Direction dir = SlideAndShotGetTouch();

        if (dir == Direction.slideRight && MovePosition < MaxMoveCountToOneSide) {
            MovePosition += 1;
            MoveToRight(GrandmasRightHand, slideAndShotMovementSpeedAndDirection);
            MoveToRight(GrandmasLeftHand, slideAndShotMovementSpeedAndDirection);
            targetRobotPosition = targetRobotPosition + slideAndShotMovementSpeedAndDirection;
        }
        else if (dir == Direction.slideLeft && MovePosition > -MaxMoveCountToOneSide) {
            MovePosition -= 1;
            MoveToLeft(GrandmasRightHand, -slideAndShotMovementSpeedAndDirection);
            MoveToLeft(GrandmasLeftHand, -slideAndShotMovementSpeedAndDirection);
            targetRobotPosition = targetRobotPosition - slideAndShotMovementSpeedAndDirection;
        }
        else if (dir == Direction.tap) {

        }
        Robot.position = Vector3.Lerp(Robot.position, targetRobotPosition, targetRobotLerpValue);
    }

    private IEnumerator MoveWithDelay(Transform trans, Vector3 displacement, float delay) {
        yield return new WaitForSeconds(delay);
        trans.position += displacement;
    }
    /// <summary>
    /// Nearer characters move first: with 0.007, one 2 units away waits 0.014 s and one 8 away
    /// waits 0.056 s.
    /// </summary>
    void MoveToRight(ArrayList array, Vector3 speed) {
        foreach (Transform item in array) {
            float distance = Vector3.Distance(Robot.position, item.position);
            StartCoroutine(MoveWithDelay(item, speed, distance * GrandmaDelayScale));
        }
    }

    void MoveToLeft(ArrayList array, Vector3 speed) {
        foreach (Transform item in array) {
            float distance = Vector3.Distance(Robot.position, item.position);
            StartCoroutine(MoveWithDelay(item, speed, distance * GrandmaDelayScale));
        }
    }
    void MoveDownTargets(ArrayList array, float multi = 1f) {
        foreach (Transform item in array) {
            item.position += MoveDown * multi;
        }
    }
    /// <summary>
    /// Even Health spawns on the positive-x side, odd on the negative-x side; each spawn flips the
    /// parity, so repeated calls alternate.
    /// </summary>
    public void AddGrandma() {
        if (Health % 2 == 0) {
            AddGrandmaRight();
        }
        else {
            AddGrandmaLeft();
        }
    }
    /// <summary>
    /// Searches GrandmasLeftHand, then GrandmasRightHand, and returns the match plus everything
    /// outward of it, outermost first: in a 5-long line index 2 gives entries 4, 3, 2. Empty when
    /// not found; removes nothing.
    /// </summary>
    public List<Transform> GetGrandmaToRemove(Transform which) {
        List<Transform> arrayToReturn = new List<Transform>();
        int index = GrandmasLeftHand.IndexOf(which);
        if (index < 0) {
            index = GrandmasRightHand.IndexOf(which);
            if (index >= 0) {
                for (int i = GrandmasRightHand.Count - 1; i >= index; i--) {
                    arrayToReturn.Add((Transform)GrandmasRightHand[i]);
                }
            }
        }
        else {
            for (int i = GrandmasLeftHand.Count - 1; i >= index; i--) {
                arrayToReturn.Add((Transform)GrandmasLeftHand[i]);
            }
        }
        return arrayToReturn;
    }
    /// <summary>
    /// Removes the match and all beyond it, outermost first, so each removed index is the list's
    /// last and inner indices stay valid; GrandmasLeftHand entries go through RemoveRG,
    /// GrandmasRightHand ones through RemoveLG. Unknown objects are ignored.
    /// </summary>
    public void RemoveGrandmaAtPosition(GameObject grandma) {
        Transform which = grandma.transform;
        int index = GrandmasLeftHand.IndexOf(which);
        if (index < 0) {
            index = GrandmasRightHand.IndexOf(which);
            if (index >= 0) {
                for (int i = GrandmasRightHand.Count - 1; i >= index; i--) {
                    RemoveLG(i);
                }
            }
        }
        else {
            for (int i = GrandmasLeftHand.Count - 1; i >= index; i--) {
                RemoveRG(i);
            }
        }
    }
    /// <summary>
    /// Takes the GrandmasLeftHand character at ind, expected to be the last, out of play: logs it
    /// in tab, sends it sliding back, disables its IK, removes it, zeroes the left-hand effector of
    /// the new outermost neighbour or of the robot so nothing reaches for a gone hand, then drops
    /// its hand target and lowers Health.
    /// </summary>
    void RemoveRG(int ind) {
        RemoveGrandmaCallAction();
        tab.Add((Transform)GrandmasLeftHand[ind]);
        StartCoroutine(MoveBack((Transform)GrandmasLeftHand[ind]));
        ((Transform)GrandmasLeftHand[ind]).gameObject.GetComponent<FullBodyBipedIK>().enabled = false;
        GrandmasLeftHand.RemoveAt(ind);
        if (ind - 1 >= 0) {
            Transform grandma = (Transform)GrandmasLeftHand[ind - 1];
            FullBodyBipedIK ik = grandma.GetComponent<FullBodyBipedIK>();
            ik.solver.leftHandEffector.positionWeight = 0f;
            ik.solver.leftHandEffector.rotationWeight = 0f;
        }
        else {
            FullBodyBipedIK ik = Robot.GetComponent<FullBodyBipedIK>();
            ik.solver.leftHandEffector.positionWeight = 0f;
            ik.solver.leftHandEffector.rotationWeight = 0f;
        }
        ((Transform)HandsTargetLeft[ind]).gameObject.SetActive(false);
        HandsTargetLeft.RemoveAt(ind);
        Health--;
    }
    /// <summary>
    /// Mirror of RemoveRG for the positive-x line and right-hand effectors.
    /// </summary>
    void RemoveLG(int ind) {
        RemoveGrandmaCallAction();
        tab.Add((Transform)GrandmasRightHand[ind]);
        StartCoroutine(MoveBack((Transform)GrandmasRightHand[ind]));
        ((Transform)GrandmasRightHand[ind]).gameObject.GetComponent<FullBodyBipedIK>().enabled = false;
        GrandmasRightHand.RemoveAt(ind);
        if (ind - 1 >= 0) {
            Transform grandma = (Transform)GrandmasRightHand[ind - 1];
            FullBodyBipedIK ik = grandma.GetComponent<FullBodyBipedIK>();
            ik.solver.rightHandEffector.positionWeight = 0f;
            ik.solver.rightHandEffector.rotationWeight = 0f;
        }
        else {
            FullBodyBipedIK ik = Robot.GetComponent<FullBodyBipedIK>();
            ik.solver.rightHandEffector.positionWeight = 0f;
            ik.solver.rightHandEffector.rotationWeight = 0f;
        }
        ((Transform)HandsTargetRight[ind]).gameObject.SetActive(false);
        HandsTargetRight.RemoveAt(ind);
        Health--;
    }
    /// <summary>
    /// Like RemoveRG on the last GrandmasLeftHand entry, but leaves tab and the neighbour's weights
    /// untouched; an empty list throws.
    /// </summary>
    void RemoveRightGrandma() {
        RemoveGrandmaCallAction();
        StartCoroutine(MoveBack((Transform)GrandmasLeftHand[GrandmasLeftHand.Count - 1]));
        ((Transform)GrandmasLeftHand[GrandmasLeftHand.Count - 1]).gameObject.GetComponent<FullBodyBipedIK>().enabled = false;
        GrandmasLeftHand.RemoveAt(GrandmasLeftHand.Count - 1);
        ((Transform)HandsTargetLeft[HandsTargetLeft.Count - 1]).gameObject.SetActive(false);
        HandsTargetLeft.RemoveAt(HandsTargetLeft.Count - 1);
        Health--;
    }
    /// <summary>
    /// Never ends by itself: 0.8 along -z every 0.1 scaled seconds, about 8 units per second.
    /// </summary>
    IEnumerator MoveBack(Transform trans) {
        while (true) {
            trans.position += new Vector3(0f, 0f, -0.8f);
            yield return new WaitForSeconds(0.1f);
        }
    }
    void RemoveLeftGrandma() {
        RemoveGrandmaCallAction();
        StartCoroutine(MoveBack((Transform)GrandmasRightHand[GrandmasRightHand.Count - 1]));
        ((Transform)GrandmasRightHand[GrandmasRightHand.Count - 1]).gameObject.GetComponent<FullBodyBipedIK>().enabled = false;
        GrandmasRightHand.RemoveAt(GrandmasRightHand.Count - 1);
        ((Transform)HandsTargetRight[HandsTargetRight.Count - 1]).gameObject.SetActive(false);
        HandsTargetRight.RemoveAt(HandsTargetRight.Count - 1);
        Health--;
    }
    void RemoveGrandmaCallAction() {
        if (removeGrandma != null) {
            removeGrandma();
        }
    }
    void AddGrandmaCallAction() {
        if (addGrandma != null) {
            addGrandma();
        }
    }
    /// <summary>
    /// Adds to the outer end of the negative-x line; with defaults and Health 3 the character
    /// spawns at robot x -1.8. The newcomer's left-hand effector is zeroed because nobody is beyond
    /// it.
    /// </summary>
    void AddGrandmaLeft() {
        AddGrandmaCallAction();
        GameObject grandma = Instantiate(GrandmaPrefab, Robot.position + new Vector3(-WhereToSpawnNewGrandmas * (Health) - Offset, 0f, 0f), Quaternion.identity);
        float scale = UnityEngine.Random.Range(GrandmaMinimal, GrandmaMaximal);
        grandma.transform.localScale = new Vector3(scale, scale, scale);
        Health += 1;
        FullBodyBipedIK ik = grandma.GetComponent<FullBodyBipedIK>();

        ik.solver.leftHandEffector.positionWeight = 0f;
        ik.solver.leftHandEffector.rotationWeight = 0f;
        int count = GrandmasLeftHand.Count;
        // The previous end, the last one before Add, regains its outer-hand weight.
        if (count > 0) {
            Transform previousEnd = (Transform)GrandmasLeftHand[count - 1];
            FullBodyBipedIK previousEndIK = previousEnd.GetComponent<FullBodyBipedIK>();
            previousEndIK.solver.leftHandEffector.positionWeight = 1f;
            previousEndIK.solver.leftHandEffector.rotationWeight = 1f;
        }
        // Uses Health after the increment: at 4 the target goes to -0.4*4-0.6-0.2 = -2.4, and 1
        // up.
        GameObject target = Instantiate(HandsTargetPrefab, Robot.position + new Vector3(-WhereToSpawnNewGrandmas * (Health) - Offset - 0.2f, 1f, 0f), Quaternion.identity);
        HandsTargetLeft.Add(target.transform);
        HoldingHands h = target.GetComponent<HoldingHands>();
        h.rightHandChar = ik;
        // Runs before the Add below, so the last entry is still the old end, or the list is empty
        // and the robot is the partner.
        if (GrandmasLeftHand.Count == 0) {
            h.leftHandChar = Robot.gameObject.GetComponent<FullBodyBipedIK>();
        }
        else {
            h.leftHandChar = ((Transform)GrandmasLeftHand[GrandmasLeftHand.Count - 1]).GetComponent<FullBodyBipedIK>();
        }
        GrandmasLeftHand.Add(grandma.transform);
    }


    /// <summary>
    /// Positive-x counterpart of AddGrandmaLeft; Offset counts once for the first character and
    /// twice after, so Health 2 with one existing character gives x = 0.4*2+0.6*2 = 2.0.
    /// </summary>
    void AddGrandmaRight() {
        AddGrandmaCallAction();
        int offset = 2;
        if (GrandmasRightHand.Count == 0) {
            offset = 1;
        }
        GameObject grandma = Instantiate(GrandmaPrefab, Robot.position + new Vector3(WhereToSpawnNewGrandmas * (Health) + Offset * (offset), 0f, 0f), Quaternion.identity);
        float scale = UnityEngine.Random.Range(GrandmaMinimal, GrandmaMaximal);
        grandma.transform.localScale = new Vector3(scale, scale, scale);
        Health += 1;
        FullBodyBipedIK ik = grandma.GetComponent<FullBodyBipedIK>();

        ik.solver.rightHandEffector.positionWeight = 0f;
        ik.solver.rightHandEffector.rotationWeight = 0f;
        int count = GrandmasRightHand.Count;
        if (count > 0) {
            Transform previousEnd = (Transform)GrandmasRightHand[count - 1];
            FullBodyBipedIK previousEndIK = previousEnd.GetComponent<FullBodyBipedIK>();
            previousEndIK.solver.rightHandEffector.positionWeight = 1f;
            previousEndIK.solver.rightHandEffector.rotationWeight = 1f;
        }
        GameObject target = Instantiate(HandsTargetPrefab, Robot.position + new Vector3(WhereToSpawnNewGrandmas * (Health) + Offset * (offset) + 0.2f, 1f, 0f), Quaternion.identity);
        HandsTargetRight.Add(target.transform);
        HoldingHands h = target.GetComponent<HoldingHands>();
        h.leftHandChar = ik;
        if (GrandmasRightHand.Count == 0) {
            h.rightHandChar = Robot.gameObject.GetComponent<FullBodyBipedIK>();
        }
        else {
            h.rightHandChar = ((Transform)GrandmasRightHand[GrandmasRightHand.Count - 1]).GetComponent<FullBodyBipedIK>();
        }
        GrandmasRightHand.Add(grandma.transform);
    }
}
