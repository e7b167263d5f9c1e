/*
 * Starts a wave on this object's K_SpawnManager when the scene begins.
 */
using UnityEngine;

public class J_StartWave : MonoBehaviour
{
    void Start()
    {
        GetComponent<K_SpawnManager>().StartWave();
    }
}
