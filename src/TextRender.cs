using UnityEngine;

public class TextRender : MonoBehaviour
{
    public string text;
    public int fontSize;

    public float x;
    public float y;
    public Font myFont;
    public Color32 color;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnGUI()
    {
        GUIStyle ft = new GUIStyle();
        ft.font = myFont;
        ft.normal.textColor = color;
        ft.fontSize = fontSize;

        // The label is placed at the object's world x and y plus the offsets, used as GUI screen
        // coordinates where y grows downward.
        GUI.Label(new Rect(transform.position.x + x, transform.position.y + y, 10, 10), text, ft);
    }
}
