using UnityEngine;

/// <summary>
/// One pull on LevelManager's undo stack: the rope that was pulled, the pin its line ran to
/// before, and the rope made at the pin it was pulled onto.
/// </summary>
public class Move
{
    public GameObject OldPoint;
    public GameObject OldPointWeight;
    public GameObject NewPoint;
}
