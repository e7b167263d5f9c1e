/*
 * Holds the single health value and animation state shared by one player object per layer, of
 * which only the current layer's object is shown at start. Damage arrives through AdjustHealth. At
 * zero health, Die stops combat input, removes pending blasts, plays every death animation and
 * calls the spawn manager's game over. Animation helpers set the same Animator parameter on all
 * player objects, and canShootAgain controls when the next fireball may start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class J_Player : MonoBehaviour
{
    public int health;
    public GameObject[] players;
    public string[] playerAnimationsBools;
    public bool ultimating;

    public AnimationClip[] animationClips;
    public int maxHealth;

    public bool canShootAgain;

    public void Die()
    {
        // Removing J_CombatMaster and every J_DamageRadius component stops further attacks and
        // their running coroutines, so no blast lands after death.
        Destroy(FindObjectOfType<J_CombatMaster>());
        DestroyingLastCombat();
        DisAbleCollider();

        FindObjectOfType<K_SpawnManager>().GameOver();
    }

    private void DestroyingLastCombat()
    {
        J_DamageRadius[] damageRadii = FindObjectsOfType<J_DamageRadius>();

        for(int i = 0; i < damageRadii.Length; i++)
        {
            Destroy(damageRadii[i]);
        }
    }

    public bool IsFireBall0()
    {
        return canShootAgain;
    }

    private void Update()
    {

        // Health bars on every player object are refreshed each frame from the shared health.
        for (int i = 0; i < players.Length; i++)
        {
            players[i].GetComponent<J_PlayerComponents>().SetHealthbar(health);
        }
    }

    public void SpecialAttackAnimation()
    {
        StartCoroutine(WaitAndSpecialAttackAnimation());
    }

    IEnumerator WaitAndSpecialAttackAnimation()
    {
        ultimating = true;
        for(int i = 0; i < players.Length; i++)
        {
            players[i].GetComponent<Animator>().SetBool("Ultimate", true);
        }
        // animationClips index 3 sets how long the ultimate lasts. J_CombatMaster ignores input
        // while ultimating is true.
        yield return new WaitForSeconds(animationClips[3].length);
        for (int i = 0; i < players.Length; i++)
        {
            players[i].GetComponent<Animator>().SetBool("Ultimate", false);
        }
        ultimating = false;
    }


    public void DisAbleCollider()
    {
        for(int i = 0; i < players.Length; i++)
        {
            players[i].GetComponent<Animator>().SetBool("Die", true);
            players[i].GetComponent<BoxCollider2D>().enabled = false;
        }
    }


    void Start()
    {
        canShootAgain = true;
        // The starting health set in the inspector becomes the maximum used by every health bar's
        // fill.
        maxHealth = health;

        SetPlayerActive(K_CameraMovement.currentLayer);
        SetHealthBar();
    }

    private void SetHealthBar()
    {
        for (int i = 0; i < players.Length; i++)
        {
            players[i].GetComponent<J_PlayerComponents>().maxHealth = maxHealth;
        }
    }

    private void ReduceHealthBar()
    {

        for (int i = 0; i < players.Length; i++)
        {
            players[i].GetComponent<J_PlayerComponents>().SetHealthbar(health);
        }
    }

    public void AdjustHealth(int _amount)
    {
        // Damage is a positive amount here, unlike in J_Enemy. Die runs on every call that leaves
        // health at or below zero, so callers check health first.
        health -= _amount;

        if (health <= 0)
        {
          
              Die();
        }
    }

    public void SetAnimation(int _animationType)
    {
       if(health > 0)
        StartCoroutine(WaitAndSetAnimation(_animationType));
    }

    public void SetPlayerActive(int _layer)
    {
        for (int i = 0; i < players.Length; i++)
        {
            players[i].SetActive(false);
        }

        // _layer must be a valid index into players.
        players[_layer].SetActive(true);
    }

    IEnumerator WaitAndSetAnimation(int _animationType)
    {
        // Every player animates at once for one clip length.
        for (int i = 0; i < players.Length; i++)
        {
            players[i].GetComponent<Animator>().SetBool(playerAnimationsBools[_animationType], true);
        }
        // The clip with the same index as the animation bool sets the duration, so both arrays
        // must line up.
        yield return new WaitForSeconds(animationClips[_animationType].length);
        for (int i = 0; i < players.Length; i++)
        {
            players[i].GetComponent<Animator>().SetBool(playerAnimationsBools[_animationType], false);
        }
    }

    public void SetAnimationCharge(int _animationType, bool _changeBack)
    {
        for (int i = 0; i < players.Length; i++)
        {
            // 1 marks charging and 2 marks the release; only a release schedules the return to 0.
            players[i].GetComponent<Animator>().SetInteger("FireBalll", _animationType);
        }

        if(_changeBack)
        {
            StartCoroutine(WaitAndSetAnimationCharge0());
        }
    }

    IEnumerator WaitAndSetAnimationCharge0()
    {
        yield return new WaitForSeconds(animationClips[2].length);
        for (int i = 0; i < players.Length; i++)
        {

            players[i].GetComponent<Animator>().SetInteger("FireBalll", 0);


        }

        yield return new WaitForSeconds(0.5f);
        // Example: with a 0.8-second release clip, the next fireball can start 1.3 seconds after
        // release.
        canShootAgain = true;
    }

  
}
