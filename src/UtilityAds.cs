/*
 * Static helpers for touch and mouse hit tests on 2D colliders, plus showing an interstitial and
 * setting screen orientation. Hit tests turn screen points into world points through Camera.main
 * and ask Physics2D what lies there. The static fields are shared scratch values, so each call
 * overwrites what the previous call left.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UtilityAds : MonoBehaviour{

	public static bool isRewardAd=false;
	public static bool showNoNet=false;
	public static bool AdMobShowed=false;
    #region Data Members
    static bool status=false;
	static TouchPhase touchPhase;
    static Vector2 positionVector2;
    static Vector2 vector2D_getPositonVector2;
	public static int lastScene;
	public static int shapeNum,ColorNum;
    #endregion

    #region static Function Members
    /// <summary>
    /// True only in the frame when exactly one touch begins over the collider. It compares against
    /// the single collider OverlapPoint returns, so another collider at the same point gives false.
    /// </summary>
    public static bool isClicked_2D(Collider2D collider2D)
    {
        status = false;
        if (Input.touchCount == 1)
        {

            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                positionVector2 = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                status = (collider2D == Physics2D.OverlapPoint(positionVector2));
            }
        }
     return status;
    }

    /// <summary>
    /// Same test as isClicked_2D, but for the frame in which the single touch ends.
    /// </summary>
    public static bool isClickedUp_2D(Collider2D collider2D)
    {
        status = false;
        if (Input.touchCount == 1)
        {

            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                positionVector2 = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                status = (collider2D == Physics2D.OverlapPoint(positionVector2));
            }
        }
        return status;
    }

    /// <summary>
    /// Uses the mouse position with no touch check, so it can report true on any frame.
    /// </summary>
    public static bool isCollided_Fast(Collider2D collider2D)
    {
      positionVector2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
      return (collider2D == Physics2D.OverlapPoint(positionVector2));
    }

    public static TouchPhase getTouched_Phase2D(int touchedIndex)
    {
        touchPhase = Input.GetTouch(touchedIndex).phase;
        return touchPhase;
    }

    public static bool isTouched()
    {
        return Input.touchCount == 1;
    }

    public static Vector2 getWorldPositionVector2()
    {
        positionVector2 = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
        return positionVector2;
    }

    /// <summary>
    /// Keeps the last single-touch position between calls. With no touch or several touches it
    /// returns that old value, or zero before any touch.
    /// </summary>
    public static Vector2 getPositionVector2()
    { 
        if (Input.touchCount == 1)
        {
            Vector3 worldPosition=Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            vector2D_getPositonVector2.x = worldPosition.x;
            vector2D_getPositonVector2.y = worldPosition.y;
        }
        return vector2D_getPositonVector2;
    }



    /// <summary>
    /// Unlike the single-result tests, this checks every collider at the point, so overlapping
    /// colliders don't hide the target.
    /// </summary>
    public static bool is2dColliderFound_underWorldPositionVector2D(Vector2 pPosition, Collider2D pCollider2D)
    {
        status = false;
        Collider2D[] hitColliders = Physics2D.OverlapPointAll(pPosition);
        for (int i = 0; i < hitColliders.Length; i++)
        {
            if (hitColliders[i] == pCollider2D)
            {
                status = true;
                break;
            }

        }
        return status;
     }

	//Ads Control
	public static void ShowAds(){
		CrossPromotion.cp.ShowInterstitial ();
	}
    #endregion

    public static string potrait="potrait";
	public static string landscape="landscape";
	/// <summary>
	/// Only the two strings above change orientation; any other value just keeps the screen awake.
	/// The two aspects are 9:16 and 16:9.
	/// </summary>
	public static void MobileSettings(string ScreenOrientationType)
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		if (ScreenOrientationType == potrait) {
			Screen.orientation = ScreenOrientation.Portrait;
			Camera.main.aspect = 0.5625f;
		}
		if (ScreenOrientationType == landscape) {
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			Camera.main.aspect = 1.7777778f;
		}
	}
}
