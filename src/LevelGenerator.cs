/*
 * Builds and checks a rope-linking puzzle on a grid of child objects, where grid number n is child
 * n of this object and the grid is five columns wide. Start reads the level's line from three text
 * assets. The generation data becomes ropes linked from point to point, the completion data is
 * drawn as target lines on TargetParent and then polled every three seconds, and the hints data
 * fills the static start, middle and end arrays. A level counts as cleared when every completion
 * pair is joined, either directly or through a straight chain of in-between points; the reward,
 * bulb sprites and completion panel follow. Hints cost 20 coins and work by reloading the scene
 * with the static hintsRequested flag set, after which CorrectStartPackage and CorrectEndPackage
 * check the player's drag against the current hint.
 */
using Firebase.Messaging;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelGenerator : MonoBehaviour
{
    /// <summary>
    /// Each line holds one level, picked by levelSelected, as comma-separated tokens of four
    /// digits: two for the first grid number and two for the second, so the token 0307 links grid 3
    /// to grid 7.
    /// </summary>
    public TextAsset LevelGenerationData;
    /// <summary>
    /// Same line and token layout as the generation data; each pair names two grid points that must
    /// end up linked for the level to count as cleared, and each pair is also drawn as a target
    /// line.
    /// </summary>
    public TextAsset LevelCompletionData;
    /// <summary>
    /// One line per level of six-digit tokens giving the start, middle and end grid numbers of one
    /// hint, so 000206 gives start 0, middle 2 and end 6.
    /// </summary>
    public TextAsset LevelHintsData;
    /// <summary>
    /// Filled by HandleHintsFileData with one entry per hint token and indexed by hintCounter;
    /// being static, the arrays outlive a scene reload.
    /// </summary>
    public static int[] hintStartPoint;
    public static int[] hintMidPoint;
    public static int[] hintEndPoint;
    /// <summary>
    /// Static so it survives the reload of the Main scene that RequestHints triggers; Start reads
    /// it to enter hint mode, and it is cleared on level completion and in LoadMenu.
    /// </summary>
    public static bool hintsRequested;
    public static bool isTutorial;
    /// <summary>
    /// Grid numbers of the hint now shown: myStartObject is its start, myEndObject its middle point
    /// (the one CorrectEndPackage expects) and myLastObject its end.
    /// </summary>
    int myStartObject;
    int myEndObject;
    int myLastObject;

    public GameObject ropePrefab;
    public GameObject SimpleLine;
    public GameObject handHint;
    public GameObject TargetParent;
    /// <summary>
    /// Materials picked at random for each new rope; the list must not be empty, see LineMaterials.
    /// </summary>
    public List<Material> lineMati = new List<Material>();
    public GameObject nextBtn;
    public GameObject prevBtn;
    public GameObject inAppPannel;
    public Text levelNumberText;
    public GameObject curtain;
    public GameObject LevelCompletionDB;
    public Text hintsText;
    public Text coinsText;
    public Sprite RopBulbSprite;
    private void Start()
    {


        if (isTutorial)
        {
            // The tutorial always plays index 0, whatever level was chosen before.
            EpisodeManager.levelSelected = 0;

        }
        // Shows how many hints the coins buy at 20 each, matching the price in RequestHints; for
        // example 55 coins show 2.
        hintsText.text = (PlayerPrefs.GetInt("Coins") / 20).ToString();
        levelNumberText.text = "Level : " + (EpisodeManager.levelSelected + 1);
        // LevelCleared holds the index of the furthest unlocked level, so the Next button is
        // hidden while that level is being played.
        if (EpisodeManager.levelSelected == PlayerPrefs.GetInt("LevelCleared"))
        {
            nextBtn.SetActive(false);
        }
        if (EpisodeManager.levelSelected == 0)
        {
            prevBtn.SetActive(false);
        }
        if (hintsRequested)
        {
            // Hint mode starts from a reload of this scene, so the curtain is skipped and the
            // first hint appears one second in.
            curtain.SetActive(false);
            Invoke("ShowHints", 1f);
        }
        // Only ReadFile moves on one line in the tutorial; the hints and target readers keep
        // levelSelected.
        ReadFile(LevelGenerationData);
        ReadHintsFile();
        // Target lines are drawn half a second in; the completion check first runs after three
        // seconds, then every three seconds until CheckCompletion cancels it.
        Invoke("ReadLevelCompletionFileForTarget", 0.5f);
        InvokeRepeating("ReadLevelCompletionFile", 3, 3);
    }


    #region LevelgenerationCode
    public void ReadFile(TextAsset ft)
    {

        //Read the text directly from the level generation asset
        string textFromReadedFile = ft.text;

        // Lines are split on line feed only; a carriage return left at the end of a line stays
        // inside its last token, but ReadLevelData reads just the first four characters, so it has
        // no effect.
        string[] lineSeparator = textFromReadedFile.Split('\n');

        // As The Tutorial is also started fromt the EPisode manager level 0 , so actual first level will start from 1
        //this will ensure that level generation should generate level 1 , but the completion will start from level 0
        int generationLine = EpisodeManager.levelSelected;
        if (isTutorial)
        {
            generationLine++;
        }
        print(generationLine + " -------");
        // Each comma-separated token is one link, processed in file order; later tokens see the
        // ropes built by earlier ones, which decides whether they reuse or nest.
        string[] lineSeperatorCommanSeperated = lineSeparator[generationLine].Split(',');

        for (int i = 0; i < lineSeperatorCommanSeperated.Length; i++)
        {
            ReadLevelData(lineSeperatorCommanSeperated[i]);
        }
    }

    private void ReadLevelData(string levelLine)
    {
        // Every token needs at least four characters, or Substring throws.
        string RopeFist = levelLine.Substring(0, 2);
        string RopeSecond = levelLine.Substring(2, 2);
        int firstRope = 0;
        int.TryParse(RopeFist, out firstRope);
        int SecondRope = 2;
        int.TryParse(RopeSecond, out SecondRope);

        
        // A grid child with no children is a bare pin; once a rope replaces it the slot has
        // children, so a later link at the same point reuses that rope instead of building
        // another.
        GameObject rope1;
        GameObject rope2;
        // Case 1 This is the case when the player first visit the level and all prefab and generated 
        if (transform.GetChild(firstRope).transform.childCount == 0)
        {
            rope1 = MakeRope(firstRope);
        }

        else
        {
            // An existing rope keeps a single outgoing link in weigth, so if this rope already has
            // one, the new link gets a rope nested under it at the same point.
            rope1 = transform.GetChild(firstRope).gameObject;

            if (rope1.GetComponent<Rope>().weigth != null)//check if it has the weigth inside 
            {
                rope1 = MakeNestedRope(rope1);
            }
        }

        if (transform.GetChild(SecondRope).transform.childCount == 0)
        {
            rope2 = MakeRope(SecondRope);
        }
        else
        {
            rope2 = transform.GetChild(SecondRope).gameObject;
            // Likewise a rope records only one incoming link in myWeighter, so an already-targeted
            // rope gets a nested rope to receive this link.
            if (rope2.GetComponent<Rope>().myWeighter != null)
            {
                print("Come Here");
                rope2 = MakeNestedRope(rope2);
            }
        }
        // By now both objects are ropes, either top-level ones in their grid slots or nested ones.
        HandleRopeGeneration(rope1, rope2);
    }

    /// <summary>
    /// Replaces the bare pin at a grid index with a new rope in the same sibling slot.
    /// </summary>
    public GameObject MakeRope(int gridNumber)
    {
        GameObject rope = Instantiate(ropePrefab);
        rope.GetComponent<LineRenderer>().material = LineMaterials();
        rope.transform.parent = transform;
        rope.transform.localPosition = transform.GetChild(gridNumber).transform.localPosition;
        // DestroyImmediate removes the pin at once, so SetSiblingIndex puts the rope back at index
        // gridNumber; with a deferred destroy the pin would still sit there and every later grid
        // number would be off by one while ReadFile keeps calling GetChild in the same frame.
        DestroyImmediate(transform.GetChild(gridNumber).gameObject);
        rope.transform.SetSiblingIndex(gridNumber);
        return rope;
    }

    /// <summary>
    /// A new rope nested under the first child of a rope, for an additional link at its pin.
    /// </summary>
    public GameObject MakeNestedRope(GameObject rope)
    {
        // The nested rope sits at zero local offset under the parent rope's first child, so it
        // shares the point's position without taking a grid slot; this needs the rope prefab to
        // have at least one child.
        GameObject _rope = Instantiate(ropePrefab);
        _rope.GetComponent<LineRenderer>().material = LineMaterials();
        _rope.transform.parent = rope.transform.GetChild(0).transform;
        _rope.transform.localPosition = Vector3.zero;
        return _rope;
    }

    private void HandleRopeGeneration(GameObject rope1, GameObject rope2)
    {
        // Links are stored in both directions: rope1 points to rope2's Weight and rope2 records
        // rope1's Weight, and ReadLevelData checks these fields to decide whether to nest. Only
        // rope1 builds the visible rope.
        rope1.GetComponent<Rope>().weigth = rope2.GetComponent<Weight>();
        rope2.GetComponent<Rope>().myWeighter = rope1.GetComponent<Weight>();
        

        rope1.GetComponent<Rope>().GenerateRope();
    }
    #endregion


    #region LevelCompetionCode
    public void ReadLevelCompletionFile()
    {

        //Read the text directly from the level completion asset
        string textFromReadedFile = LevelCompletionData.text;

        string[] lineSeparator = textFromReadedFile.Split('\n');
        // Runs every three seconds from Start, parsing the text again on each call.
        string[] lineSeperatorCommanSeperated = lineSeparator[EpisodeManager.levelSelected].Split(',');
        
        CheckCompletion(lineSeperatorCommanSeperated);
    }
    private void CheckCompletion(string[] levelCompletionStrings)
    {
        // Split always yields at least one token, so the loop runs at least once; the flag ends
        // true only if every pair passes, because the loop stops on the first failure.
        bool levelComplete = false;
        for (int i = 0; i < levelCompletionStrings.Length; i++)
        {
            string ObjectFirst = levelCompletionStrings[i].Substring(0, 2);
            string ObjectSecond = levelCompletionStrings[i].Substring(2, 2);
            int GridNumber1 = 0;
            int.TryParse(ObjectFirst, out GridNumber1);
            int GridNumber2 = 2;
            int.TryParse(ObjectSecond, out GridNumber2);

            //here we will find the link and validat wheather the player completed the levels or not.
            //if not, it will break the loop.
            //if yes, it will complete the level.
            levelComplete = GetGridValues(GridNumber1, GridNumber2);
            if (!levelComplete)
            {
                break;
            }
        }
        if (levelComplete)
        {
            // Stopping the repeat first means the reward below is given at most once per visit to
            // the level.
            CancelInvoke("ReadLevelCompletionFile");
            hintsRequested = false;
            if (isTutorial)
            {
                Invoke("LoadMenu", 0.5f);
            }
            else
            {
                LevelCompletionDB.transform.GetChild(3).GetComponent<Text>().text = (EpisodeManager.levelSelected + 1) + " Level Cleared";
                // Only the first clear of the furthest unlocked level advances LevelCleared and
                // pays 10 coins; replaying level 2 when LevelCleared is 5 skips this and only
                // shows the panel, whose child 3 must hold a Text.
                if (EpisodeManager.levelSelected >= PlayerPrefs.GetInt("LevelCleared"))
                {
                    PlayerPrefs.SetInt("LevelCleared", EpisodeManager.levelSelected + 1);
                    PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 10);
                    coinsText.text = "Coins: " + PlayerPrefs.GetInt("Coins").ToString();
                }
                GetRopBulbPointAndAcitveBulb();
            }
        }
    }
    void LoadMenu()
    {
        // These flags are static and would otherwise carry into the menu and the next level.
        hintsRequested = false;
        isTutorial = false;
        SceneManager.LoadScene("MainMenu");
    }
    public bool GetGridValues(int number1, int number2)
    {
        bool isLinkCpmplete = true;

        // Grid number n is child n of this object, so the children's order must match the level
        // data numbering.
        // A point with no children has no rope built, so it cannot be part of any link.
        if (transform.GetChild(number1).childCount == 0 || transform.GetChild(number2).childCount == 0)
        {
            isLinkCpmplete = false;

        }
        if (isLinkCpmplete)
        {//code to get the two grids are linked or not 
            // ArrayList.Contains compares with Equals, so these lists match only when they hold
            // boxed int grid numbers.
            ArrayList list1 = transform.GetChild(number1).GetComponent<Rope>().GetRopeLinks();
            ArrayList list2 = transform.GetChild(number2).GetComponent<Rope>().GetRopeLinks();

            // A direct link counts only when each rope lists the other.
            if (list1.Contains(number2) && list2.Contains(number1))
            {
                isLinkCpmplete = true;
            }
            else
            {
                // Otherwise the points may still be joined through a straight chain of points
                // between them; for example grids 0 and 2 pass if 0 links to 1 and 1 links to 2.
                isLinkCpmplete = CanSubChildsCombineToMakeLine(number1, number2);
            }


        }
        return isLinkCpmplete;
    }
    public bool CanSubChildsCombineToMakeLine(int number1, int number2)
    {
        bool isLinkCpmplete = false;
        // Every in-between point lies strictly between the two ends, so each recursive call covers
        // a shorter span and the recursion ends; adjacent or non-aligned points give an empty list
        // and the result false.
        ArrayList subChildAL = FindSubChilds(number1, number2);
        if (subChildAL.Count > 0)
        {
            for (int j = 0; j < subChildAL.Count; j++)
            {
                int subChildNumber = (int)subChildAL[j];
                // Each in-between point is tried in turn: the first end must link to it and it to the
                // second end, recursing over the points between. The first match stops the search.
                isLinkCpmplete = GetGridValues(number1, subChildNumber) && GetGridValues(subChildNumber, number2);
                if (isLinkCpmplete)
                {
                    break;
                }

            }

        }
        return isLinkCpmplete;
    }
    public void ReadLevelCompletionFileForTarget()
    {

        //Read the text directly from the level completion asset
        string textFromReadedFile = LevelCompletionData.text;

        string[] lineSeparator = textFromReadedFile.Split('\n');
        string[] lineSeperatorCommanSeperated = lineSeparator[EpisodeManager.levelSelected].Split(',');
        
        // Draws the completion pairs as the shape the player must build; positions come from
        // TargetParent's children, so their order must follow the same grid numbering.
        for (int i = 0; i < lineSeperatorCommanSeperated.Length; i++)
        {
            ReadData(lineSeperatorCommanSeperated[i]);
        }
    }
    public void ReadData(string levelLine)
    {
        string RopeFist = levelLine.Substring(0, 2);
        string RopeSecond = levelLine.Substring(2, 2);
        int firstRope = 0;
        int.TryParse(RopeFist, out firstRope);
        int SecondRope = 2;
        int.TryParse(RopeSecond, out SecondRope);

        GameObject rope1 = TargetParent.transform.GetChild(firstRope).gameObject;
        GameObject rope2 = TargetParent.transform.GetChild(SecondRope).gameObject;
        HandleRopeGenerationForTarget(rope1, rope2);
    }

    private void HandleRopeGenerationForTarget(GameObject rope1, GameObject rope2)
    {
        // Each line is a new unparented instance with only its two end points set, at the world
        // positions of the two target points.
        GameObject line = Instantiate(SimpleLine);
        line.GetComponent<LineRenderer>().SetPosition(0, rope1.transform.position);
        line.GetComponent<LineRenderer>().SetPosition(1, rope2.transform.position);
    }

    #endregion
    #region  HintsSystem
    public void ReadHintsFile()
    {

        //Read the text directly from the hints asset
        string textFromReadedFile = LevelHintsData.text;

        string[] lineSeparator = textFromReadedFile.Split('\n');

        print(EpisodeManager.levelSelected + " ---- EpisodeManager.lhint");
        string[] lineSeperatorCommanSeperated = lineSeparator[EpisodeManager.levelSelected].Split(',');


        // HandleHintsFileData reads six characters from every token, so each token on the hint
        // line must be at least that long.
        HandleHintsFileData(lineSeperatorCommanSeperated);
    }
    public static int hintCounter = -1;

    public void HandleHintsFileData(string[] hintsData)
    {
        // The arrays are rebuilt on each call with one entry per token, so the hint count always
        // equals the token count.
        hintStartPoint = new int[hintsData.Length];
        hintMidPoint = new int[hintsData.Length];
        hintEndPoint = new int[hintsData.Length];
        for (int i = 0; i < hintsData.Length; i++)
        {
            string RopeFist = hintsData[i].Substring(0, 2);
            string RopeSecond = hintsData[i].Substring(2, 2);
            string RopeThird = hintsData[i].Substring(4, 2);
            int firstRope = 0;
            int.TryParse(RopeFist, out firstRope);
            int SecondRope = 2;
            int.TryParse(RopeSecond, out SecondRope);
            int ThirdRope = 3;
            int.TryParse(RopeThird, out ThirdRope);

            hintStartPoint[i] = firstRope;
            hintMidPoint[i] = SecondRope;
            hintEndPoint[i] = ThirdRope;
        }

        // -1 means no hint is shown yet; ShowHints adds one before reading, so its first call uses
        // entry 0.
        hintCounter = -1;
    }
    public void ShowHints()
    {

        // Each call moves on to the next hint in file order; ShowHintWait chains these calls with
        // a half-second pause.
        hintCounter += 1;
        hintsRequested = true;
        // The hand starts halfway between the hint's start and end points and is given the middle
        // point as its end position; with start grid 0 and end grid 10 it starts midway between
        // those two objects.
        Vector3 startPackage = (transform.GetChild(hintStartPoint[hintCounter]).transform.position + transform.GetChild(hintEndPoint[hintCounter]).transform.position) / 2;
        myStartObject = hintStartPoint[hintCounter];
        myEndObject = hintMidPoint[hintCounter];
        myLastObject = hintEndPoint[hintCounter];
        Debug.Log(myStartObject + "     " + myEndObject + "      " + hintEndPoint[hintCounter]);
        handHint.GetComponent<HandHintControllor>().startPos = startPackage;
        handHint.transform.position = startPackage;
        handHint.GetComponent<HandHintControllor>().endPos = transform.GetChild(hintMidPoint[hintCounter]).transform.position;
        handHint.SetActive(true);
    }

    public void RequestHints()
    {
        // No coins are taken while a hint session is already running.
        if (!hintsRequested)
        {
            if (PlayerPrefs.GetInt("Coins") >= 20)
            {
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - 20);
                hintsRequested = true;
                // Reloading Main reruns Start with hintsRequested still set, which rebuilds the
                // level from its data and shows the first hint.
                SceneManager.LoadScene("Main");
            }
            else
            {
                // Too few coins opens the purchase panel instead.
                inAppPannel.SetActive(true);
            }
        }
    }

    public void ShowHintWait()
    {
        handHint.SetActive(false);
        // Hiding the hand first leaves a half-second gap before the next hint appears.
        Invoke("ShowHints", 0.5f);
    }
    public void StopHints()
    {
        handHint.SetActive(false);
    }

    #endregion

    #region Validation
    public bool CorrectStartPackage(GameObject testObj)
    {

        //GRID CHECK
        if (testObj.transform.childCount == 0)
        {
            // A bare pin is matched by its sibling index, which equals its grid number; a rope is
            // matched by GetCustomSiblingIndex instead and must also hold an outgoing link to the
            // hint's end point.
            if (testObj.transform.GetSiblingIndex() == myStartObject)
            {
                return true;
            }
        }//package check
        else if (testObj.GetComponent<Rope>().GetCustomSiblingIndex() == myStartObject && testObj.GetComponent<Rope>().weigth != null)
        {
            //uper check
            if (testObj.GetComponent<Rope>().weigth.gameObject == transform.GetChild(myLastObject).gameObject)
            {
                Debug.Log("***************uPPER hINT");
                return true;
            }
            //lower
            Debug.Log("-------------Lower hint");
            // The link may also end on a rope nested under the end point's first child, so each of
            // that child's children is compared too.
            for (int i = 0; i < transform.GetChild(myLastObject).transform.GetChild(0).childCount; i++)
            {
                if (testObj.GetComponent<Rope>().weigth.gameObject == transform.GetChild(myLastObject).transform.GetChild(0).transform.GetChild(i).gameObject)
                {
                    Debug.Log("Found the Missing Link");
                    return true;
                }
            }

        }


        //GRID CHECK
        if (testObj.transform.childCount == 0)
        {
            // Second pass with start and end swapped, so a pin at the end point, or a rope there
            // linked back to the start, also passes.
            if (testObj.transform.GetSiblingIndex() == myLastObject)
            {
                return true ;
            }
        }//package check
        else if (testObj.GetComponent<Rope>().GetCustomSiblingIndex() == myLastObject && testObj.GetComponent<Rope>().weigth != null)
        {
            //uper check
            if (testObj.GetComponent<Rope>().weigth.gameObject == transform.GetChild(myStartObject).gameObject)
            {
                Debug.Log("***************uPPER hINT");
                return true;
            }
            //lower
            Debug.Log("-------------Lower hint"+myStartObject);
            for (int i = 0; i < transform.GetChild(myStartObject).transform.GetChild(0).childCount; i++)
            {
                
                if (testObj.GetComponent<Rope>().weigth.gameObject == transform.GetChild(myStartObject).transform.GetChild(0).transform.GetChild(i).gameObject)
                {
                    Debug.Log("Found the Missing Link");
                    return true;
                }
            }

        }


        // Reached only when neither end of the hint matches.
        Debug.Log("********* Wrong Start");
        return false;
    }
    public bool CorrectEndPackage(GameObject testObj)
    {

        if (testObj.transform.childCount == 0)
        {
            // Only the hint's middle point is accepted as the drop target, as a pin by sibling
            // index or as a rope by GetCustomSiblingIndex; no existing link is required.
            if (testObj.transform.GetSiblingIndex() == myEndObject)
            {
                return true;
            }
        }
        else if (testObj.GetComponent<Rope>().GetCustomSiblingIndex() == myEndObject)
        {
            return true;
        }


        Debug.Log("********* Wrong End");
        return false;
    }
    /// <summary>
    /// this function will find all the grids in between the two grids, if sibling indexs are provided
    /// </summary>
    /// <param name="number1"></param>
    /// <param name="number2"></param>
    /// <returns></returns>
    public static ArrayList FindSubChilds(int number1, int number2)
    {
        // Grid numbers map onto a grid five columns wide, with row = n / 5 and column = n % 5, so
        // 13 is row 2, column 3.
        ArrayList indexes = new ArrayList();
        int row1, row2, col1, col2 = 0;
        row1 = number1 / 5;
        col1 = number1 % 5;
        row2 = number2 / 5;
        col2 = number2 % 5;


        ArrayList RowInBetween = new ArrayList();
        ArrayList ColInBetween = new ArrayList();
        if (row1 == row2)
        {

            // Same row: the columns strictly between the two, in ascending order whatever the
            // argument order; equal or adjacent points give none.
            int _colStart;
            int _colEnd;
            if (col1 > col2)
            {
                _colEnd = col1;
                _colStart = col2 + 1;
            }
            else
            {
                _colEnd = col2;
                _colStart = col1 + 1;
            }
            Debug.Log(_colStart + "     " + _colEnd);
            for (int i = _colStart; i < _colEnd; i++)
            {
                ColInBetween.Add(i);
                RowInBetween.Add(row1);
                int newGridNumber = 5 * row1 + i;
                indexes.Add(newGridNumber);
            }

        }
        else if (col1 == col2)
        {

            // Same column: the rows strictly between, ascending, so 3 and 18 give 8 and 13.
            int _rowStart;
            int _rowEnd;
            if (row1 > row2)
            {
                _rowEnd = row1;
                _rowStart = row2 + 1;
            }
            else
            {
                _rowEnd = row2;
                _rowStart = row1 + 1;
            }
            for (int i = _rowStart; i < _rowEnd; i++)
            {
                RowInBetween.Add(i);
                ColInBetween.Add(col1);
                int newGridNumber = 5 * i + col1;
                indexes.Add(newGridNumber);
            }
        }
        else if (Mathf.Abs(row1 - row2) == Mathf.Abs(col1 - col2))
        {

            // Equal row and column distances mean a diagonal, walked from number1 toward number2,
            // so 4 and 16 give 8 and then 12.
            int diagonalCount = Mathf.Abs(row1 - row2);
            int rowFactor = 0;
            int colFactor = 0;
            if (row1 - row2 > 0)
            {
                rowFactor = -1;
            }
            else
            {
                rowFactor = 1;
            }
            if (col1 - col2 > 0)
            {
                colFactor = -1;
            }
            else
            {
                colFactor = 1;
            }
            for (int i = 0; i < diagonalCount - 1; i++)
            {
                row1 += rowFactor;
                RowInBetween.Add(row1);
                col1 += colFactor;
                ColInBetween.Add(col1);
                int newGridNumber = 5 * row1 + col1;
                indexes.Add(newGridNumber);
            }
        }

        // Points that share no row, column or diagonal, such as 0 and 7, give an empty list.
        return indexes;
    }
    /// <summary>
    /// this function will find all the grids in between the two grids, if sibling indexs are provided
    /// Here this method is as similar to the above functions as the ArrayList will return the gris indexes as well as the  grid Start indexes and end indexes;
    /// </summary>
    /// <param name="number1"></param>
    /// <param name="number2"></param>
    /// <returns></returns>
    public static ArrayList FindSubChildsWithParents(int number1, int number2)
    {
        // Same in-between search as FindSubChilds, with the two end points appended after the
        // in-between points when any were found.
        ArrayList indexes = new ArrayList();
        int row1, row2, col1, col2 = 0;
        row1 = number1 / 5;
        col1 = number1 % 5;
        row2 = number2 / 5;
        col2 = number2 % 5;


        ArrayList RowInBetween = new ArrayList();
        ArrayList ColInBetween = new ArrayList();
        if (row1 == row2)
        {

            int _colStart;
            int _colEnd;
            if (col1 > col2)
            {
                _colEnd = col1;
                _colStart = col2 + 1;
            }
            else
            {
                _colEnd = col2;
                _colStart = col1 + 1;
            }
            Debug.Log(_colStart + "     " + _colEnd);
            for (int i = _colStart; i < _colEnd; i++)
            {
                ColInBetween.Add(i);
                RowInBetween.Add(row1);
                int newGridNumber = 5 * row1 + i;
                indexes.Add(newGridNumber);
            }

        }
        else if (col1 == col2)
        {

            int _rowStart;
            int _rowEnd;
            if (row1 > row2)
            {
                _rowEnd = row1;
                _rowStart = row2 + 1;
            }
            else
            {
                _rowEnd = row2;
                _rowStart = row1 + 1;
            }
            for (int i = _rowStart; i < _rowEnd; i++)
            {
                RowInBetween.Add(i);
                ColInBetween.Add(col1);
                int newGridNumber = 5 * i + col1;
                indexes.Add(newGridNumber);
            }
        }
        else if (Mathf.Abs(row1 - row2) == Mathf.Abs(col1 - col2))
        {

            int diagonalCount = Mathf.Abs(row1 - row2);
            int rowFactor = 0;
            int colFactor = 0;
            if (row1 - row2 > 0)
            {
                rowFactor = -1;
            }
            else
            {
                rowFactor = 1;
            }
            if (col1 - col2 > 0)
            {
                colFactor = -1;
            }
            else
            {
                colFactor = 1;
            }
            for (int i = 0; i < diagonalCount - 1; i++)
            {
                row1 += rowFactor;
                RowInBetween.Add(row1);
                col1 += colFactor;
                ColInBetween.Add(col1);
                int newGridNumber = 5 * row1 + col1;
                indexes.Add(newGridNumber);
            }
        }

        if (indexes.Count > 0)
        {
            // For example 0 and 2 return 1, 0, 2, while a pair with nothing between stays empty,
            // without its ends.
            indexes.Add(number1);
            indexes.Add(number2);
        }
        return indexes;
    }


    #endregion


    #region RopeMaterialSelector
    /// <summary>
    /// this function is added to have different ropeColors
    /// we are creating different variations in the single line rope of the ppackages
    /// this next function is optional but razed quality of the design
    /// </summary>
    public Material LineMaterials()
    {
        // The integer Random.Range excludes its upper bound, so any index from 0 to Count - 1 can
        // come up; the list needs at least one material.
        return lineMati[UnityEngine.Random.Range(0, lineMati.Count)];
    }
    public void GetRopBulbPointAndAcitveBulb()
    {
        if (transform.childCount > 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                // Only direct children named Rope(Clone) get the new sprite, so nested ropes,
                // which sit deeper, keep theirs; each matching child needs a SpriteRenderer.
                if (transform.GetChild(i).gameObject.name == "Rope(Clone)")
                {
                    transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = RopBulbSprite;
                }
            }
        }
        // The completion panel appears two seconds after the sprites change.
        Invoke("CompleteLevelDBInvoke", 2f);
    }
    void CompleteLevelDBInvoke()
    {
        LevelCompletionDB.SetActive(true);
    }
    #endregion
}
