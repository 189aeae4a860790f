/*
 * Loops a loading indicator. The image's fill climbs from empty to full and back in 0.01 steps,
 * and can be mirrored at each full point, while the text's alpha fades in and out the same way.
 * Each enable resets the fill and starts whichever loops are switched on; disabling stops them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LoaderAnimationScript : MonoBehaviour
{
    [Header("LoaderImage")]
    public bool AnimateImage;

    public Image LoaderImage;

    public float ImageAnimSeconds;

    public bool FlipAtTheEnd;

    [Header("LoaderText")]
    public bool AnimateText;

    public Text LoaderText;

    public float TextAnimSeconds;

    private WaitForSeconds imageWFS;

    private WaitForSeconds textWFS;

    private Color tmpColor;

    private Coroutine animateImageCoroutine;

    private Coroutine animateTextCoroutine;


    private void OnEnable()
    {
        LoaderImage.fillAmount = 0;
        // The waits are cached here, so changes to the seconds fields only take effect on the next
        // enable. A sweep of about 100 steps at 0.01 seconds each takes roughly one second.
        imageWFS = new WaitForSeconds(ImageAnimSeconds);
        textWFS = new WaitForSeconds(TextAnimSeconds);

        if (AnimateImage)
        {
            animateImageCoroutine = StartCoroutine(CoroutineAnimateImage());
        }

        if (AnimateText)
        {
            // Text alpha is not reset, so after a re-enable the fade resumes from whatever alpha
            // the text had.
            animateTextCoroutine = StartCoroutine(CoroutineAnimateText());
        }
    }


    private void OnDisable()
    {
        StopAllCoroutines();
    }

    private IEnumerator CoroutineAnimateImage()
    {
        while (true)
        {
            while (LoaderImage.fillAmount < 1f)
            {
                yield return imageWFS;
                LoaderImage.fillAmount += 0.01f;
            }

            // Flip image
            if (FlipAtTheEnd)
            {
                // Negating the x scale at each full point mirrors the image, so orientation
                // alternates from one cycle to the next.
                LoaderImage.transform.localScale = new Vector3(-LoaderImage.transform.localScale.x, LoaderImage.transform.localScale.y, LoaderImage.transform.localScale.z);
            }


            while (LoaderImage.fillAmount > 0f)
            {
                yield return imageWFS;
                LoaderImage.fillAmount -= 0.01f;
            }
        }
    }

    private IEnumerator CoroutineAnimateText()
    {
        while (true)
        {
            while (LoaderText.color.a < 1)
            {
                yield return textWFS;
                tmpColor = LoaderText.color;
                LoaderText.color = new Color(tmpColor.r, tmpColor.g, tmpColor.b, tmpColor.a + 0.01f);
            }

            while (LoaderText.color.a > 0)
            {
                yield return textWFS;
                tmpColor = LoaderText.color;
                LoaderText.color = new Color(tmpColor.r, tmpColor.g, tmpColor.b, tmpColor.a - 0.01f);
            }
        }
    }
}
