using UnityEngine;

public class Sinemove : MonoBehaviour
{
    [SerializeField] private float speed;

    private float yOffset;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Position is overwritten every frame. x and z stay at 0, and y swings between -speed and
        // speed with a period of about 6.28 s.
        yOffset = Mathf.Sin(Time.time) * speed;

        transform.position = new Vector3(0, yOffset, 0);
    }
}
