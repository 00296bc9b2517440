/*
 * Keeps a splash object alive across scene loads. After splashTimer seconds it adds a fade overlay
 * and loads the main menu scene asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class next : MonoBehaviour {

	public bool canshowLogs;
	public static next splashInstance;
	public float splashTimer;
    
    /*
     * This is default main menu name in some Games
     *  Please Replace with what you have in your game
     */
	public string mainMenuName = "01 menu";

	void Start()
	{
		DontDestroyOnLoad(gameObject);
		splashInstance=this;
		AppController.PutOffLogs=canshowLogs;
        
		Invoke("Fun",splashTimer);
	}

	void Fun()
	{
		LoadNextScene (mainMenuName);
	}

	/// <summary>
	/// Needs splashInstance from Start, since the coroutine runs on that surviving object. The fade
	/// prefab is placed under the object named Canvas.
	/// </summary>
	public static void LoadNextScene(string name)
	{
		// The string form of StartCoroutine passes one object argument, so the name is wrapped in
		// an array.
		object[] parms  = new object[1]{ name};
		var obj = Instantiate(Resources.Load<GameObject>("Fadein"));
		obj.transform.SetParent(GameObject.Find("Canvas").transform);
		obj.transform.localPosition=Vector3.zero;
		splashInstance.StartCoroutine("LoadYourAsyncScene",parms);
	}
	IEnumerator LoadYourAsyncScene(object[] parms)
	{
		string name =parms[0].ToString();
		AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(name);
		while (!asyncLoad.isDone)
		{
			yield return null;
		}
    
		GetComponent<SpriteRenderer> ().enabled = false;
	}
}
