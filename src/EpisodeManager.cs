/*
 * Builds the level-select screen for the chosen chapter and starts a level. Start turns the saved
 * cleared count into a count for this chapter. It then sets the chapter's title image and progress
 * text, and marks each level button as replayable, current or locked through its child objects.
 * SelectLevel stores both the chapter's own level number and its overall index, then loads the
 * game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EpisodeManager : MonoBehaviour 
{

	public static int levelSelected;
	public static int localLevelSelected;

	public Sprite playBtnImage, rePlayBtnImage;
	public Sprite[] allMainImages;

	public GameObject mainTitle, levelScrollParent;

	void Start()
	{
		// LevelCleared counts levels over all chapters, 60 each; a missing key reads 0, so only the
		// first level is playable.
		int levelsCleared = PlayerPrefs.GetInt ("LevelCleared") - ChapterManager.chapterSelected * 60;

		mainTitle.GetComponent<Image> ().sprite = allMainImages [ChapterManager.chapterSelected];
		mainTitle.transform.GetChild (0).GetComponent <Text>().text = "Level "+ levelsCleared +"/60";

		for (int i = 0; i < levelScrollParent.transform.childCount; i++)
		{
			levelScrollParent.transform.GetChild (i).transform.GetChild (0).GetComponent<Text> ().text = "Level " + (i + 1);
			levelScrollParent.transform.GetChild (i).transform.GetChild (0).GetComponent<Text> ().fontSize = 32;

			// With chapter 1 and LevelCleared 65, levelsCleared is 5: buttons 0 to 4 get the
			// replay sprite, button 5 hides only child 1, and buttons 6 onward hide children 1 and
			// 2.
			if (i > levelsCleared) {
				levelScrollParent.transform.GetChild (i).transform.GetChild (1).gameObject.SetActive (false);
				levelScrollParent.transform.GetChild (i).transform.GetChild (2).gameObject.SetActive (false);
			} else if (i == levelsCleared) {

				levelScrollParent.transform.GetChild (i).transform.GetChild (1).gameObject.SetActive (false);
			} else {
				
				levelScrollParent.transform.GetChild (i).transform.GetChild (2).gameObject.GetComponent<Image> ().sprite = rePlayBtnImage;
			}
		}
	}


	public void SelectLevel(int levelNumber)
	{
		levelSelected = levelNumber;
		localLevelSelected = levelNumber;

		// Chapter 2 and level 3 give levelSelected 123 and localLevelSelected 3.
		levelSelected += ChapterManager.chapterSelected * 60;

		SceneManager.LoadScene ("Main");
	}


	public void GoBack(int number)
	{
		SceneManager.LoadScene (number);
	}
}
