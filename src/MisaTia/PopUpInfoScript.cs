/*
 * Switches one pop-up between two states: a waiting state, with the loader panel shown and no
 * close button, and an info state, with a message and a confirm-and-close button. Hiding
 * deactivates the whole object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MisaTia
{
    public class PopUpInfoScript : MonoBehaviour
    {
        public GameObject LoaderPanel;
        public GameObject ConfirmAndCloseButton;
        public Text InfoText;

        public void ShowLoadingPopUp()
        {
            gameObject.SetActive(true);
            LoaderPanel.SetActive(true);
            ConfirmAndCloseButton.SetActive(false);
            InfoText.text = "Please wait...";
        }

        public void ShowInfoPopUp(string info)
        {
            gameObject.SetActive(true);
            LoaderPanel.SetActive(false);
            ConfirmAndCloseButton.SetActive(true);
            InfoText.text = info;
        }

        public void HidePopUp()
        {
            gameObject.SetActive(false);
        }
    }
}
