using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pin of the grid that holds a rope. Its line runs to the pin of weigth; myWeighter is the rope
/// whose line runs here. Ropes for extra links at the same pin are nested under child 0.
/// </summary>
public class Rope : MonoBehaviour
{
    public Weight weigth;
    public Weight myWeighter;

    // One touch grabs one rope: the first whose line the touch began on.
    static Rope grabbed;

    /// <summary>
    /// The player's move: a single touch that begins on this rope's line grabs the rope, and when
    /// it ends over another pin of the grid the rope is pulled onto that pin. While hints are
    /// requested only the hinted rope and pin are taken.
    /// </summary>
    void Update()
    {
        if (!UtilityAds.isTouched())
        {
            return;
        }
        Vector2 touch = UtilityAds.getWorldPositionVector2();
        if (UtilityAds.getTouched_Phase2D(0) == TouchPhase.Began && grabbed == null && weigth != null
            && UtilityAds.is2dColliderFound_underWorldPositionVector2D(touch, GetComponent<EdgeCollider2D>())
            && (!LevelGenerator.hintsRequested || Grid().GetComponent<LevelGenerator>().CorrectStartPackage(gameObject)))
        {
            grabbed = this;
        }
        else if (UtilityAds.getTouched_Phase2D(0) == TouchPhase.Ended && grabbed == this)
        {
            grabbed = null;
            PullOnto(touch);
        }
    }

    /// <summary>
    /// The line A -> C becomes A -> B -> C, where B is the pin under the point, other than A and C;
    /// the move is recorded for undo.
    /// </summary>
    void PullOnto(Vector2 point)
    {
        Transform grid = Grid();
        LevelGenerator generator = grid.GetComponent<LevelGenerator>();
        for (int i = 0; i < grid.childCount; i++)
        {
            GameObject pin = grid.GetChild(i).gameObject;
            if (i == GetCustomSiblingIndex() || i == weigth.GetComponent<Rope>().GetCustomSiblingIndex()
                || !UtilityAds.is2dColliderFound_underWorldPositionVector2D(point, pin.GetComponent<CircleCollider2D>()))
            {
                continue;
            }
            if (LevelGenerator.hintsRequested && !generator.CorrectEndPackage(pin))
            {
                return;
            }
            Rope newRope = (pin.transform.childCount == 0 ? generator.MakeRope(i) : generator.MakeNestedRope(pin)).GetComponent<Rope>();
            LevelManager.AddNewMove(new Move { OldPoint = gameObject, OldPointWeight = weigth.gameObject, NewPoint = newRope.gameObject });
            newRope.weigth = weigth;
            weigth.GetComponent<Rope>().myWeighter = newRope.GetComponent<Weight>();
            weigth = newRope.GetComponent<Weight>();
            newRope.myWeighter = GetComponent<Weight>();
            SetLinePosition();
            newRope.GenerateRope();
            if (LevelGenerator.hintsRequested && LevelGenerator.hintCounter < LevelGenerator.hintStartPoint.Length - 1)
            {
                generator.ShowHintWait();
            }
            else if (LevelGenerator.hintsRequested)
            {
                generator.StopHints();
            }
            return;
        }
    }

    /// <summary>
    /// draws the new rope from this pin to its weigth
    /// </summary>
    public void GenerateRope()
    {
        SetLinePosition();
    }

    /// <summary>
    /// redraws the line and its edge collider after weigth changed
    /// </summary>
    public void SetLinePosition()
    {
        GetComponent<LineRenderer>().SetPosition(0, transform.position);
        GetComponent<LineRenderer>().SetPosition(1, weigth.transform.position);
        GetComponent<EdgeCollider2D>().points = new Vector2[] { Vector2.zero, weigth.transform.position - transform.position };
    }

    // A nested rope's parent is child 0 of a rope at the top of the grid; the grid root has no parent.
    bool IsNested()
    {
        return transform.parent.parent != null;
    }

    Transform Grid()
    {
        return IsNested() ? transform.parent.parent.parent : transform.parent;
    }

    /// <summary>
    /// the grid index of the pin that this rope stands on
    /// </summary>
    public int GetCustomSiblingIndex()
    {
        return IsNested() ? transform.parent.parent.GetSiblingIndex() : transform.GetSiblingIndex();
    }

    /// <summary>
    /// This rope and the ropes nested under its child 0.
    /// </summary>
    List<Rope> PinRopes()
    {
        List<Rope> ropes = new List<Rope> { this };
        for (int i = 0; i < transform.GetChild(0).childCount; i++)
        {
            ropes.Add(transform.GetChild(0).GetChild(i).GetComponent<Rope>());
        }
        return ropes;
    }

    /// <summary>
    /// the grid indexes that this pin links to, through every rope at the pin
    /// </summary>
    public ArrayList GetRopeLinks()
    {
        ArrayList links = new ArrayList();
        foreach (Rope rope in PinRopes())
        {
            if (rope.weigth != null)
            {
                links.Add(rope.weigth.GetComponent<Rope>().GetCustomSiblingIndex());
            }
            if (rope.myWeighter != null)
            {
                links.Add(rope.myWeighter.GetComponent<Rope>().GetCustomSiblingIndex());
            }
        }
        return links;
    }

    /// <summary>
    /// clears the links that other ropes of the grid still hold to this rope but that this rope no
    /// longer holds
    /// </summary>
    public void DestroyAllLinks()
    {
        Transform grid = Grid();
        Weight myWeight = GetComponent<Weight>();
        for (int i = 0; i < grid.childCount; i++)
        {
            if (grid.GetChild(i).childCount == 0)
            {
                continue;
            }
            foreach (Rope rope in grid.GetChild(i).GetComponent<Rope>().PinRopes())
            {
                if (rope.myWeighter == myWeight && weigth != rope.GetComponent<Weight>())
                {
                    rope.myWeighter = null;
                }
                if (rope.weigth == myWeight && myWeighter != rope.GetComponent<Weight>())
                {
                    rope.weigth = null;
                }
            }
        }
    }
}
