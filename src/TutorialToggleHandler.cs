using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The toggle shows "play tutorial", which is the opposite of PassedTutorial.
/// </summary>
public class TutorialToggleHandler : MonoBehaviour
{
    private Toggle m_Toggle;

    private void Start()
    {
        m_Toggle = GetComponent<Toggle>();
        // The listener is added before isOn is set, so the initial assignment also saves the value
        // back.
        m_Toggle.onValueChanged.AddListener(delegate { ToggleValueChanged(m_Toggle); });

        m_Toggle.isOn = !UserData.PassedTutorial;
    }

    // User presses toggle to decide if he wants to play the tutorial or not
    private void ToggleValueChanged(Toggle change)
    {
        UserData.SetPassedTutorial(!m_Toggle.isOn);
    }
}
