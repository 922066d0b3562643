/*
 * Rocks its transform each frame with sine waves of Time.time: rotations of up to 15 degrees about
 * each axis and a vertical bob of 0.1 units. It overwrites the local rotation and position each
 * frame.
 */
using UnityEngine;

public class RaftMovement : MonoBehaviour
{
	private Vector3 wavyRotation;
	private Vector3 wavyPosition;
    void Start()
    {
        
    }

    void Update()
    {
	    wavyRotation = new Vector3(
		    Mathf.Sin(Time.time * 2) * 15,
		    Mathf.Sin(Time.time + .56f) * 10,
		    Mathf.Sin(Time.time * 3 + .89f) * 15
		    );
	    wavyPosition = new Vector3(
		    0,
		    Mathf.Sin(Time.time * 3 + .56f) * 0.1f,
		    0
		    );
	    this.transform.localEulerAngles = wavyRotation;
	    this.transform.localPosition = wavyPosition;
    }
}
