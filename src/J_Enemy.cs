/*
 * Controls an enemy that walks sideways from its spawn side, stops to fight when it touches the
 * player or its own egg, and dies through AdjustHealth. Its walking direction and sprite flip come
 * from spawnPlace. Each frame it watches the camera's layer, and on a change it may be knocked
 * back and set moving again. Its death lowers the spawn manager's remaining-kill count, adds egg
 * charge and spawns a ghost that flies to the active egg.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class J_Enemy : MonoBehaviour
{
    public int health;
    public float speed;
    public int damage;
    public int spawnPlace;
    public int meEgg;

    public SpriteRenderer graphic;

    public GameObject bullet;
    public Transform bulletSpawn;


    public bool moving;
    public int lastLayer;
    /// <summary>
    /// Copied from the camera's layer every frame. lastLayer holds the value seen before, so a
    /// difference between the two marks a layer switch.
    /// </summary>
    public int currentLayer;
    public AudioClip soundClip;
    public AudioClip deathClip;
    public GameObject ghost;

    public GameObject currentPlayer;

    void Start()
    {
        moving = true;

        // Enemies from places 2 and 3 walk left, so their sprite is mirrored.
        if(spawnPlace == 2 || spawnPlace == 3)
        {
            graphic.flipX = true;
        }

        lastLayer = currentLayer;
    }

    /// <summary>
    /// Damage is passed as a negative amount. Only the hit that takes health to zero or below
    /// counts the kill and adds 10 charge, so a body that is still dying is not counted again.
    /// </summary>
    public void AdjustHealth(int _amount)
    {
        health += _amount;

        if(health <= 0 && health - _amount > 0)
        {
            GetComponent<Animator>().SetBool("Die", true);
            StartCoroutine(Died());
            Instantiate(ghost, transform.position, Quaternion.identity);
            K_SpawnManager.enemiesLeftToKill--;

            PlayAudio(deathClip);

            K_EggMaster.charge += 10;
        }
    }

    public void PlayAudio(AudioClip _clip)
    {
        FindObjectOfType<J_AudioManager>().CheckAudio(_clip);
    }

    IEnumerator Died()
    {
        yield return new WaitForSeconds(1);
        Destroy(gameObject);
    }

    private void OnLayerChange()
    {
        // Only a stopped enemy within 10 units of its egg, whose spawn place equals the newly
        // shown layer, is pushed 15 units back toward its spawn side and set moving again.
        if (!moving && Vector3.Distance(transform.position, FindObjectOfType<K_EggMaster>().eggScripts[meEgg].transform.position) <= 10 && spawnPlace == K_CameraMovement.currentLayer)
        {
            Debug.Log("We are on the correct Layer");
            if(spawnPlace == 0 || spawnPlace == 1)
            {
                transform.position -= new Vector3(15,0,0);
                moving = true;
            }else
            {
                transform.position += new Vector3(15, 0, 0);
                moving = true;
            }
         
        }
    }

    void Update()
    {


        currentLayer = K_CameraMovement.currentLayer;
 
        if(moving)
        {
            if(spawnPlace == 0 || spawnPlace == 1)
            {
                transform.position += Vector3.right * Time.deltaTime * speed;
            }else
            {
                transform.position += Vector3.left * Time.deltaTime * speed;
            }
        }

        if(currentLayer != lastLayer)
        {
            Debug.Log("Layer Changed");
            lastLayer = currentLayer;
            OnLayerChange();
        }

    }

  


    private void OnTriggerEnter2D(Collider2D _coll)
    {
        // Contact with a bullet is ignored, so bullets neither stop nor damage enemies here.
        if (_coll.gameObject.GetComponent<J_Bullet>())
            return;

        if (_coll.gameObject.CompareTag("Player"))
        {
            currentPlayer = _coll.gameObject;
            Debug.Log("Player Hit");

            moving = false;

            GetComponent<Animator>().SetBool("Fight", true);

            // Damage is dealt once per trigger entry here.
            GiveDamageToPlayer(damage);
        } else if (_coll.gameObject.CompareTag("Egg"))
        {
            // Only the enemy's own egg stops it, and the damage is dealt once.
            if(meEgg == _coll.gameObject.GetComponent<J_Egg>().eggInt)
            {
                moving = false;
                GetComponent<Animator>().SetBool("Fight", true);

                Debug.Log("Egg Hit");

                GiveDamageToEgg(damage);
            }
           
        }else if(_coll.gameObject.CompareTag("Death"))
        {
            // Passing the negative of the current health drops it to exactly zero, so the kill
            // still counts if the enemy was alive.
            AdjustHealth(-health);
        }
    }

    public void ShootRangedBullet()
    {
        J_Bullet bulletScript = Instantiate(bullet, bulletSpawn.position, Quaternion.identity).GetComponent<J_Bullet>();


        // Bullets move at three times the enemy's speed, in the same direction and with the same
        // damage.
        bulletScript.speed = speed * 3;
        bulletScript.spawnPlace = spawnPlace;
        bulletScript.damage = damage;
    }

    public void GiveDamageToPlayer(int _amount)
    {
        // Hits land only while the touched player object is still active. Once the player has no
        // health left, the enemy walks on instead.
        if(currentPlayer && currentPlayer.activeInHierarchy)
        {
            J_Player player = FindObjectOfType<J_Player>();

            if (player.health > 0)
            {
                player.AdjustHealth(_amount);
            }
            else
            {
                moving = true;
                GetComponent<Animator>().SetBool("Fight", false);
            }
        }
    }

    public void GiveDamageToEgg(int _amount)
    {
        // Subtracts the damage field from the egg health that all eggs share. At zero or below,
        // the enemy walks on instead.
        if (K_EggMaster.currentHealth > 0)
        {
            K_EggMaster.currentHealth -= damage;
        }
        else
        {
            moving = true;
            GetComponent<Animator>().SetBool("Fight", false);
        }
    }
}
