/*
 * Spawns one randomly chosen prefab, once at Start, at the world position of this object's 3D
 * BoxCollider center. The new object can be attached as a child of this object.
 */
using System.Collections.Generic;
using UnityEngine;

public class OceanAssetsSpawner : MonoBehaviour
{
    public List<GameObject> prefabs;
    public bool parentToThisObject = true;

    void Start()
    {
        BoxCollider bounds = GetComponent<BoxCollider>();
        if(bounds == null)
        {
            Debug.LogError(gameObject.name + " is missing a BoxCollider component.");
            return;
        }
        
        if(prefabs == null || prefabs.Count == 0)
        {
            Debug.LogError("No prefabs assigned to the SpawnRandomPrefab script.");
            return;
        }
        
        // The collider center is local, so it is converted to world space; the box size plays no
        // part.
        Vector3 spawnPosition = transform.TransformPoint(bounds.center);
        SpawnPrefab(spawnPosition);
    }

    void SpawnPrefab(Vector3 spawnPosition)
    {
        // The integer overload excludes the upper bound, so every list entry can be chosen and
        // none beyond it.
        GameObject spawnedObject = Instantiate(prefabs[Random.Range(0, prefabs.Count)], spawnPosition, Quaternion.identity);
        if (parentToThisObject)
        {
            spawnedObject.transform.parent = transform;
        }
    }
}
