/*
 * Sets this object's texture tiling from its scale. y uses the average of the y and z scale, so
 * scale (4, 2, 2) with both material sizes 2 gives tiling (2, 1).
 */
using UnityEngine;

//mr wrappin
public class Wrappin : MonoBehaviour
{
    public float xSurf;
    public float materialXSize;
    public float ySurf;
    public float materialYSize;
    public Material mat;
    public Sprite spr;

    void Start()
    {
        mat = GetComponent<Renderer>().material;
        xSurf = transform.localScale.x;
        ySurf = (transform.localScale.z + transform.localScale.y)/2;
        mat.mainTextureScale = new Vector2(xSurf/materialXSize, ySurf/materialYSize); 
    }

    void Update()
    {
        
    }
}
