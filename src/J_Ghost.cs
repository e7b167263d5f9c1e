/*
 * Moves a spawned ghost smoothly toward the egg that was active when it appeared, closing
 * deltaTime times 5 of the gap each frame. It is removed once within 0.1 units.
 */
using UnityEngine;

public class J_Ghost : MonoBehaviour
{
    Vector3 eggPosition;

    void Start()
    {
        eggPosition = FindObjectOfType<K_EggMaster>().eggScripts[FindObjectOfType<K_EggMaster>().activeEgg].gameObject.transform.position;
    }

    void Update()
    {
        transform.position = Vector3.Lerp(transform.position, eggPosition, Time.deltaTime * 5);

        if(Vector3.Distance(transform.position, eggPosition) <= 0.1f)
        {
            Destroy(gameObject);
        }
    }
}
