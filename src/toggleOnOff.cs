/*
 * Each click flips both the toggle graphic and the accept button's interactability, keeping their
 * starting pairing.
 */
using UnityEngine;
using UnityEngine.UI;

public class toggleOnOff : MonoBehaviour 
{

	public bool isAgeToggle;
	public static bool isAgeToggled,isPrivacyToggled;
    public GameObject myToggle;
	public Button accepted;

	public void ToggleClicked()
	{
		myToggle.SetActive (!myToggle.activeSelf);
		accepted.interactable = !accepted.interactable;
	}
}
