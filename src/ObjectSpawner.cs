/*
 * Repeatedly spawns one prefab at a random x, centered on world zero, at a fixed height offset
 * from the main camera, at most once every spawnDelay seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class ObjectSpawner : MonoBehaviour
{
    [SerializeField] private GameObject objectToSpawn;
    [SerializeField] private float spawnDelay;
    private float lastSpawnTime;
    [SerializeField] private float horizontalRange;
    [SerializeField] private float verticalOffset;
    
    
    // Start is called before the first frame update
    void Start()
    {
        if(objectToSpawn == null)
        {
            Debug.Log("Assign a prefab");
        }
    }

    // Update is called once per frame
    void Update()
    {
        // lastSpawnTime starts at zero, so the first spawn happens once game time reaches
        // spawnDelay, and at most one object spawns per frame.
        if(lastSpawnTime+ spawnDelay <= Time.time)
        {
            SpawnObject();
        }
    }

    private void SpawnObject()
    { 
        float yPos = Camera.main.transform.position.y + verticalOffset;

        // A range of 8 gives x between -4 and 4, independent of the camera's x.
        float xPos = Random.Range(-horizontalRange/2, horizontalRange / 2);

        Instantiate(objectToSpawn, new Vector2(xPos, yPos),Quaternion.identity);

        lastSpawnTime = Time.time;
    }
}
