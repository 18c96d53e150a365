/*
 * Creates a copy of objectToSpawn at this position every spawnInterval seconds while the component
 * stays active and enabled. The check runs after each wait, before the next copy.
 */
using System.Collections;
using UnityEngine;

public class Spawner : MonoBehaviour
{
    [SerializeField] GameObject objectToSpawn;
    [SerializeField] float spawnInterval;
    private void Start()
    {
        StartCoroutine(SpawnObject());
    }

    private IEnumerator SpawnObject()
    {
        while (isActiveAndEnabled)
        {
            Instantiate(objectToSpawn, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(spawnInterval);
        }
    }
}
