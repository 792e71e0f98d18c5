/*
 * Toggles the random spawners through GameManager on every "Spawn" trigger entry, so a second
 * entry switches them back.
 */
using UnityEngine;

public class RandomSpawningLogic : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Spawn"))
        {
            GameManager.instance.SetRandomSpawning();
        }
    }
}
