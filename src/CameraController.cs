using UnityEngine;

public class CameraController : MonoBehaviour
{
    [SerializeField] private Transform player;
    private Vector3 startPosition;
    [SerializeField]private float baseSpeed;
    private float highestpos;
    // Start is called before the first frame update
    void Start()
    {

        if(player == null)
        {
            Debug.Log("Need to assign player");
        }

        // Only x and z are kept from the start position; y is set every frame.
        startPosition = transform.position;

    }

    // Update is called once per frame
    void Update()
    {
        if(player == null)
        {
            CameraShake();
            return;
        }

        // The camera follows the player only downward; otherwise it sinks by baseSpeed units per
        // second, so with a positive baseSpeed it never rises.
        if(player.position.y < transform.position.y)
        {

            transform.position = new Vector3(startPosition.x, player.position.y, startPosition.z);

        }
        else
        {
   

            transform.position = new Vector3(startPosition.x, transform.position.y - Time.deltaTime*baseSpeed, startPosition.z);
        }
    }

    /// <summary>
    /// Each frame a random sideways offset within 0.1 units around the start x; height and z stay.
    /// </summary>
    private void CameraShake()
    {
        transform.position = new Vector3(startPosition.x + Random.Range(-0.1f, 0.1f), transform.position.y, startPosition.z);
    }
}
