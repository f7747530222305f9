using UnityEngine;

/// <summary>
/// Persists across scene loads; PrintSth2 only logs the value it is given.
/// </summary>
public class StamScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void PrintSth2(bool temp)
	{
		print(temp);
	}
}
