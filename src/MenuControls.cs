/*
 * Turns a menu axis and a button into menu actions. A push past 0.8 either way moves the selection
 * once, and the stick must return inside that range before it can move again.
 */
using UnityEngine;

public class MenuControls : MonoBehaviour
{
    public string leftRight;
    public string click;

    public float axis;

    bool left;
    bool right;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        axis = Input.GetAxis(leftRight);

        if(Input.GetAxis(leftRight) < -0.8)
        {
            if (!left)
            {
                MenuHandler.LeftMove();
                left = true;
            }
        }
        else
        {
            left = false;
        }

        if (Input.GetAxis(leftRight) > 0.8)
        {
            if (!right)
            {
                MenuHandler.RightMove();
                right = true;
            }
        }
        else
        {
            right = false;
        }

        // The click button activates the selected entry through MenuHandler.
        if(Input.GetButtonDown(click))
        {
            MenuHandler.Click();
            print("Click");
        }
    }
}
