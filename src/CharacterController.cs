/*
 * Drives the player character: FixedUpdate pushes it sideways from horizontal input, and Update
 * refreshes the air slider and handles the space-key dash. Air is the shared resource. A dash
 * spends boostCost, a bubble pickup adds bubbleAirAmount, and both clamp the amount to
 * 0..maxAirAmount and recompute gravity, so more air means the character sinks less or floats up.
 * Trigger contacts end the run through GameManager: "Poop" calls GameWin and "Spike" calls
 * GameOver.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class CharacterController : MonoBehaviour
{
    [SerializeField] private float speed;
    float horizontalInput;
    private Rigidbody2D rb;
    [SerializeField] private float boostUpPower;
    [SerializeField] private Slider airSlider;

    private Animator animator;

    private SpriteRenderer spriteRenderer;
    

    /// <summary>
    /// Air starts at 80 of 100, which SetGravityScale turns into a gravity scale of 0.1, but only
    /// after the first dash or pickup; until then the Rigidbody keeps its own gravity setting.
    /// </summary>
    private float currentAirAmount = 80f, maxAirAmount = 100f;
    [SerializeField] private float boostForce = 10f;
    [SerializeField] private int boostCost = 10;
    [SerializeField] private int bubbleAirAmount = 30;

    [SerializeField] private GameObject bubble;
    [SerializeField] private Transform[] bubblespawnpoint;

    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioSource swimmingSource;
    [SerializeField] private AudioClip[] consumeClips;
    [SerializeField] private AudioClip[] dashClips;
    [SerializeField] private AudioClip deathClip;


    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        if (airSlider == null)
        {
            Debug.Log("Need to add slider");
        }

        // The slider is read here and every frame, so a missing slider throws even after the log
        // message above.
        UpdateAirSlider();

        animator = GetComponentInChildren<Animator>();

        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
    }

    void FixedUpdate()
    {
        // The swim sound plays at full volume while any horizontal key is held and is muted
        // otherwise.
        horizontalInput = Input.GetAxisRaw("Horizontal");
        if (horizontalInput != 0)
        {
            swimmingSource.volume = 1;
        }
        else
        {
            swimmingSource.volume = 0;
        }
        float xMoveinput = horizontalInput * speed * Time.deltaTime;

        // The sprite faces left only while the push is negative, and it flips back to the right
        // when input stops.
        if (xMoveinput < 0)
        {
            spriteRenderer.flipX = true;
        }
        else
        {
            spriteRenderer.flipX = false;
        }

        rb.AddForceX(xMoveinput, ForceMode2D.Force);
        
    }

    private void Update()
    {
        UpdateAirSlider();
        // A dash needs strictly more air than it costs, so with boostCost 10 and 10 air left
        // nothing happens, and air can never go below zero through dashing.
        if (Input.GetKeyDown("space")&& currentAirAmount > boostCost)
        {
            Boost();
        }

        // The "_IsFat" animation is shown while the character sits more than one unit above the
        // camera.
        if(transform.position.y > Camera.main.transform.position.y + 1f)
        {
            animator.SetBool("_IsFat", true);
        }
        else
        {
            animator.SetBool("_IsFat", false);
        }
    }

    private void Boost()
    {
        animator.SetTrigger("_Dash");
        currentAirAmount -= boostCost;
        currentAirAmount = Mathf.Clamp(currentAirAmount, 0,maxAirAmount);
        SetGravityScale();

        horizontalInput = Input.GetAxisRaw("Horizontal");

        float vertical = Input.GetAxisRaw("Vertical");

        // The direction is normalized before the extra upward push, so an up dash is stronger than
        // a sideways one; with no direction keys the vector is zero and no impulse is applied.
        Vector2 direction = new Vector2(horizontalInput, vertical).normalized;
        if(vertical > 0 )
        {
          direction.y += boostUpPower;
        }
        rb.AddForce(direction * boostForce, ForceMode2D.Impulse);

        int index = Random.Range(0, dashClips.Length);
        audioSource.PlayOneShot(dashClips[index]);
        // Bubbles are released after the air is deducted, so the count reflects the remaining air.
        ReleaseBubbles();

    }
    private void ReleaseBubbles()
    {
        Instantiate(bubble, bubblespawnpoint[0].position, Quaternion.identity);
        // The thresholds are checked independently. At 45 air two bubbles appear, and at 5 air all
        // four do, so the array needs four spawn points.
        if (currentAirAmount < 50)
        {
            Instantiate(bubble, bubblespawnpoint[1].position, Quaternion.identity);
        }
        if (currentAirAmount < 30)
        {
            Instantiate(bubble, bubblespawnpoint[2].position, Quaternion.identity);
        }
        if (currentAirAmount < 10)
        {
            Instantiate(bubble, bubblespawnpoint[3].position, Quaternion.identity);
        }
    }

    private void SetGravityScale()
    {
        // The scale falls linearly as air rises, crossing zero at 80 percent. At t 0.5 the result
        // is 1.2 + 0.1 = 1.3, at t 0.8 it is 0 + 0.1 = 0.1, and at t 1.0 it is -0.8, so the
        // character rises.
        float t = currentAirAmount / maxAirAmount;
        float result = -2* ((2*t) -1.5f)+0.2f;
        if(result >= 0)
        {
            result += 0.1f;
        }
        
        rb.gravityScale = result;
    }
    private void UpdateAirSlider()
    {
       airSlider.maxValue = maxAirAmount;
       airSlider.value = currentAirAmount; 
    }
    /// <summary>
    /// The win and loss branches freeze the body with zero gravity and huge damping, disable the
    /// hit collider and this script to stop input, and remove the player after one second, leaving
    /// the death animation and sound time to play.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D coll)
    {
        
        
        if(coll.CompareTag("Poop"))
        {
            GameManager.instance.GameWin();
            audioSource.PlayOneShot(deathClip);
            animator.SetBool("_isDead", true);
            Destroy(this.gameObject, 1f);
            rb.gravityScale = 0;
            rb.linearDamping = 100000;
            coll.enabled = false;
            this.enabled = false;
        }

        if(coll.CompareTag("Bubble"))
        {
            currentAirAmount = currentAirAmount + bubbleAirAmount;
            currentAirAmount = Mathf.Clamp(currentAirAmount, 0, maxAirAmount);

            SetGravityScale();

            // The bubble stays for half a second, which lets its own pop animation run.
            Destroy(coll.gameObject, 0.5f);
            int index = Random.Range(0, consumeClips.Length);
            audioSource.PlayOneShot(consumeClips[index]);
        }

        if (coll.CompareTag("Spike"))
        {
            GameManager.instance.GameOver();
            audioSource.PlayOneShot(deathClip);
            animator.SetBool("_isDead", true);
            Destroy(this.gameObject, 1f);
            rb.gravityScale = 0;
            rb.linearDamping = 100000;
            coll.enabled = false;
            this.enabled = false;
        }
    }
}
