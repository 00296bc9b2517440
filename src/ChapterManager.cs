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

	/// <summary>
	/// The tutorial runs in Main with the hints on; LevelGenerator clears both flags when it ends.
	/// </summary>
	public void StartTutorial()
	{
		LevelGenerator.isTutorial = true;
		LevelGenerator.hintsRequested = true;
		SceneManager.LoadScene ("Main");
	}

	public void GoBack(int number)
	{
		// Loads by build index, not name.
		SceneManager.LoadScene (number);
	}
}
