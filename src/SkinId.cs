/*
 * Stores an integer skin id on a button's GameObject.
 */
using UnityEngine;

public class SkinId : MonoBehaviour
{
    public int ButtonSkinId { get; set; }
}
