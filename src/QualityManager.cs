/*
 * Keeps one instance alive across scene loads and destroys any later copy. On first creation it
 * records the native screen size and sets the target frame rate to 120.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class QualityManager : MonoBehaviour
{
    public static QualityManager Instance;

    private int nativeScreenWidth;
    private int nativeScreenHeight;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
            // Runs once, for the surviving instance only.
            Initialize();
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    private void Initialize()
    {
        nativeScreenWidth = Screen.width;
        nativeScreenHeight = Screen.height;

        Application.targetFrameRate = 120;
    }

    private void OnEnable()
    {
    }

    private void Update()
    {

    }
}
