using UnityEngine;

public class AppController : MonoBehaviour
{
	/// <summary>
	/// Static flags that live for the whole app session.
	/// </summary>
	public static bool chartBoostMainMenu=false;
	public static int inAppCoinsAdded;
	public static bool PutOffLogs;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
