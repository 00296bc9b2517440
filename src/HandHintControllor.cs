using UnityEngine;
using UnityEngine.UI;

public class HandHintControllor : MonoBehaviour {

    public Vector3 startPos, endPos;
    public float timer;


    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        // Lerps from the current position, so the hand eases toward endPos over 50 frames and then
        // snaps back.
        if (timer < 1f)
        {
            transform.position = Vector3.Lerp(transform.position, endPos, timer);
            // The step is per frame, not per second, so speed depends on frame rate.
            timer += 0.02f; 
        }
        else {
            transform.position = startPos;
            timer = 0;
        }
    }


   
}
