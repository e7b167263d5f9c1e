/*
 * Drives both mines and fireballs as a shrinking blast radius that damages nearby enemies. Mines
 * size themselves from decreaseSpeed and start at once. Fireballs are sized and started by
 * J_CombatMaster and travel sideways while they shrink. Once the radius passes a threshold, a
 * delayed coroutine plays the explosion sound and applies damage, and mines then remove
 * themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class J_DamageRadius : MonoBehaviour
{
    [Header("Radius")]
    public Transform radius;
    public float decreaseSpeed;

    [Header("Damage")]
    public float damageRadius;
    public int damage;
    public AnimationClip waitExplodeAnimation;

    [Header("FireBall")]
    public bool isFireBall;
    public float fireBallMoveSpeed;

    /// <summary>
    /// Fireballs copy this from the camera's layer in Start, and it sets their travel direction.
    /// </summary>
    int indexOfField;

    public GameObject temp;

    public AudioClip explosionSound;

    bool explosionStarted;

    void Start()
    {
        if(!isFireBall)
        {
            // A mine's starting scale comes from decreaseSpeed, so with a value of 4 it drops
            // below 3 after half a second.
            SetSize(decreaseSpeed);
            StartWorking();
        }else
        {
            SetIndexOfField();
        }
      
    }

    public void SetSize(float _amount)
    {
        radius.transform.localScale = new Vector3(_amount, _amount, _amount);
    }

    public void SetIndexOfField()
    {
        indexOfField = K_CameraMovement.currentLayer;
    }

    public void StartWorking()
    {
        StartCoroutine(Work());
    }

    IEnumerator WaitAndPlaySound()
    {

        // Mines wait a full second after crossing their threshold, fireballs only 0.02 seconds,
        // before the sound and damage.
        if(!isFireBall)
        {
            yield return new WaitForSeconds(1);
            PlayAudio();
            Explode();
        }else
        {
            yield return new WaitForSeconds(0.02f);
            PlayAudio();
            Explode();
        }
    }

    /// <summary>
    /// Shrinks by 2 units per second until the size reaches 0.5, so a size 3 ball lives about 1.25
    /// seconds. Mines start to explode below size 3, fireballs below size 1, and the damage is
    /// triggered only once because explosionStarted is set.
    /// </summary>
    IEnumerator Work()
    {
        while (radius.localScale.x > 0.5f)
        {
            radius.localScale -= Vector3.one * Time.deltaTime * 2;

            // Example: a fireball released at size 2.5 drops below 1 after 0.75 seconds and
            // explodes 0.02 seconds later. It then keeps shrinking to 0.5 for another 0.25
            // seconds.
            if (!isFireBall)
            {
                if (radius.localScale.x < 3)
                {
                    GetComponent<Animator>().SetBool("Explode", true);

                    if (!explosionStarted)
                    {
                        StartCoroutine(WaitAndPlaySound());
                        explosionStarted = true;
                    }
                }
            }
            else
            {
                if (radius.localScale.x < 1)
                {
                    GetComponent<Animator>().SetBool("Explode", true);

                    if (!explosionStarted)
                    {
                        StartCoroutine(WaitAndPlaySound());
                        explosionStarted = true;
                    }
                }
            }


            if (isFireBall)
            {
                // Fireballs move left on fields 0 and 1 and right on fields 2 and 3, away from the
                // player they spawned beside. Any other index leaves them still.
                switch(indexOfField)
                {
                    case 0:
                        transform.position += Vector3.left * Time.deltaTime * fireBallMoveSpeed;
                        break;
                    case 1:
                        transform.position += Vector3.left * Time.deltaTime * fireBallMoveSpeed;
                        break;
                    case 2:
                        transform.position += Vector3.right * Time.deltaTime * fireBallMoveSpeed;
                        break;
                    case 3:
                        transform.position += Vector3.right * Time.deltaTime * fireBallMoveSpeed;
                        break;
                }
               
            }
         
            yield return 0;
        }

        if (!isFireBall)
        {
            // Mines wait for the explode clip's length minus one second after shrinking ends.
            yield return new WaitForSeconds(waitExplodeAnimation.length - 1);
        }
      
    
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(radius.position, damageRadius);
    }

    private void Explode()
    {
        // Distance is measured from this object's position, not from the radius child. Each enemy
        // within damageRadius loses damage health once per explosion.
        J_Enemy[] enemies = FindObjectsOfType<J_Enemy>();

        foreach(J_Enemy enemy in enemies)
        {
            if(Vector3.Distance(enemy.transform.position, transform.position) <= damageRadius)
            {
                enemy.AdjustHealth(-damage);
            }
        }

        if(!isFireBall)
        {
            // Fireballs are not destroyed here; only mines get the delayed removal after 0.7
            // seconds.
            StartCoroutine(WaitAndDestroy());
        }
      
    }

    IEnumerator WaitAndDestroy()
    {
        yield return new WaitForSeconds(0.7f);
        Destroy(gameObject);
    }

    public void PlayAudio()
    {
        // Sound plays only while the Explode flag is set, and Work sets that flag before starting
        // this path.
        if(gameObject && GetComponent<Animator>().GetBool("Explode") )
        {
            FindObjectOfType<J_AudioManager>().CheckAudio(explosionSound);
        }
  
    }

    public void DestroyObject()
    {
       if(gameObject)
       {
            Destroy(gameObject);
       }
    }
}
