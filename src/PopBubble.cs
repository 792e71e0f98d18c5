/*
 * Keeps a bubble's trigger collider off for colDelay seconds after it appears, then plays the pop
 * animation when it touches a spike or the player.
 */
using UnityEngine;

public class PopBubble : MonoBehaviour
{
    private Animator animator;
    private Collider2D col;
    private float spawnTime;

    [SerializeField] private float colDelay = 0.5f;

    private void Awake()
    {
        col = GetComponent<Collider2D>();
        spawnTime = Time.time;
        // Disabling here in Awake means the bubble cannot trigger anything even on its first
        // frame.
        col.enabled = false;
    }
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (spawnTime + colDelay< Time.time)
        {
            col.enabled = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Spike")||collision.CompareTag("Player"))
        {
            // The bool is only set and never cleared.
            animator.SetBool("_PopBubble", true);
        }
        
    }
}
