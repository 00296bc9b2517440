using UnityEngine;

using UnityEngine.SceneManagement;


public class ChapterManager : MonoBehaviour {

	/// <summary>
	/// Read by EpisodeManager after the scene change, so it must be set before loading.
	/// </summary>
	public static int chapterSelected;

	public void SelectChapter(int chapterNumber)
	{
		chapterSelected = chapterNumber;
		SceneManager.LoadScene ("Episodes");
	}

	public void GoBack(int number)
	{
		// Loads by build index, not name.
		SceneManager.LoadScene (number);
	}
}
