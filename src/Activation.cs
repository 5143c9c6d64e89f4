/*
 * Starts this object's dialogue and speech bubble when the object named "Player" enters its
 * trigger, and puts the player in the "diag" state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Activation : MonoBehaviour
{
    private void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.name == "Player")
        {
            GetComponent<DialogueMaster>().enabled = true;
            GetComponent<DialogueMaster>().active = true;
            GetComponent<SpeechBubbleRenderer>().enabled = true;
            col.gameObject.GetComponent<PlayerController>().state = "diag";
            // Removing only this component makes the trigger fire once.
            Destroy(this);
        }
    }
}
