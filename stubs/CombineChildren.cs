// Plain stand-in for Unity's Standard Assets mesh combiner (CombineChildren): a renderer piece;
// there are no meshes to merge, so combining does nothing.
using UnityEngine;

public class CombineChildren : MonoBehaviour
{
	public void Combine()
	{
	}
}
