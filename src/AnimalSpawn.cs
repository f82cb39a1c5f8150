using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps maxAnimals animals in the scene, each spawned at a random point within spawnRadius.
/// Animals that the scene places itself can be put in the list too.
/// </summary>
public class AnimalSpawn : MonoBehaviour
{
    public GameObject[] animals;
    public int maxAnimals = 5;
    public float spawnRadius = 100.0f;
    public List<GameObject> animalsInScene = new List<GameObject>();

    void Update ()
    {
        if (animalsInScene.Count < maxAnimals)
        {
            Vector3 offset = Quaternion.Euler(0, Random.Range(0, 360.0f), 0) * Vector3.forward * Random.Range(0, spawnRadius);
            animalsInScene.Add((GameObject)Instantiate(animals[Random.Range(0, animals.Length)], transform.position + offset, Quaternion.identity));
        }
    }

    public void RemoveAnimalFromScene(GameObject animal)
    {
        animalsInScene.Remove(animal);
    }
}
