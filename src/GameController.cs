using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Main script of a game. Controlls most avents, recives tounches and moves/shots a hero.
/// </summary>
public class GameController : MonoBehaviour
{
    [HideInInspector] public bool IsGameStarted = false;
	[HideInInspector] public bool IsPaused = false;
    public static GameController Instance;
	public GameObject PanelGAmeOver;

    [Tooltip("How many objects will be created in the line at start")]
    public int LineObjectsCount;

    [Header("OVERRIDE?")]
    [Tooltip(
        "Set true if you want to override movment speed and direction values from PeopleLineControll and set those in this script.")]
    public bool OverridePeopleLineControllerValues;
    public PeopleLineController peopleLineController;

    [Tooltip("How fast robot (and kids) can move between frames. Or think - that is the speed.")]
    public float speed;
    
    private float PCspeedMultiplayer = 10;

    [Header("-----------------------")]
    private Vector3 targetRobotPosition;
    private float targetRobotLerpValue = 0.7f;
    private Vector2 touchStartPosition;
    private float touchTime;
    private float touchTapInterval = 0.1f;
    private float touchSlideHole = 65;

    private bool touchUsed = false;

    public Vector3 slideAndShotMovementSpeedAndDirection;
    public Vector3 slideAndShotMovementSpeedAndDirectionPC;
    public Text touchText;
    public Text touchTapDistanceText;

	[Header("------WEAPONS------")]
	public int ChosenWeaponID;
	[Tooltip("Parent GameObject of weapons-GameObject")]
	public GameObject WeaponsGameObject;

	[HideInInspector]
	public IWeapon[] Weapons;


    private void Awake()
    {
        Instance = this;
              
        DOTween.Init();
	    
	    
        if (OverridePeopleLineControllerValues)
        {
            peopleLineController.MoveLineDistance = slideAndShotMovementSpeedAndDirection;
        }


			if (WeaponsGameObject == null)
			{
				Debug.LogError("GameObject with weapons not attached!");
			} else
			{
				Weapons = WeaponsGameObject.GetComponentsInChildren<IWeapon>();

				foreach (IWeapon w in Weapons)
				{
					int count = 0;
					foreach (IWeapon rw in Weapons)
					{
						if (rw.GetID() == w.GetID())
						{
							count++;
						}
					}
					if (count>1)
					{
#if UNITY_EDITOR
						Debug.LogError("Two or more weapons " + w.GetID() + " has same ID! Set appropriate ID.");
#endif
					}
				}
			}
    }

    private void OnEnable()
    {
        EventManager.SubscribeToEventEndMatchLogicsFinished(OnGameLogicsEnd);
	    EventManager.SubscribeToEventWeaponIDAssigned(OnWeaponAssigned);

    }

    private void OnDisable()
    {
        EventManager.UnsubscribeFromEventEndMatchLogicsFinished(OnGameLogicsEnd);        
	    EventManager.UnsubscribeFromEventWeaponIDAssigned(OnWeaponAssigned);
	    
    }

	public void StartGame()
    {
        IsGameStarted = true;
	    
        EventManager.RaiseEventMatchStarted();
        
        for (int i = 0; i < LineObjectsCount; i++)
        {
            AddObjectToTheLine();    
        }

        peopleLineController.lineIsEmpty += () =>
        {
        };
        
        peopleLineController.onlyImportantObjectLeft += () =>
        {
        };

    }

    private void Update()
    {
        SlideAndShot();

        if (Input.GetKeyDown(KeyCode.P))
        {
            if (Time.timeScale < 0.5f)
            {
                Time.timeScale = 1.0f;                
            }
            else
            {
                Time.timeScale = 0.0f; 
            }
        }
        else if (Input.GetKeyDown(KeyCode.Y))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

    public void AddObjectToTheLine()
	{
		peopleLineController.AddObjectToTheLine();
    }

    public void RemoveObjectFromTheLine(GameObject lineObject)
    {
        peopleLineController.RemoveObjectFromTheLine(lineObject);
    }

    private float MoveAndShotGetTouch()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            if (touch.phase == TouchPhase.Moved)
            {
                return touch.deltaPosition.x * this.speed;
            }
        }

        return 0f;
    }

    private void MoveAndShot()
    {
        float xTouch = MoveAndShotGetTouch();

        if (xTouch < 0)
        {
            peopleLineController.MoveLineToTheRight();
        }
        else if (xTouch > 0)
        {
            peopleLineController.MoveLineToTheLeft();
        }
    }


    private Direction SlideAndShotGetTouch()
    {
        if (Input.touchCount > 0 &&
            !EventSystem.current.IsPointerOverGameObject(
                Input.GetTouch(0).fingerId)) // if we dont touch any UI element
        {
            Touch touch = Input.GetTouch(0);
            
            if (touch.phase == TouchPhase.Began)
            {
                touchStartPosition = touch.position;
                touchTime = Time.realtimeSinceStartup;
                touchUsed = false;
            }

            if (!touchUsed)
            {
                if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                {
                    if (Vector3.Distance(touchStartPosition, touch.position) < touchSlideHole)
                    {
                        if (Time.realtimeSinceStartup > touchTime + touchTapInterval)
                        {
                            touchUsed = true;
                            return Direction.tap;
                        }
                    }
                    else
                    {
                        touchUsed = true;
                        if (touch.position.x - touchStartPosition.x > 0)
                        {
                            return Direction.slideRight;
                        }
                        else
                        {
                            return Direction.slideLeft;
                        }
                    }                    
                }
                else if (touch.phase == TouchPhase.Ended)
                {
                    touchUsed = true;
                    return Direction.tap;
                }
            }
        }

        return Direction.none;
    }

    private void SlideAndShot()
    {
        var gesture = SlideAndShotGetTouch();
        if (gesture != Direction.none)
        {
            EventManager.RaiseEventGestureDetected(gesture);
        }
        
        if (gesture == Direction.slideRight)
        {
            peopleLineController.MoveLineToTheRight();
        }
        else if (gesture == Direction.slideLeft)
        {
            peopleLineController.MoveLineToTheLeft();
        }
        else if (gesture == Direction.tap && !IsPaused && IsGameStarted) // is tap
        {
	        Attack();
        }
    }

	private void Attack()
	{
		var touch = Input.GetTouch(0).position;
		foreach(IWeapon w in Weapons)
		{
			if (w.GetID()==ChosenWeaponID)
			{
				w.Attack(touch);
				break;
			}
		}
	}

    private void OnGameLogicsEnd()
    {
        IsGameStarted = false;
    }

	private void OnWeaponAssigned(int weaponID) {
		ChosenWeaponID = weaponID;
	}
}
