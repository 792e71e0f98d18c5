/*
 * Fires a random projectile prefab with a random shot sound on a fixed timer. The first shot comes
 * after one second, and the spawn point's position and rotation are used.
 */
using UnityEngine;

public class DolphinSpawnManager : MonoBehaviour
{
    public GameObject[] projectilePrefabs;
    public Transform spawnPoint;
    public float spawnInterval = 1f;
    private float startDelay = 1f;
    private AudioSource audioSource;
    [SerializeField] private AudioClip[] shootSounds;

    void Start()
    {
        audioSource = GetComponentInChildren<AudioSource>();
        // The name is looked up by string, so renaming SpawnProjectile silently stops spawning;
        // spawnInterval is read only here.
        InvokeRepeating("SpawnProjectile", startDelay, spawnInterval);
    }

    void Update()
    {
        
    }

    void SpawnProjectile()
    {
        int index = Random.Range(0, shootSounds.Length);
    audioSource.PlayOneShot(shootSounds[index]);

        int randomIndex = Random.Range(0, projectilePrefabs.Length);

        Instantiate(projectilePrefabs[randomIndex], spawnPoint.position,spawnPoint.rotation);
    }


}
