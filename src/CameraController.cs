using UnityEngine;

public class CameraController : MonoBehaviour
{
    [SerializeField] private Transform player;
    private Vector3 thisVector3;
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
        thisVector3 = transform.position;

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

            transform.position = new Vector3(thisVector3.x, player.position.y, thisVector3.z);

        }
        else
        {
   

            transform.position = new Vector3(thisVector3.x, transform.position.y - Time.deltaTime*baseSpeed, thisVector3.z);
        }
    }

    /// <summary>
    /// Each frame a random sideways offset within 0.1 units around the start x; height and z stay.
    /// </summary>
    private void CameraShake()
    {
        transform.position = new Vector3(thisVector3.x + Random.Range(-0.1f, 0.1f), transform.position.y, thisVector3.z);
    }
}
