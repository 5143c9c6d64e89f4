/*
 * Records a respawn point on the player's Death component when the player enters this trigger, and
 * lights the checkpoint by enabling the Light on its first child and swapping its second child's
 * material.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
    public float gizmoRadius = 1;

    public Vector3 respawn;
    private Material On;
    private Light shine;

    void Start()
    {
        On = Resources.Load<Material>("CheckPoint/On");
        shine = transform.GetChild(0).GetComponent<Light>();
        shine.enabled = false;
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.name == "Player")
        {
            col.gameObject.GetComponent<Death>().resetPoint = transform.position + respawn;
            shine.enabled = true;
            transform.GetChild(1).GetComponent<Renderer>().material = On;
        }
    }
    void OnDrawGizmosSelected()
    {
        // Drawn at the respawn point, not at the checkpoint itself.
        Gizmos.DrawWireSphere(transform.position + respawn, gizmoRadius);
    }
}
