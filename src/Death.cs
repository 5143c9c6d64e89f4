/*
 * Respawns the player after a fall. When the player's sprite is off screen, nothing lies below to
 * cast a shadow, the player is airborne and the player is below the camera's bottom edge, a timer
 * runs; after time seconds the player returns to the starting position.
 */
using UnityEngine;

public class Death : MonoBehaviour
{
    public float time = 3;

    public Vector3 resetPoint;

    public float timer;

    public bool ded;

    PlayerController pl;

    // Start is called before the first frame update
    void Start()
    {
        resetPoint = transform.position;
        pl = GetComponent<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
        // While the sprite is visible, ded keeps its last value.
        if(!transform.GetChild(1).GetChild(0).gameObject.GetComponent<SpriteRenderer>().isVisible)
        {
            if(!GetComponent<Shadow>().drawShadow && !GetComponent<PlayerController>().canJump && Camera.main.GetComponent<CameraScript>().bottom > transform.position.y)
            {
                ded = true;
            }
            else
            {
                ded = false;
                timer = 0;
            }
        }

        if (ded)
        {
            DeathAnim();
        }
    }

    void DeathAnim()
    {
        timer += Time.deltaTime;

        if(timer >= time)
        {
            resetPlayer();
        }
    }

    void resetPlayer()
    {
        ded = false;
        timer = 0;

        transform.position = resetPoint;
        gameObject.GetComponent<Rigidbody>().velocity = new Vector3();
        gameObject.GetComponent<PlayerController>().addForce = new Vector3();

        DirectionCheck col = GetComponent<DirectionCheck>();

        // Contacts left over from the fall spot are dropped and all four directions reopened, so
        // walls there do not block movement after the teleport.
        col.contacts1.Clear();
        col.contacts2.Clear();
        col.contacts3.Clear();
        col.contacts4.Clear();

        for (int i = 0; i < pl.Directions.Count; i++)
        {
            pl.Directions[i] = true;
        } 
    }
}
