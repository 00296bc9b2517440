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
        Transform grid = IsNested() ? transform.parent.parent.parent : transform.parent;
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
