using System.Collections;
using UnityEngine;

public class K_SpawnManager : MonoBehaviour
{
    public static int enemiesLeftToKill;

    [Header("Wave")]
    public GameObject[] enemyPrefabs;
    public Transform[] spawnPoints;
    public int waveSize;
    public float timeBetweenSpawns;

    [Header("Screens")]
    public GameObject winScreen;
    public GameObject gameOverScreen;
    public int level;

    bool waveOver;

    public void StartWave()
    {
        enemiesLeftToKill = waveSize;
        StartCoroutine(SpawnWave());
    }

    IEnumerator SpawnWave()
    {
        // Enemy i takes the enemy prefabs in turn and walks in lane i % lanes toward that lane's
        // egg. Game over stops the spawning.
        for(int i = 0; i < waveSize; i++)
        {
            if(i > 0)
            {
                yield return new WaitForSeconds(timeBetweenSpawns);
            }

            if(waveOver)
            {
                yield break;
            }

            int lane = i % spawnPoints.Length;
            J_Enemy enemy = Instantiate(enemyPrefabs[i % enemyPrefabs.Length], spawnPoints[lane].position, Quaternion.identity).GetComponent<J_Enemy>();
            enemy.spawnPlace = lane;
            enemy.meEgg = lane;

            FindObjectOfType<K_AlertHandler>().Alert(lane);
        }
    }

    void Update()
    {
        // The count starts at the wave's size, so it reaches zero once all of the wave has spawned
        // and been killed. The level is saved only if it is higher than the one unlocked before.
        if(!waveOver && enemiesLeftToKill <= 0)
        {
            waveOver = true;
            winScreen.SetActive(true);

            if(level > PlayerPrefs.GetInt("Unlocked"))
            {
                PlayerPrefs.SetInt("Unlocked", level);
            }
        }
    }

    public void GameOver()
    {
        waveOver = true;
        gameOverScreen.SetActive(true);

        J_Egg[] eggs = FindObjectsOfType<J_Egg>();

        for(int i = 0; i < eggs.Length; i++)
        {
            eggs[i].Break();
        }
    }
}
