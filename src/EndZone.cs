/*
 * A trigger at the level edge that ends the game for the player, pops bubbles with a sound and
 * removes anything else after four seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndZone : MonoBehaviour
{
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioClip[] audioClips;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Player"))
        {
            GameOver();
        }
        else if(collision.CompareTag("Bubble"))
        {
            Destroy(collision.gameObject,0.5f);
            int index = Random.Range(0, audioClips.Length);
            audioSource.PlayOneShot(audioClips[index]);
        }
        else
        {
            // Objects that are neither player nor bubble linger for four seconds before removal.
            Destroy(collision.gameObject, 4f);
        }
    }

    private void GameOver()
    {
        GameManager.instance.GameOver();
    }
}
