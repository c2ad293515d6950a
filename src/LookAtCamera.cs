/*
 * In the editor's gizmo pass, stores the camera that is currently rendering on the first call and
 * turns this object toward it on later calls.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour {
	Transform targetCamera ;
	
	// Update is called once per frame
	void Update () {


	}

    void OnDrawGizmos()
    {
        if (targetCamera != null)
        {
			transform.LookAt(targetCamera.position);
        }
        else
        {
            targetCamera = Camera.current.transform;
        }
    }
}
