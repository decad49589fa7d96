/*
 * On start, sets the required camera's depth texture mode to Depth, but only if it is currently
 * None.
 */
using UnityEngine;

[RequireComponent(typeof (Camera))]
public class EnableCameraDepthInForward : MonoBehaviour {



	// Use this for initialization
	void Start () {
  Set();
	}

    void Set()
    {
        if (GetComponent<Camera>().depthTextureMode == DepthTextureMode.None)
        { 
            GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth; 
        }
    }
}
