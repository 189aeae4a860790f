using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RootMotion.Demos;
using RootMotion.FinalIK;
using UnityEngine;
using Random = UnityEngine.Random;

public class PeopleLineController : MonoBehaviour
{
    public Transform RightTarget;
    public Transform LeftTarget;

    [Header("Edge points - kids wont cross this X position")]
    [SerializeField] Transform edgePointRight;

    [SerializeField] Transform edgePointLeft;

    [Header("----- NEW SYSTEM -----")]
    [Header("----- Some values may be overriden by game controller -----")]
    [Tooltip("If the very first object in the line has to be different than anothers")]
    public bool FirstObjectMoreImportant;

    [Tooltip("When one object get hit, should it be removed with all objects between it and the end of the line")]
    public bool DetachLine;

    [Tooltip("Objects in the line will move to the center after edge object or a few objects are removed")]
    public bool CenterLineAfterObjectsAreRemoved;

    [Tooltip("Should hand rotation weight be set to 1 when objects hold their hands?")]
    public bool SetHandRotationWeight;

    [Tooltip("Where to spawn object")] public Transform SpawnPointTransform;
    [Tooltip("How far old objects will be moved, when adding new object to the line")] public Vector3 GapBetweenObjects;
    [Tooltip("How much move the line to right and left side")] public Vector3 MoveLineDistance;
    [Tooltip("Value used for smooth transition of objects in the line")] public float moveLineObjectLerpValue;

    [Header("Move line modifiers")]
    [Tooltip("Move a first object in the line after <offset> seconds, after pressing key")]public float offset;
    [Tooltip("Move every other object in the line after it's <(position * multiplier) + offset>")]public float multiplier;
    [Tooltip("Relex hand after this period - for edge objects")]public float holdTargetEffectorDelay;
    [Tooltip("Get back to normal value with holding hands targets after <holdHandsDelay>")] public float holdHandsDelay;
    
    List<LineObject> line = new List<LineObject>();
    List<LineObject> outOfLine = new List<LineObject>();

    List<HoldHandsTarget> handsTargets = new List<HoldHandsTarget>();

    private Vector3 SpawnPoint;

    IObjectPool pool;
    IObjectPool poolHands;

    bool lineIsMoving;
    bool addRightObjectFirst = true;

    public Action objectAdded;
    public Action objectRemoved;
    public Action lineIsEmpty;
    public Action onlyImportantObjectLeft;

    private List<int> objectToAddWhenPossibile = new List<int>();

    private void OnEnable()
    {
        EventManager.SubscribeToEventMatchStarted(InitializeIfNecessary);
    }
    
    private void OnDisable()
    {
        EventManager.UnsubscribeFromEventMatchStarted(InitializeIfNecessary);
    }

    private void InitializeIfNecessary()
    {
        if (!(pool is null) && !(poolHands is null))
        {
            return;
        }
        
        Initialize();
    }

    private void Initialize()
    {
        pool = ObjectPoolManager.Instance.Pool(TagsAndNamesHolder.GRANDMA);
        poolHands = ObjectPoolManager.Instance.Pool(TagsAndNamesHolder.HANDS);
        
        SpawnPoint = SpawnPointTransform.position;
        SpawnPointTransform.gameObject.SetActive(false);
    }

    private void Update()
    {
        if (GameController.Instance.IsGameStarted)
        {
            Move(line);
        }
    }

    private enum Hand : int
    {
        left, right
    }

    #region HoldingHands

    void RemoveTargetEffector(bool right, IKSolverFullBodyBiped solver)
    {
        IKEffector handEffector;
        FBIKChain armIK;
        if (right)
        {
            handEffector = solver.rightHandEffector;
            armIK = solver.rightArmChain;
        }
        else
        {
            handEffector = solver.leftHandEffector;
            armIK = solver.leftArmChain;
        }
        
        handEffector.target = null;
        handEffector.positionWeight = 0;
        handEffector.rotationWeight = 0;
        armIK.pull = 1;
        armIK.reach = 0.05f;
    }

    void SetTargetEffector(bool right, IKSolverFullBodyBiped solver, Transform target, bool bringHandToEffectorImmediately)
    {
        IKEffector handEffector;
        FBIKChain armIK;
        if (right)
        {
            handEffector = solver.rightHandEffector;
            armIK = solver.rightArmChain;
        }
        else
        {
            handEffector = solver.leftHandEffector;
            armIK = solver.leftArmChain;
        }

        handEffector.target = target;

        if (bringHandToEffectorImmediately)
        {
            handEffector.positionWeight = 1;
            handEffector.rotationWeight = 0;
        }
        
        armIK.pull = 1f;
        armIK.reach = 1f;
    }
    
    void SetTargetEffector(bool right, IKSolverFullBodyBiped solver, Transform target)
    {
        SetTargetEffector(right, solver, target, default);
    }

    void SetTargetEffector(bool right, IKSolverFullBodyBiped solver, bool bringHandToEffectorImmediately)
    {
        var target = LeftTarget;
        if (right)
        {
            target = RightTarget;
        }
        
        SetTargetEffector(right, solver, target, bringHandToEffectorImmediately);
    }

    void HoldMyHand(bool right, FullBodyBipedIK fullBody, HoldHandsTarget handsTarget)
    {
        IKEffector otherHandEffector;
        FBIKChain otherArmIK;
        if (right)
        {
            otherHandEffector = fullBody.solver.leftHandEffector;
            otherArmIK = fullBody.solver.leftArmChain;
            handsTarget.script.SetNewTargets(null, fullBody);
        }
        else
        {
            otherHandEffector = fullBody.solver.rightHandEffector;
            otherArmIK = fullBody.solver.rightArmChain;
            handsTarget.script.SetNewTargets(fullBody, null);
        }

        otherHandEffector.positionWeight = 1;
        if (SetHandRotationWeight)
        {
            otherHandEffector.rotationWeight = 1;
        }
        otherHandEffector.maintainRelativePositionWeight = 1;
        otherArmIK.pull = 1;
        otherArmIK.reach = 0.05f;
    }

    void HoldHands(FullBodyBipedIK rightFullBody, FullBodyBipedIK leftFullBody, HoldHandsTarget handsTarget)
    {
        HoldMyHand(true, rightFullBody, handsTarget);
        HoldMyHand(false, leftFullBody, handsTarget);
    }

    void HoldHands(LineObject rightObject, LineObject leftObject, HoldHandsTarget handsTarget)
    {
        rightObject.HoldHandsTargetLeft = handsTarget;
        leftObject.HoldHandsTargetRight = handsTarget;
        HoldHands(rightObject.IK, leftObject.IK, handsTarget);
    }
    
    void StopHoldMyHand(bool right, FullBodyBipedIK fullBody)
    {
        IKEffector otherHandEffector;
        FBIKChain otherArmIK;
        if (right)
        {
            otherHandEffector = fullBody.solver.leftHandEffector;
            otherArmIK = fullBody.solver.leftArmChain;
        }
        else
        {
            otherHandEffector = fullBody.solver.rightHandEffector;
            otherArmIK = fullBody.solver.rightArmChain;
        }
        
        otherHandEffector.positionWeight = 0;
        otherHandEffector.rotationWeight = 0;
        otherHandEffector.maintainRelativePositionWeight = 0;
        otherArmIK.pull = 0;
        otherArmIK.reach = 0;
    }

    HoldHandsTarget StopHoldMyHand(bool right, LineObject lineObject)
    {
        StopHoldMyHand(right, lineObject.IK);

        if (right)
        {
            return lineObject.HoldHandsTargetLeft;
        }
        
        return lineObject.HoldHandsTargetRight;
    }

    void FreeHoldHandsTarget(bool right, LineObject lineObject)
    {
        if (right)
        {
            lineObject.HoldHandsTargetLeft = null;
        }
        else
        {
            lineObject.HoldHandsTargetRight = null;
        }
    }
    
    HoldHandsTarget AddHoldHandsTarget()
    {
        var newObject = poolHands.Get();
        var handsTarget = new HoldHandsTarget();
        handsTarget.myTransform = newObject.transform;
        handsTarget.script = newObject.GetComponent<HoldingHands>();
        handsTargets.Add(handsTarget);

        return handsTarget;
    }

    void BringHoldingHandCloser(Hand hand, LineObject lineObject, float howMuchValue = 1f)
    {
        HoldHandsTarget handsTarget;
        if (hand == Hand.right)
        {
            handsTarget = lineObject.HoldHandsTargetRight;
            howMuchValue = 1 - howMuchValue;
        }
        else
        {
            handsTarget = lineObject.HoldHandsTargetLeft;
        }

        handsTarget.script.crossFade = howMuchValue;
    }

    IEnumerator CoroutineSetSmoothCrossFadeHoldingHands(Hand hand, LineObject lineObject, float value, float delay)
    {
        yield return new WaitForSeconds(delay);

        var wait = new WaitForSeconds(0.005f);

        HoldHandsTarget holdingHandsTarget;
        if (hand == Hand.right)
        {
            holdingHandsTarget = lineObject.HoldHandsTargetRight;
        }
        else
        {
            holdingHandsTarget = lineObject.HoldHandsTargetLeft;
        }

        if (holdingHandsTarget is null)
        {
            Debug.LogWarning("Hold hands target can't be found. Propably it's edge object, and it does not have hold hands target.");
            yield break;
        }
        float currentValue = holdingHandsTarget.script.crossFade;
        do
        {
            currentValue = Mathf.Lerp(currentValue, value, 0.1f);

            holdingHandsTarget.script.crossFade = currentValue;
            
            yield return wait; 
        } while (Mathf.Abs(currentValue - value) > 0.1f);
        
        holdingHandsTarget.script.crossFade = value;
    }
    #endregion

    #region IKPositionWeight

    void SetHandIK(FullBodyBipedIK ik, Hand hand, float value)
    {
        if (hand == Hand.left)
        {
            ik.solver.leftHandEffector.positionWeight = value;
        }
        else
        {
            ik.solver.rightHandEffector.positionWeight = value;
        }
    }
    
    float GetHandIK(FullBodyBipedIK ik, Hand hand)
    {
        if (hand == Hand.left)
        {
            return ik.solver.leftHandEffector.positionWeight;
        }
        else
        {
            return ik.solver.rightHandEffector.positionWeight;
        }
    }

    IEnumerator CoroutineSetIKSmooth(FullBodyBipedIK ik, Hand hand, float value)
    {
        var wait = new WaitForSeconds(0.005f);

        float currentValue = GetHandIK(ik, hand);
        do
        {
            currentValue = Mathf.Lerp(currentValue, value, 0.1f);

            SetHandIK(ik, hand, currentValue);
            
            yield return wait;
        } while (Mathf.Abs(currentValue - value) > 0.1f);
        
        SetHandIK(ik, hand, value);
    }
    
    IEnumerator CoroutineSetIK(FullBodyBipedIK ik, Hand hand, float value, float delay)
    {
        yield return new WaitForSeconds(delay);
        
        StartCoroutine(CoroutineSetIKSmooth(ik, hand, value));
    }

    #endregion

    private void CallAddObject()
    {
        if (objectAdded != null)
        {  
            objectAdded();
        }
    }
    
    public void AddObjectToTheLine()
    {
        if (line.Count <= 0)
        {
            RightTarget.localPosition = new Vector3(RightTarget.localPosition.x + GapBetweenObjects.x * 2, RightTarget.localPosition.y, RightTarget.localPosition.z);
            LeftTarget.localPosition = new Vector3(LeftTarget.localPosition.x - GapBetweenObjects.x * 2, LeftTarget.localPosition.y, LeftTarget.localPosition.z);
            AddEdgeObject(addRightObjectFirst);
        }
        else if (line.Count == 1)
        {
            if (line[0].myLinePosition == LineObject.LinePosition.right)
            {
                AddEdgeObject(false);
            }
            else if (line[0].myLinePosition == LineObject.LinePosition.left)
            {
                AddEdgeObject(true);
            }
            else
            {
                Debug.LogError("There is one object in the line, at it's position is center!");
                AddEdgeObject(false);
                AddEdgeObject(true);
            }
        }
        else
        {
            var addingToTheRight = true;
            if (line.Count % 2 == 0)
            {
                addingToTheRight = true;
            }
            else
            {
                addingToTheRight = false;
            }

            AddEdgeObject(addingToTheRight);
        }
    }

    public void AddObjectToTheLine(int positionInTheLine)
    {
        if (positionInTheLine == 1)
        {
            AddEdgeObject(false);
        }
        else if (positionInTheLine > line.Count)
        {
            AddEdgeObject(true);
        }
        else
        {
            AddCenterObject(positionInTheLine);
        }
    }
    
    public void AddObjectToTheLineWhenPossible(int positionInTheLine)
    {
        if (!lineIsMoving)
        {
            AddObjectToTheLine(positionInTheLine);
        }
        else
        {
            objectToAddWhenPossibile.Add(positionInTheLine);
        }
    }

    void AddObjectFromWaitingListToTheLine()
    {
        foreach(var objectInTheLineWhenPossible in objectToAddWhenPossibile)
        {
            AddObjectToTheLine(objectInTheLineWhenPossible);
        }
        
        objectToAddWhenPossibile.Clear();
    }

    void AddCenterObject(int position = -1)
    {
        if (position == -1 || position > line.Count)
        {
            position = (line.Count / 2) + 1;
        }

        if (position <= 1)
        {
            Debug.LogWarning("Adding object on the edges of the line through AddCenterObject() is not allowed!");
            return;
        }

        line.ForEach((x) =>
        {
            if (x.Position >= position)
            {
                x.Position++;
            }
        });
        
        var newObj = AddObject();
        newObj.Position = position;
        newObj.myLinePosition = LineObject.LinePosition.center;
        var neighbourLowIndex = line.Find(x => x.Position == position + 1);
        SetNewPositionOfALineObject(newObj, neighbourLowIndex.TargetPosition - GapBetweenObjects);

        line.ForEach(x =>
        {
            if (x.Position < position)
            {
                MoveLineObject(x, -GapBetweenObjects);
            }
            else if (x.Position > position)
            {
                MoveLineObject(x, GapBetweenObjects);
            }
        });
        
        MoveHandsTargets(GapBetweenObjects);
        
        var leftObj = line.Find(x => x.Position == position - 1);
        var rightObj = line.Find(x => x.Position == position + 1);
        
        var newHoldingHandsTarget = leftObj.HoldHandsTargetRight;
        var otherHoldingHandsTarget = AddHoldHandsTarget();
        
        HoldHands(newObj, leftObj, newHoldingHandsTarget);
        HoldHands(rightObj, newObj, otherHoldingHandsTarget);
    }

    void AddVeryFirstEdgeObject(bool right)
    {
        var newObject = AddObject(FirstObjectMoreImportant);
        newObject.Position = 1;
        if (right)
        {
            newObject.myLinePosition = LineObject.LinePosition.right;
        }
        else
        {
            newObject.myLinePosition = LineObject.LinePosition.left;
        }
        SetTargetEffector(true, newObject.IK.solver, RightTarget);
        SetTargetEffector(false, newObject.IK.solver, LeftTarget);
        SetNewPositionOfALineObject(newObject, SpawnPoint);
        MoveHandsTargets(GapBetweenObjects);
    }

    [Obsolete("Use AddNextEdgeObject(bool).")]
    void AddSecondObject(bool right)
    {
        var newObject = AddObject();
        int position = 1;
        if (right)
        {
            position = line.Count;
        }
        else
        {
            line[0].Position++;
        }
        newObject.Position = position;
        if (right)
        {
            newObject.myLinePosition = LineObject.LinePosition.right;
            MoveLineObject(newObject, GapBetweenObjects);
            MoveLineObject(line[0], -GapBetweenObjects);
        }
        else
        {
            newObject.myLinePosition = LineObject.LinePosition.left;
            MoveLineObject(newObject, -GapBetweenObjects);
            MoveLineObject(line[0], GapBetweenObjects);
        }
        MoveHandsTargets(GapBetweenObjects);
        var handsTarget = AddHoldHandsTarget();
        if (right)
        {
            SetTargetEffector(true ,newObject.IK.solver, RightTarget);
            RemoveTargetEffector(true, line[0].IK.solver);
            HoldHands(newObject, line[0], handsTarget);
        }
        else
        {
            SetTargetEffector(false ,newObject.IK.solver, LeftTarget);
            RemoveTargetEffector(false, line[0].IK.solver);
            HoldHands(line[0], newObject, handsTarget);
        }
    }

    void AddNextEdgeObject(bool right)
    {
        int position;
        if (right)
        {
            position = line.Count + 1;
        }
        else
        {
            position = 1;
        }

        line.ForEach((x) =>
        {
            if (!right)
            {
                x.Position++;
            }
        });
        var newObject = AddObject();
        newObject.Position = position;
        if (right)
        {
            newObject.myLinePosition = LineObject.LinePosition.right;
        }
        else
        {
            newObject.myLinePosition = LineObject.LinePosition.left;
        }
        
        int leftOrRight;
        if (right)
        {
            leftOrRight = -1;
        }
        else
        {
            leftOrRight = 1;
        }
        var neighbourLowIndex = line.Find(x => x.Position == position + leftOrRight);
        if (right)
        {
            SetNewPositionOfALineObject(newObject, neighbourLowIndex.TargetPosition + GapBetweenObjects);
            line.ForEach((x) =>
            {
                if (x.Position < position)
                {
                    MoveLineObject(x, -GapBetweenObjects);
                }
            });
            if (neighbourLowIndex.myLinePosition != LineObject.LinePosition.left)
            {
                neighbourLowIndex.myLinePosition = LineObject.LinePosition.center;
            }
        }
        else
        {
            SetNewPositionOfALineObject(newObject, neighbourLowIndex.TargetPosition - GapBetweenObjects);
            line.ForEach((x) =>
            {
                if (x.Position > position)
                {
                    MoveLineObject(x, GapBetweenObjects);
                }
            });
            if (neighbourLowIndex.myLinePosition != LineObject.LinePosition.right)
            {
                neighbourLowIndex.myLinePosition = LineObject.LinePosition.center;
            }
        }
        MoveHandsTargets(GapBetweenObjects);
        var handsTarget = AddHoldHandsTarget();
        if (right)
        {
            SetTargetEffector(true ,newObject.IK.solver, RightTarget);
            RemoveTargetEffector(true, neighbourLowIndex.IK.solver);
            HoldHands(newObject, neighbourLowIndex, handsTarget);
        }
        else
        {
            SetTargetEffector(false ,newObject.IK.solver, LeftTarget);
            RemoveTargetEffector(false, neighbourLowIndex.IK.solver);
            HoldHands(neighbourLowIndex, newObject, handsTarget);
        }
    }

    void AddEdgeObject(bool right)
    {
        if (line.Count <= 0)
        {
            AddVeryFirstEdgeObject(right);
        }
        else
        {
            AddNextEdgeObject(right);
        }
    }
    
    LineObject AddObject(bool moreImportantObject = false)
    {
        Debug.Log("Adding kid");
        
        InitializeIfNecessary();
        
        GameObject newObject;
        if (moreImportantObject)
        {
            newObject = RobotSpawner.Instance.GetInstantiatedRobot();
        }
        else
        {
            newObject = pool.Get();
        }

        newObject.tag = TagsAndNamesHolder.LINE_OBJECT;
        
        LineObject newLineObject = new LineObject();
        newLineObject.MoreImportant = moreImportantObject;
        newLineObject.myTransform = newObject.transform;
        newLineObject.IK = newObject.GetComponent<FullBodyBipedIK>();
        
        line.Add(newLineObject);
        
        newLineObject.myTransform.position = SpawnPoint;
        newObject.transform.position = SpawnPoint;
        
        newLineObject.TargetPosition = newLineObject.myTransform.localPosition;
        
        CallAddObject();

        return newLineObject;
    }

    private void CallRemoveObject()
    {
        if (objectRemoved != null)
        {  
            objectRemoved();
        }
    }

    private void CallRemoveAction()
    {
        if (lineIsEmpty != null)
        {  
            lineIsEmpty();
        }
    }

    void CallActionIfItWasTheLastObjectInTheLine()
    {
        if (line.Count <= 0)
        {
            CallRemoveAction();
        }
    }

    void CallActionOnlyImportantObjectLeft()
    {
        if (FirstObjectMoreImportant)
        {
            if (onlyImportantObjectLeft != null)
            {
                if (line.Count == 1 && GameController.Instance.IsGameStarted)
                {
                    onlyImportantObjectLeft();
                    EventManager.RaiseEventEndMatchLogicsFinished();
                }
            }
        }
    }

    public void RemoveObjectFromTheLine()
    {
        if (line.Count > 2)
        {
            RemoveCenterObject();
        }
        else if (line.Count == 2)
        {
            RemoveEdgeObject(!addRightObjectFirst);
        }
        else // 1 left, bu it could be "hold" first object
        {
            if (FirstObjectMoreImportant)
            {
                CallActionIfItWasTheLastObjectInTheLine();
            }
            else
            {
                RemoveEdgeObject(addRightObjectFirst);
            }
        }
    }

    public void RemoveObjectFromTheLine(int positionInTheLine)
    {
        if (positionInTheLine == 1)
        {
            RemoveEdgeObject(false);
        }
        else if (positionInTheLine >= line.Count)
        {
            RemoveEdgeObject(true);
        }
        else
        {
            RemoveCenterObject(positionInTheLine);
        }
    }

    void RemoveCenterObject()
    {
        RemoveCenterObject((line.Count / 2) + 1);
    }

    public void RemoveObjectFromTheLine(GameObject gameObject)
    {
        var foundLineObject = line.Find(x => x.myTransform == gameObject.transform);

        if (foundLineObject == null)
        {
            Debug.LogWarning("Can't find object that needs to be removed from the line");
            return;
        }
        
        if (DetachLine)
        {
            if (FirstObjectMoreImportant)
            {
                var importantObject = line.Find(x => x.MoreImportant);
                
                if (importantObject == null)
                {
                    Debug.LogError("There is no important object in the line, but this option is selected!");
                    
                }
                else if (foundLineObject.Position > importantObject.Position)
                {
                    for (int i = line.Count; i > foundLineObject.Position; i--)
                    {
                        RemoveObjectFromTheLine(i);
                    }
                }
                else
                {
                    var tempPosition = foundLineObject.Position - 1;
                    for (var i = 0; i < tempPosition; i++)
                    {
                        RemoveObjectFromTheLine(1);
                    }
                }
            }
            else
            {
                var half = line.Count / 2;
                if (foundLineObject.Position > half)
                {
                    for (int i = line.Count; i > foundLineObject.Position; i--)
                    {
                        RemoveObjectFromTheLine(i);
                    }
                }
                else
                {
                    var tempPosition = foundLineObject.Position - 1;
                    for (var i = 0; i < tempPosition; i++)
                    {
                        RemoveObjectFromTheLine(1);
                    }
                }
            }
        }
        
        RemoveObjectFromTheLine(foundLineObject.Position);
    }
    
    void RemoveCenterObject(int positionInTheLine)
    {
        var lineObject = line.Find(x => x.Position == positionInTheLine);
        if (lineObject == null)
        {
            Debug.LogWarning("Can't find object with index " + positionInTheLine);
            return;
        }

        var left = line.Find(x => x.Position == positionInTheLine - 1);
        var right = line.Find(x => x.Position == positionInTheLine + 1);

        StopHoldMyHand(true, lineObject.IK);
        StopHoldMyHand(false, lineObject.IK);
        
        right.HoldHandsTargetLeft.script.RemoveTargets();
        poolHands.Return(right.HoldHandsTargetLeft.myTransform);
        right.HoldHandsTargetLeft = null;
        
        HoldHands(right, left, left.HoldHandsTargetRight);

        line.Remove(lineObject);
        outOfLine.Add(lineObject);

        line.ForEach(x =>
        {
            if (x.Position < positionInTheLine)
            {
                MoveLineObject(x, GapBetweenObjects);
            }
            else if(x.Position > positionInTheLine)
            {
                MoveLineObject(x, -GapBetweenObjects);
                x.Position--;
            }
        });

        MoveHandsTargets(-GapBetweenObjects);
        
        lineObject.myTransform.GetComponent<RobotDetection>().SetDead();
        
        CallActionIfItWasTheLastObjectInTheLine();
        CallRemoveObject();
        CallActionOnlyImportantObjectLeft();
    }

    void RemoveEdgeObject(bool right)
    {
        LineObject lineObject, neighbourObject;
        if (right)
        {
            lineObject = line.Find(x => x.Position == line.Count);
            neighbourObject = line.Find(x => x.Position == line.Count - 1);
        }
        else
        {
            lineObject = line.Find(x => x.Position == 1);
            neighbourObject = line.Find(x => x.Position == 2);
        }

        if (lineObject == null)
        {
            Debug.LogWarning("Can't find object to delete edge object - " + (right ? "Right" : "Left"));
            return;
        }
        
        if (!(neighbourObject is null))
        {
            var neighbourHandTarget = StopHoldMyHand(right, lineObject);
            StopHoldMyHand(!right, neighbourObject.IK);

            neighbourHandTarget.script.RemoveTargets();
            poolHands.Return(neighbourHandTarget.myTransform);

            FreeHoldHandsTarget(right, lineObject);
        }
        
        RemoveTargetEffector(right, lineObject.IK.solver);
        
        if (!(neighbourObject is null))
        {
            SetTargetEffector(right, neighbourObject.IK.solver, false);
            neighbourObject.myLinePosition = lineObject.myLinePosition;
        }
        else
        {
            RemoveTargetEffector(!right, lineObject.IK.solver);
        }
        
        MoveLineObject(lineObject, new Vector3(0, 0, -4));
        line.Remove(lineObject);
        outOfLine.Add(lineObject);

        line.ForEach(x =>
        {
            if (right)
            {
                if (CenterLineAfterObjectsAreRemoved)
                {
                    MoveLineObject(x, GapBetweenObjects);
                }
            }
            else
            {
                if (CenterLineAfterObjectsAreRemoved)
                {
                    MoveLineObject(x, -GapBetweenObjects);
                }
                x.Position--;
            }
        });
        
        if (CenterLineAfterObjectsAreRemoved)
        {
            MoveHandsTargets(-GapBetweenObjects);
        }
        else
        {
            MoveHandTarget(right, -GapBetweenObjects * 2);
        }

        lineObject.myTransform.GetComponent<RobotDetection>().SetDead();

        CallActionIfItWasTheLastObjectInTheLine();
        CallRemoveObject();
        CallActionOnlyImportantObjectLeft();
        
    }

    public void MoveLineToTheLeft()
    {
        SortObjectsInTheLine();
        if (line.Count > 0 && line[0].myTransform.position.x < edgePointLeft.position.x)
        {
            return;
        }
        
        MoveLine(Hand.left, -MoveLineDistance);
    }

    public void MoveLineToTheRight()
    {
        SortObjectsInTheLine();
        if (line.Count > 0 && line.Last().myTransform.position.x > edgePointRight.position.x)
        {
            return;
        }
        
        MoveLine(Hand.right, MoveLineDistance);
    }

    private void MoveLineObject(LineObject lineObject, Vector3 distance)
    {
        lineObject.TargetPosition += distance;
    }

    private void SetNewPositionOfALineObject(LineObject lineObject, Vector3 newPosition)
    {
        lineObject.myTransform.localPosition = newPosition;
        lineObject.TargetPosition = newPosition;
    }
    
    void Move(List<LineObject> list)
    {
        foreach (var someObject in list)
        {
            someObject.myTransform.localPosition = Vector3.Lerp(someObject.myTransform.localPosition, someObject.TargetPosition, moveLineObjectLerpValue);
        }
    }

    private void MoveHandsTargets(Vector3 distance, bool sameDirection = false)
    {
        RightTarget.localPosition += distance;
        if (sameDirection)
        {
            LeftTarget.localPosition += distance;
        }
        else
        {
            LeftTarget.localPosition -= distance;
        }
    }

    /// <summary>
    /// Move target AND effector, not CHAIN!
    /// </summary>
    private void MoveHandTarget(bool rightEffector, Vector3 distance)
    {
        if (rightEffector)
        {
            RightTarget.localPosition += distance;
        }
        else
        {
            LeftTarget.localPosition -= distance;
        }
    }
    
    void MoveLine(Hand hand, Vector3 moveDistance)
    {
        LineObject.LinePosition positionOfEdgeObject;
        
        if (line.Count <= 0)
        {
            Debug.LogWarning("Can't move empty line");
            return;
        }
        
        lineIsMoving = true;

        Hand otherHand;
        if (hand == Hand.right)
        {
            otherHand = Hand.left;
            positionOfEdgeObject = LineObject.LinePosition.right;
        }
        else
        {
            otherHand = Hand.right;
            positionOfEdgeObject = LineObject.LinePosition.left;
        }

        LineObject edgeObject = null;
        if (line.Count > 1)
        {
            edgeObject = line.Find(x => x.myLinePosition == positionOfEdgeObject); 
        }
        else if(line.Count == 1)
        {
            edgeObject = line[0];
        }
        
        if (edgeObject == null)
        {
            Debug.LogWarning("Can't find edge object!");
            lineIsMoving = false;
            return;
        }
        
        MoveHandsTargets(moveDistance, true);

        if (line.Count > 1)
        {
            BringHoldingHandCloser(otherHand, edgeObject, 1f);
        }
        
        SetHandIK(edgeObject.IK, hand, 1.0f);
        StartCoroutine(CoroutineSetIK(edgeObject.IK, hand, 0f, holdTargetEffectorDelay));
        
        SortObjectsInTheLine();
        
        if (hand == Hand.left)
        {
            int i = 0;
            for (; i < line.Count; i++)
            {
                StartCoroutine(CoroutineMoveAfterDelay(line[i], moveDistance, offset + (i * multiplier)));
            }
            StartCoroutine(CoroutineLineMoveEnded(offset + (i * multiplier)));
        }
        else
        {
            int i = line.Count - 1;
            for (; i >= 0; i--)
            {
                StartCoroutine(CoroutineMoveAfterDelay(line[i], moveDistance, offset + ((line.Count - 1 - i) * multiplier)));
            }
            StartCoroutine(CoroutineLineMoveEnded(offset + ((line.Count - 1 - i) * multiplier)));
        }

        if (hand == Hand.left)
        {
            for (int i = 0; i < line.Count - 1; i++)
            {
                var lineObject = line[i];
                StartCoroutine(CoroutineSetSmoothCrossFadeHoldingHands(Hand.right, lineObject, 0f, offset + (i * multiplier)));
                StartCoroutine(CoroutineSetSmoothCrossFadeHoldingHands(Hand.right, lineObject, 0.5f, offset + (i * multiplier) + holdHandsDelay));
            }
        }
        else
        {
            for (int i = line.Count - 1; i >= 1; i--)
            {
                var lineObject = line[i];
                StartCoroutine(CoroutineSetSmoothCrossFadeHoldingHands(Hand.left, lineObject, 1f, offset + ((line.Count - 1 - i) * multiplier)));
                StartCoroutine(CoroutineSetSmoothCrossFadeHoldingHands(Hand.left, lineObject, 0.5f, offset + ((line.Count - 1 - i) * multiplier) + holdHandsDelay));
            }
        }

        if (line.Count > 1)
        {
            StartCoroutine(CoroutineSetSmoothCrossFadeHoldingHands(otherHand, edgeObject, 0.5f, 0.2f));
        }
    }

    void SortObjectsInTheLine()
    {
        line.Sort((x, y) =>
        {   
            if (x == null && y == null)
            {
                return 0;
            }
            else if (x == null)
            {
                return -1;
            }
            else if (y == null)
            {
                return 1;
            }

            if (x.Position < y.Position)
            {
                return -1;
            }
            else if( x.Position == y.Position)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        });
    }

    void ControlGapBetweenLineObjects()
    {
        var minDistance = GapBetweenObjects.x * 2;
        var offset = minDistance / 4;
        
        SortObjectsInTheLine();
        
        for (int i = 0; i < line.Count - 1; i++)
        {
            var distanceBetweenObjects = Mathf.Abs(Vector3.Distance(line[i].myTransform.localPosition, line[i + 1].myTransform.localPosition));
            if (distanceBetweenObjects > minDistance || distanceBetweenObjects < minDistance - offset)
            {
                line[i + 1].TargetPosition += new Vector3(minDistance - distanceBetweenObjects, 0, 0);
            }
        }
    }
    
    IEnumerator CoroutineMoveAfterDelay(LineObject lineObject, Vector3 distance, float delay)
    {
        yield return new WaitForSeconds(delay);
        MoveLineObject(lineObject, distance);
    }

    IEnumerator CoroutineLineMoveEnded(float delay)
    {
        yield return new WaitForSeconds(delay);
        lineIsMoving = false;
        AddObjectFromWaitingListToTheLine();
    }

    public GameObject GetObjectInTheCenter()
    {
        if (line.Count <= 0)
        {
            return null;
        }
        
        var centralObject = (line.Count + 1) / 2;
        var lineObject = line.Find(x => x.Position == centralObject);

        if (lineObject != null)
        {
            return lineObject.myTransform.gameObject;   
        }
        else
        {
            return null;
        }
    }

    public GameObject GetMoreImportantObject()
    {
        if (line.Count > 0)
        {
            var lineObject = line.Find(x => x.MoreImportant);
        
            if (lineObject != null)
            {
                return lineObject.myTransform.gameObject;
            }
        }
        
        return null;
    }
    
    public int GetPositionInTheLine(GameObject gameObject)
    {
        var lineObject = line.Find(x => x.myTransform.gameObject == gameObject);
        if (lineObject != null)
        {
            return lineObject.Position;
        }
        else
        {
            return -1;
        }
    }

    public int GetObjectsCountInTheLine()
    {
        return line.Count;
    }
    
    public class LineObject
    {
        public enum LinePosition
        {
            left, center, right
        }

        public bool MoreImportant;
        public int Position;
        public LinePosition myLinePosition;
        public Transform myTransform;
        public FullBodyBipedIK IK;
        public Vector3 TargetPosition;
        public HoldHandsTarget HoldHandsTargetRight;
        public HoldHandsTarget HoldHandsTargetLeft;

    }

    public class HoldHandsTarget
    {
        public Transform myTransform;
        public HoldingHands script;
    }
}
