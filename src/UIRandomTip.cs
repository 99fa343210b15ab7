/*
 * Each time it is enabled, puts a tip from GetRandomTip into the Text on this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRandomTip : MonoBehaviour {

    void OnEnable()
    {
        GetComponent<Text>().text = PlayerDataHelper.instance.GetRandomTip();
    }
}
