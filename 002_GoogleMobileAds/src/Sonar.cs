using UnityEngine;

public class Sonar : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Takes no arguments and is private, as expected of an animation event handler.
	/// </summary>
	private void KillMe()
	{
		Destroy(gameObject);
	}
}
