/*
 * Opens the inspector-set URL through Application.OpenURL.
 */
using UnityEngine;

namespace MisaTia
{
    public class OpenLink : MonoBehaviour
    {
        public string URL;

        public void OpenURL()
        {
            Application.OpenURL(URL);
        }
    }

}
