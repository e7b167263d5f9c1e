/*
 * Represents one egg. eggInt matches it to the enemies that target it, and K_EggMaster fills its
 * health bar. Its special attack spawns a shockwave, plays a sound and runs an animation on the
 * animator found from shockWaveSpawn upward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class J_Egg : MonoBehaviour
{
    public int eggInt;

    private Animator specialAttackAnimator;
    public AnimationClip specialAttackClip;
    public Transform shockWaveSpawn;
    public GameObject shockWave;
    public AudioClip ultimateSound;

    public Image myHealthbar;

    void Start()
    {
        specialAttackAnimator = shockWaveSpawn.GetComponentInParent<Animator>();

        if(specialAttackAnimator)
        {
            specialAttackAnimator.SetBool("isPlaying", false);
        }

    }

    public void SpecialAttack()
    {
        // Without that animator the special attack does nothing.
        if(specialAttackAnimator)
        {
            Debug.Log("SPECIAL ATTACK FROM " + gameObject.name); 
            Instantiate(shockWave, shockWaveSpawn.position, Quaternion.identity);
            specialAttackAnimator.SetBool("isPlaying", true);
            PlayAudio();

            StartCoroutine(StopAnimation());
        }
    }

    public void PlayAudio()
    {
        FindObjectOfType<J_AudioManager>().CheckAudio(ultimateSound);
    }

    public void Break()
    {
        Debug.Log(specialAttackAnimator);
      

        GetComponent<Animator>().SetBool("Break", true);
    }

    IEnumerator StopAnimation()
    {
        // isPlaying is cleared after half the special attack clip's length.
        yield return new WaitForSeconds(specialAttackClip.length/2);
        specialAttackAnimator.SetBool("isPlaying", false);
    }
}
