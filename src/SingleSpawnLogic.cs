using UnityEngine;

public class SingleSpawnLogic : MonoBehaviour
{
    [SerializeField] private GameObject spawnPrefab;
    [SerializeField] private bool isLinkedToCam;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Spawn"))
        {
            // Linked spawns become camera children and move with it; the rest are parented here.
            // Every Spawn contact adds one more.
            if(isLinkedToCam)
            {
                Instantiate(spawnPrefab, Camera.main.transform);
            }
            else
            {
                Instantiate(spawnPrefab, transform);
            }
        }
    }
}
