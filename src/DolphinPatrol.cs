/*
 * Moves the object horizontally by setting its velocity every frame toward the current target
 * point. Within 0.5 units of pointB it is destroyed, and within 0.5 units of pointA it mirrors
 * itself and heads for pointB again. Starting out it targets pointB and is mirrored once.
 */
using UnityEngine;

public class DolphinPatrol : MonoBehaviour
{
    public GameObject pointA;
    public GameObject pointB;
    Rigidbody2D rb;
    Animator dolphinAnim;
    private Transform currentPoint;
    public float speed;
    
   
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        dolphinAnim = GetComponent<Animator>();
        currentPoint = pointB.transform;
        flip();
    }

    // Update is called once per frame
    void Update()
    {
        if (currentPoint == pointB.transform)
        {
            // Only the x velocity is set, so the target is reached only if the object's height is
            // already within 0.5 units of the point.
            rb.linearVelocity = new Vector2(speed, 0);
        }
        else
        {
            rb.linearVelocity = new Vector2(-speed, 0);
        }

        // Destroy takes effect at the end of the frame, so the remaining lines of this frame still
        // run.
        if(Vector2.Distance(transform.position, currentPoint.position) < 0.5f && currentPoint ==  pointB.transform)
        {
            Destroy(this.gameObject);
            flip();
            currentPoint = pointA.transform; 
        }

        if (Vector2.Distance(transform.position, currentPoint.position) < 0.5f && currentPoint == pointA.transform)
        {
            flip();
            currentPoint = pointB.transform;
        }
    }

    private void flip()
    {
        Vector3 localScale = transform.localScale;
        // Negating the x scale mirrors the object and all of its children.
        localScale.x *= -1;
        transform.localScale = localScale;
    }

    private void OnDrawGizmos()
    {
        // The spheres use the same 0.5 radius as the arrival check.
        Gizmos.DrawWireSphere(pointA.transform.position, 0.5f);
        Gizmos.DrawWireSphere(pointB.transform.position, 0.5f);
        Gizmos.DrawLine(pointA.transform.position, pointB.transform.position);
    }

   
}
