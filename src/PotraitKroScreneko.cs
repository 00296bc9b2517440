using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PotraitKroScreneko : MonoBehaviour {

    public bool isConsent;
    public GameObject consentObj;
    public GameObject consentNext;

	// Use this for initialization
	void OnEnable() {
        // An unset "Accepted" pref reads as 0, so a first launch always shows the consent screen.
        if (isConsent) {
            if (PlayerPrefs.GetInt("Accepted") == 0) {
                consentObj.SetActive(true);
            }
            else {
                consentObj.SetActive(false);
                consentNext.SetActive(true);
                // Waits one second before loading the splash scene.
                Invoke("test", 1);
            }

        }
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.targetFrameRate = 60;
		// Sets the camera aspect from the reduced screen ratio, e.g. 1080x1920 gives 0.5625.
		Vector2 ratio = AspectRatio.GetAspectRatio (Screen.width, Screen.height);
		Camera.main.aspect =  (ratio.x / ratio.y);

	}

    /// <summary>
    /// The consent screen's accept button: saves the consent and goes on as a later start does.
    /// </summary>
    public void AcceptConsent() {
        PlayerPrefs.SetInt("Accepted", 1);
        OnEnable();
    }

    void test() {
        SceneManager.LoadScene("P-Splash");
    }
	
}
