/*
 * Animates a UI Text to a new message, or back to the text it held on Awake, each over one second
 * with DOTween.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BorderTextTyper : MonoBehaviour
{
    private Text text;
    private string initText;
    
    private void Awake()
    {
        text = GetComponent<Text>();

        initText = text.text;
    }

    public void TypeText(string message)
    {
        text.DOText(message, 1);
    }
    
    public void SetInitText()
    {
        text.DOText(initText, 1);
    }
}
