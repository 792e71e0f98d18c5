using UnityEngine;
using UnityEngine.SceneManagement;

public class SeaMine : MonoBehaviour
{
    private GameManager gameManager;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// This is the 3D trigger callback; contacts between 2D colliders do not call it.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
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
