using UnityEngine;

public class SimpleMoveScript : MonoBehaviour
{
    [SerializeField] private float[] speedRange;

    private float speed;

    [SerializeField] private Vector2 moveDirection;

    // Start is called before the first frame update
    void Start()
    {
        // With two or more entries the speed is random between the first two. One entry is used as
        // it is; an empty array throws.
        if (speedRange.Length > 1)
        {
            speed = Random.Range(speedRange[0], speedRange[1]);

        }
        else
        {
            speed = speedRange[0];
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Translate uses local space, so moveDirection turns with the object.
        transform.Translate(moveDirection * speed * Time.deltaTime);
    }
}
