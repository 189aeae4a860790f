/*
 * Shows UserData.Currency in a TextMeshPro label, refreshing it at Start and on each
 * currency-added event.
 */
using DG.Tweening;
using UnityEngine;
using TMPro;

public class CurrencyUpdater : MonoBehaviour
{
    private TextMeshProUGUI text;

    private void Awake()
    {
        text = GetComponent<TextMeshProUGUI>();
            
        EventManager.SubscribeToEventCurrencyAdded(UpdateCurrency);
    }

    private void Start()
    {
        UpdateCurrency();
    }
    
    private void OnDestroy()
    {
        EventManager.UnsubscribeFromEventCurrencyAdded(UpdateCurrency);
    }

    public void UpdateCurrency()
    {
        // Tweens to the new number over one second, scrambling with digits.
        text.DOText(UserData.Currency.ToString(), 1, true, ScrambleMode.Numerals);
    }
}
