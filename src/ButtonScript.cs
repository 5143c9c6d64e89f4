using UnityEngine;

/// <summary>
/// Swaps sprites by hover and click state; the click sprite only applies to buttons whose type is
/// not 0.
/// </summary>
public class ButtonScript : MonoBehaviour
{
    SpriteRenderer spr;
    public Sprite off;
    public Sprite selected;
    public Sprite on;

    public bool hover;
    public bool clicked;
    public int type;

    // Start is called before the first frame update
    void Start()
    {
        spr = GetComponent<SpriteRenderer>();
        // The sprite set in the scene becomes the off sprite, overwriting whatever was assigned to
        // the off field.
        off = spr.sprite;
    }

    // Update is called once per frame
    void Update()
    {
        if(hover)
        {
            spr.sprite = selected;
        }
        else
        {
            spr.sprite = off;
        }

        // Runs after the hover check, so a clicked button of nonzero type shows the on sprite even
        // while hovered.
        if(type != 0 && clicked)
        {
            spr.sprite = on;
        }
    }
}
