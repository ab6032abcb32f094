/*
 * Every spawnTime seconds, places a random enemy prefab on a circle of radius spawnRadius around
 * the player, and repeats this forever.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    [SerializeField] public EnergyGenerator energyGenerator;
    public float spawnRadius = 6f;
    public float spawnTime = 30f;
    public PlayerController player;

    //Enemies
    public GameObject[] enemies;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(SpawnEnemy());
    }

    // Update is called once per frame
    void Update()
    {
    
    }

    IEnumerator SpawnEnemy()
    {
        // spawnTime is read at the start of each wait, so a shorter value set elsewhere takes
        // effect on the next spawn.
        yield return new WaitForSeconds(spawnTime);
        Vector2 pos = player.transform.position;
        // Normalizing puts the enemy on the circle's edge rather than inside it, 6 units from the
        // player by default.
        pos += Random.insideUnitCircle.normalized * spawnRadius;

        Instantiate(enemies[Random.Range(0,enemies.Length)], pos, Quaternion.identity);

        StartCoroutine(SpawnEnemy());
        
    }
}
