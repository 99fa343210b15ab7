/*
 * On start, activates the child of weaponsObject whose index equals the current weapon id and
 * deactivates the rest. An id outside the child range leaves every child hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponBoostBonus : MonoBehaviour
{
    public GameObject weaponsObject;

    void Start()
    {
        for (int i = 0; i < weaponsObject.transform.childCount; i++)
        {
            if (i == PlayerDataHelper.instance.GetCurrentWeaponId)
            {
                weaponsObject.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                weaponsObject.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

}
