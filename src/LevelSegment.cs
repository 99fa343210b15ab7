using UnityEngine;

public class LevelSegment : MonoBehaviour
{
	public bool transitionSegment;
	public GameObject coin;
	
	[HideInInspector] public bool combined; // is this segment combined?
	[HideInInspector] public bool initialized; // is this segment initialized (extra added gameobjects excluded, such as combined mesh, or lighting) or was it modified just in the beginning

	public int length = 30; // length of segment. Multiples of 30 look best

	GameObject obstaclesRoot; // to enable later
	GameObject coinsObject; // to populate coins
	GameObject botsObject; // to populate bots
	
	/// <summary>
	/// Segments start hidden the first time; the initialized flag stops repeat hiding when a
	/// segment is copied from an already initialized one.
	/// </summary>
	void Awake()
	{
		if (!initialized)
		{
			initialized = true;
			gameObject.SetActive(false);
		}
		
		CombineMesh();
	}

	/// <summary>
	/// Child lookups by exact name are cached, so renaming the Bots, Coins or Obstacles children
	/// silently skips that population step.
	/// </summary>
	void OnEnable()
	{
		if (botsObject == null)
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				if (transform.GetChild(i).name == "Bots")
				{
					botsObject = transform.GetChild(i).gameObject;
					botsObject.SetActive(true);
					break;
				}
			}
		}


		if (coinsObject == null)
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				if (transform.GetChild(i).name == "Coins")
				{
					coinsObject = transform.GetChild(i).gameObject;
					coinsObject.SetActive(true);
					break;
				}
			}
		}


		if (obstaclesRoot == null)
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				if (transform.GetChild(i).name == "Obstacles")
				{
					obstaclesRoot = transform.GetChild(i).gameObject;
					break;
				}
			}
		}
		
		
		// switch OFF all bots
		if (botsObject != null)
		{
			for (int i = 0; i < botsObject.transform.childCount; i++)
			{
				botsObject.transform.GetChild(i).gameObject.SetActive(false);
			}
		}

		// switch OFF all coins
		if (coinsObject != null)
		{
			for (int i = 0; i < coinsObject.transform.childCount; i++)
			{
				coinsObject.transform.GetChild(i).gameObject.SetActive(false);
			}
		}

		// choose random bot
		if (botsObject != null && botsObject.transform.childCount > 0)
		{
			int rand = Random.Range(0, botsObject.transform.childCount);
			botsObject.transform.GetChild(rand).gameObject.SetActive(true);
		}
		

		// choose random coin setup
		if (coinsObject != null && coinsObject.transform.childCount > 0 && !GameController.instance.BossFight)
		{
			int rand = Random.Range(0, coinsObject.transform.childCount);
			coinsObject.transform.GetChild(rand).gameObject.SetActive(true);
			
			for (int i = 0; i < coinsObject.transform.GetChild(rand).childCount; i++)
			{
				Vector3 pos = coinsObject.transform.GetChild(rand).transform.GetChild(i).position;
				
				// Pooled coins may come back scaled or rotated, so the transform is reset before
				// showing them.
				GameObject coinToSpawn = ObjectPooler.instance.GetPooledObject(coin);
				coinToSpawn.transform.position = pos;
				coinToSpawn.transform.rotation = Quaternion.identity;
				coinToSpawn.transform.localScale = Vector3.one;
			
				coinToSpawn.SetActive(true);
			}
			
		}
		
		// enable obstacles for this segment (they will be populated by random by themselves later)
		if (obstaclesRoot != null)
		{
			for (int i = 0; i < obstaclesRoot.transform.childCount; i++)
			{
				obstaclesRoot.transform.GetChild(i).gameObject.SetActive(true);
			}
		}
	}

	public void CombineMesh()
	{
		// The combined flag makes mesh combining run once per segment even if Awake runs again.
		if (!combined)
		{
			CombineChildren[] children = GetComponentsInChildren<CombineChildren>();
		
			foreach (var combine in children)
			{
				combine.Combine();
			}

			combined = true;
		}
	}
}
