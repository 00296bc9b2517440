/*
 * Runs a level laid out as child points on a 5-wide grid. It tests whether the segments between
 * two pairs of child points cross, and whether grid indices lie on one row, column or diagonal. It
 * also records moves on a static stack and undoes the newest one by restoring its old rope links.
 * Button handlers reload or switch scenes and flip the static sound and music flags. A spring
 * easing function interpolates floats and vectors. The static fields outlive scene loads, but
 * Start gives each new instance an empty move stack.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public GameObject weightPrefab;
    public GameObject SettingsPannel;
    public GameObject inAppPannel;

    /// <summary>
    /// Static, so the undo history survives scene loads; AddNewMove pushes onto it and
    /// GetPreviousMove pops the newest move.
    /// </summary>
    public static Stack<Move> allMovesmade = new Stack<Move>();
    /// <summary>
    /// Static like isSound, so the choice persists across scenes; this class only sets it, while
    /// isSound also gates the click sound here.
    /// </summary>
    public static bool isMusic = true;
    public static bool isSound = true;

    public Sprite onImage;
    public Sprite offImage;
    // Use this for initialization
    void Start()
    {
        // Replaces any stack left over from an earlier scene, so undo never reaches moves from a
        // previous level.
        allMovesmade = new Stack<Move>();
    }
    /// <summary>
    /// codes for intersection between two line
    /// </summary>
    public bool CanDrawLine(int point1, int point2, int point3, int point4)
    {
        Vector2 intersection = Vector2.zero;
        // Takes each point's world position by sibling index and drops z; an index outside the
        // child count makes GetChild throw.
        Vector2 a1 = new Vector2(transform.GetChild(point1).position.x, transform.GetChild(point1).position.y);
        Vector2 a2 = new Vector2(transform.GetChild(point2).position.x, transform.GetChild(point2).position.y);
        Vector2 b1 = new Vector2(transform.GetChild(point3).position.x, transform.GetChild(point3).position.y);
        Vector2 b2 = new Vector2(transform.GetChild(point4).position.x, transform.GetChild(point4).position.y);

        // A shared endpoint returns false before any geometry is tested, so two segments meeting
        // at a point are never reported as crossing.
        if (point1 == point3 || point1 == point4 || point2 == point3 || point2 == point4)//if any point commons from two lines then return false
        {
            return false;
        }

        // Only the bool is returned; the computed intersection point is discarded.
        return Math2d.LineSegmentsIntersection(a1, a2, b1, b2, out intersection);
    }

    /// <summary>
    /// segeregates if childnumber number1 , number2 , number 3 lies on same line
    /// </summary>

    public static bool AreChildsInSameLine(int number1, int number2, int number3)//for 3 lines
    {
        int rowNumber1 = 0;
        int columnNumber1 = 0;
        int rowNumber2 = 0;
        int columnNumber2 = 0;
        int rowNumber3 = 0;
        int columnNumber3 = 0;

        // Indices map row-major onto 5 columns, e.g. 12 gives row 2, column 2 and 7 gives row 1,
        // column 2.
        rowNumber1 = number1 / 5;
        columnNumber1 = number1 % 5;
        rowNumber2 = number2 / 5;
        columnNumber2 = number2 % 5;
        rowNumber3 = number3 / 5;
        columnNumber3 = number3 % 5;

        if (rowNumber1 == rowNumber2 && rowNumber1 == rowNumber3)//row
        {
            return true;
        }

        if (columnNumber1 == columnNumber2 && columnNumber1 == columnNumber3)//columns
        {
            return true;
        }

        // All three pairs must satisfy |row difference| == |column difference|. For example, 0, 6,
        // 12 gives rows 0,1,2 and columns 0,1,2, and the anti-diagonal 4, 8, 12 gives columns
        // 4,3,2; both return true.
        if (Mathf.Abs(rowNumber1 - rowNumber2) == Mathf.Abs(columnNumber1 - columnNumber2) && Mathf.Abs(rowNumber1 - rowNumber3) == Mathf.Abs(columnNumber1 - columnNumber3) && Mathf.Abs(rowNumber2 - rowNumber3) == Mathf.Abs(columnNumber2 - columnNumber3))//diagnols
        {
            return true;
        }


        return false;
    }

    /// <summary>
    /// The two-index form returns true for any pair sharing a row, column or diagonal. For example,
    /// 0 and 18 (row 3, column 3) are on the diagonal. Each branch logs which case matched.
    /// </summary>
    public static bool AreChildsInSameLine(int number1, int number2)//for 2 lines
    {

        int rowNumber1 = 0;
        int columnNumber1 = 0;
        int rowNumber2 = 0;
        int columnNumber2 = 0;


        rowNumber1 = number1 / 5;
        columnNumber1 = number1 % 5;
        rowNumber2 = number2 / 5;
        columnNumber2 = number2 % 5;
        Debug.Log(rowNumber1 + "    " + columnNumber1 + "    " + rowNumber2 + "    " + columnNumber2 + "     ");
        if (rowNumber1 == rowNumber2)//row
        {
            Debug.Log("Same Rowsss");
            return true;
        }

        if (columnNumber1 == columnNumber2)//columns
        {
            Debug.Log("Same Coloumns");
            return true;
        }

        if (Mathf.Abs(rowNumber1 - rowNumber2) == Mathf.Abs(columnNumber1 - columnNumber2))//diagnols
        {
            Debug.Log("Diagonals or Anti Diagonals");
            return true;
        }


        return false;
    }

    /// <summary>
    /// add all valid move in stack PREVIOUS MOVE
    /// </summary>
    public static void AddNewMove(Move newMove)
    {
        allMovesmade.Push(newMove);
    }

    /// <summary>
    /// handles the undo operation
    /// </summary>
    public void GetPreviousMove()
    {
        // Undo is ignored during the tutorial or while hints are requested; otherwise the click
        // plays even when there is nothing left to undo.
        if (!LevelGenerator.isTutorial && !LevelGenerator.hintsRequested)
        {
            if (isSound)
            {
                GetComponent<AudioSource>().Play();
            }

            // With no recorded move there is nothing to undo.
            if (allMovesmade.Count == 0)
            {
                return;
            }
            // Pops the most recent move only; each call undoes exactly one step.
            Move move = allMovesmade.Pop();

            // When NewPoint has no grandparent, a fresh weightPrefab is placed under this
            // transform at the same local position and sibling index. Child indices used by
            // CanDrawLine then still point to a point after NewPoint is destroyed.
            if (move.NewPoint.transform.parent.parent == null)//caz in this case there is no previous links(old point is initially on default). So there is no links for this point first wala scene
            {
                GameObject go = Instantiate(weightPrefab);
                go.transform.parent = transform;
                go.transform.localPosition = move.NewPoint.transform.localPosition;
                go.transform.SetSiblingIndex(move.NewPoint.transform.GetSiblingIndex());
            }
            // Reconnects both directions: OldPoint's Rope gets OldPointWeight's Weight, and
            // OldPointWeight's Rope gets OldPoint's Weight.
            move.OldPoint.GetComponent<Rope>().weigth = move.OldPointWeight.GetComponent<Weight>();
            move.OldPointWeight.GetComponent<Rope>().myWeighter = move.OldPoint.GetComponent<Weight>();

            // The line is repositioned from the restored link before the extra links are
            // destroyed.
            move.OldPoint.GetComponent<Rope>().SetLinePosition();
            move.OldPoint.GetComponent<Rope>().DestroyAllLinks();
            //remove all links
            DestroyImmediate(move.NewPoint);
        }
    }

    /// <summary>
    /// restart the levels
    /// </summary>
    public void RestartNewLevel()
    {
        if (!LevelGenerator.isTutorial && !LevelGenerator.hintsRequested)
        {
            if (isSound)
            {
                GetComponent<AudioSource>().Play();
            }
            // Reloads Main without changing EpisodeManager.levelSelected, unlike GoBack and
            // LoadNextLevel.
            SceneManager.LoadScene("Main");
        }
    }

    /// <summary>
    /// go back one level
    /// </summary>
    public void GoBack()
    {
        if (!LevelGenerator.isTutorial && !LevelGenerator.hintsRequested)
        {
            if (isSound)
            {
                GetComponent<AudioSource>().Play();
            }
            // Decrements the level index and then reloads Main.
            EpisodeManager.levelSelected--;
            SceneManager.LoadScene("Main");
        }
    }

    /// <summary>
    /// return to mainmenu
    /// </summary>
    public void GotoMainMenu()
    {
        // Unlike the other navigation handlers, this one is not blocked by the tutorial or hint
        // state.
        if (isSound)
        {
            GetComponent<AudioSource>().Play();
        }
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// sound BUTTON
    /// </summary>
    public void SoundManager()
    {
        // Acts on whichever UI object the EventSystem reports as selected, so the handler must be
        // called from a button click on an object with Image and RectTransform.
        GameObject go = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
        if (isSound)//if already playing sound
        {
            isSound = false;
            go.GetComponent<Image>().sprite = offImage;
            // Turning off slides the button 50 units left, and turning on slides it 50 right, so
            // repeated clicks alternate between two positions.
            go.GetComponent<RectTransform>().anchoredPosition = new Vector2(go.GetComponent<RectTransform>().anchoredPosition.x - 50, go.GetComponent<RectTransform>().anchoredPosition.y);

        }
        else//if not playing sound
        {
            isSound = true;
            go.GetComponent<Image>().sprite = onImage;
            go.GetComponent<RectTransform>().anchoredPosition = new Vector2(go.GetComponent<RectTransform>().anchoredPosition.x + 50, go.GetComponent<RectTransform>().anchoredPosition.y);
        }
    }

    /// <summary>
    /// music Button
    /// </summary>
    public void MusicManager()
    {
        // Mirrors SoundManager but flips isMusic instead, with the same sprites and 50-unit slide.
        GameObject go = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;

        if (isMusic)//if already playing music
        {
            isMusic = false;
            go.GetComponent<Image>().sprite = offImage;
            go.GetComponent<RectTransform>().anchoredPosition = new Vector2(go.GetComponent<RectTransform>().anchoredPosition.x - 50, go.GetComponent<RectTransform>().anchoredPosition.y);

        }
        else//if not playing music
        {
            isMusic = true;

            go.GetComponent<Image>().sprite = onImage;
            go.GetComponent<RectTransform>().anchoredPosition = new Vector2(go.GetComponent<RectTransform>().anchoredPosition.x + 50, go.GetComponent<RectTransform>().anchoredPosition.y);
        }
    }

    /// <summary>
    /// SETTINGS BUTTON
    /// </summary>
    public void HandleSettingsPannel(bool value)
    {
        // Shows or hides the settings panel according to the bool passed by the caller.
        SettingsPannel.SetActive(value);
    }

    /// <summary>
    /// INAPPBUTTON
    /// </summary>
    public void HandleInAppPannelPannel(bool value)
    {
        // Shows or hides the in-app panel in the same way.
        inAppPannel.SetActive(value);
    }

    /// <summary>
    /// LOAD NEXT LEVEL
    /// </summary>
    public void LoadNextLevel()
    {
        if (!LevelGenerator.isTutorial && !LevelGenerator.hintsRequested)
        {
            {
                if (isSound)
                {
                    GetComponent<AudioSource>().Play();
                }

                // Increments the level index and then reloads Main.
                EpisodeManager.levelSelected++;
                SceneManager.LoadScene("Main");
            }
        }
    }


    #region SPRING ANIMATION
    /// <summary>
    /// spring animation float
    /// </summary>
    public static float Spring(float from, float to, float time)
    {
        // Clamping keeps time in [0,1], so the curve starts exactly at from and ends exactly at
        // to.
        time = Mathf.Clamp01(time);
        // At t=0 the expression is 0, and at t=1 the (1-t) terms vanish, leaving 1. In between it
        // overshoots: at t=0.5 it is about (sin(0.805)·0.218 + 0.5)·1.6 ≈ 1.05, so a 0 to 10
        // spring reads about 10.5.
        time = (Mathf.Sin(time * Mathf.PI * (0.2f + 2.5f * time * time * time)) * Mathf.Pow(1f - time, 2.2f) + time) * (1f + (1.2f * (1f - time)));
        return from + (to - from) * time;
    }
    /// <summary>
    /// spring animation vector3
    /// </summary>
    public static Vector3 Spring(Vector3 from, Vector3 to, float time)
    {
        // Each axis uses the same time, so all components overshoot and settle together.
        return new Vector3(Spring(from.x, to.x, time), Spring(from.y, to.y, time), Spring(from.z, to.z, time));
    }

    #endregion
}
