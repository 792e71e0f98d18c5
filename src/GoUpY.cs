using UnityEngine;

public class GoUpY : MonoBehaviour
{
    public float speed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves along local up by speed units per second; a negative speed sinks.
        transform.Translate(Vector3.up * speed * Time.deltaTime);
    }
}
