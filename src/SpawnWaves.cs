/*
 * Spawns enemy troops in endless timed waves at random tagged spawn points. Each troop is picked
 * from the first unlocked entries of a prefab array. Start reads the unlocked count from saved
 * preferences, SetUp01 collects the spawn points, and SetUp starts the wave loop, so SetUp01 must
 * run before SetUp.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class SpawnWaves : MonoBehaviour
{
    //生成队伍
    public GameObject[] _team02Troops;

    public int hazardCount;
    public float spawnWait;
    public float startWait;
    public float waveWait;
    public GameObject[] spawnPoints;

    public int _unlockedTroops;

    void Start() {
        // If neither key exists, GetInt returns 0, and Random.Range(0, 0) then always picks index
        // 0, the first troop.
        if (PlayerPrefs.HasKey("EnemyUnlocked")) {
            _unlockedTroops = PlayerPrefs.GetInt("EnemyUnlocked");
        } else {
            _unlockedTroops = PlayerPrefs.GetInt("UnlockedTroopsCount");
        }

    }

    public void SetUp01() {
        spawnPoints = GameObject.FindGameObjectsWithTag(
            "Team02StartPoints");
    }

    public void SetUp() {
        StartCoroutine(SpawnWavesOfTroops());
    }

    IEnumerator SpawnWavesOfTroopsBot() {
        yield return new WaitForSeconds(startWait);
        while (true) {
            for (int i = 0; i < hazardCount; i++) {
                int r = UnityEngine.Random.Range(0, spawnPoints.Length);
                var g = Instantiate(_team02Troops[UnityEngine.Random.Range(0, _unlockedTroops)], spawnPoints[r].transform.position, Quaternion.Euler(0f, 180f, 0f));
                g.transform.SetParent(spawnPoints[r].transform);

                yield return new WaitForSeconds(spawnWait);
            }

            yield return new WaitForSeconds(waveWait);
        }
    }


    IEnumerator SpawnWavesOfTroops() {
        yield return new WaitForSeconds(startWait);
        while (true) {
            for (int i = 0; i < hazardCount; i++) {
                int r = UnityEngine.Random.Range(0, spawnPoints.Length);
                // The integer Range excludes its maximum, so _unlockedTroops 3 picks indices 0 to
                // 2; each troop faces 180 degrees about Y and is parented to its spawn point.
                var g = Instantiate(_team02Troops[UnityEngine.Random.Range(0, _unlockedTroops)], spawnPoints[r].transform.position, Quaternion.Euler(0f, 180f, 0f));
                g.transform.SetParent(spawnPoints[r].transform);
                yield return new WaitForSeconds(spawnWait);
            }

            // With hazardCount 3, spawnWait 1 and waveWait 5, troops appear at 0, 1 and 2 seconds
            // after startWait, and the next wave begins at 8.
            yield return new WaitForSeconds(waveWait);
        }
    }
}
