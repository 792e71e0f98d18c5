using UnityEngine;
using UnityEngine.SceneManagement;

public class SeaMine : MonoBehaviour
{
    private GameManager gameManager;

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameManager.instance;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The player touching the mine sets it off.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("Player"))
        {
            Explode();
        }
        else if(other.CompareTag("Spikes"))
        {
        }
    }

    private void Explode()
    {
        gameManager.GameOver();
    }
}
