/*
 * Destroys its GameObject after frames Update calls. Outside play mode Start has not run, so gizmo
 * stays true and OnDrawGizmos counts draw passes instead, removing the object with
 * DestroyImmediate.
 */
using UnityEngine;

public class FrameDelete : MonoBehaviour 
{

    int frameNum;
    public int frames;
    bool gizmo = true;
	// Use this for initialization
	void Start ()
    {
        gizmo = false;

    }

    // Update is called once per frame

    void Update ()
    {
        frameNum += 1;
        if(frameNum >= frames)
            Destroy(this.gameObject);
    }

    void OnDrawGizmos()
    {
        if (gizmo)
        {
            frameNum += 1;
            if (frameNum >= frames)
                DestroyImmediate(this.gameObject);
        }
    }

}
