using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gets the localized price from the store and sets it to text component.
/// </summary>
[RequireComponent(typeof(Text))]
public class CrystalsPrice : MonoBehaviour
{
    [SerializeField]
    int quantity;

    /// <summary>
    /// Keeps the text set in the editor when the store gives no localized price yet.
    /// </summary>
    void OnEnable()
    {
        string localizedPrice = InAppPurchasing.GetLocalizedPriceForCrystals(quantity);

        if (System.String.IsNullOrEmpty(localizedPrice) == false)
        {
            GetComponent<Text>().text = localizedPrice;
        }
    }
}
