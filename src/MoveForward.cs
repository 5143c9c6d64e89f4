using UnityEngine;

public class MoveForward : MonoBehaviour
{
    public float speed;
    public Vector3 direction;

    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // Translate works in local space, so direction turns with the object.
        transform.Translate(direction * speed * Time.deltaTime);
    }
}
