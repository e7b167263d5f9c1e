/*
 * Owns the egg health and special-attack charge as static values that all eggs share and that
 * enemies and bullets change directly. Each frame it copies health into every egg's bar. When
 * Fire3 is held at full charge, it fires the active egg's special attack and the player's
 * ultimate. It ends the game once health reaches zero and turns the eggs' isPlaying animation on
 * or off to show whether charge is full.
 */
using UnityEngine;

public class K_EggMaster : MonoBehaviour
{


    //Liquids
    public static int currentHealth;
    public static int charge;

    public int maxCharge;
    public int maxHealth;

    public bool gameOver;

    public Animator[] eggsAnimators;

    public J_Egg[] eggScripts;

    public K_CameraMovement cameraRefrence;
    public int activeEgg;

    void Start()
    {
        cameraRefrence = GetComponent<K_CameraMovement>();

        // Static values persist across scene loads, so health is reset here from maxHealth.
        currentHealth = maxHealth;

        for (int i = 0; i <= eggsAnimators.Length - 1; i++)
        {
            if (eggsAnimators[i].GetBool("isPlaying"))
            {
                eggsAnimators[i].SetBool("isPlaying", false);
            }

        }

    }

    private void SetEggHealthBars()
    {
        for(int i = 0; i < eggScripts.Length; i++)
        {
            eggScripts[i].myHealthbar.fillAmount = (1.0f / maxHealth) * currentHealth;
        }
    }

    void Update()
    {
        activeEgg = K_CameraMovement.currentLayer;

        // Holding T fills the charge to its maximum.
        if(Input.GetKey(KeyCode.T))
        {
            charge = maxCharge;
        }

        if(eggScripts.Length > 0 || eggScripts != null)
        {
            SetEggHealthBars();
        }


        // Example: with maxCharge 100, ten kills at 10 charge each allow one special attack, which
        // empties the charge.
        if (Input.GetButton("Fire3") && charge >= maxCharge)
        {
            if (FindObjectOfType<J_Player>().health > 0)
            {
                charge = 0;
                eggScripts[activeEgg].SpecialAttack();
                FindObjectOfType<J_Player>().SpecialAttackAnimation();
            }
              
        }




        if(currentHealth <= 0 && !gameOver)
        {
            // The gameOver flag makes Die run only once, even though health stays at zero.
            gameOver = true;

            if(FindObjectOfType<J_Player>())
            {
                FindObjectOfType<J_Player>().Die();
            }
        
        }




        ///Charge Animator

        if (charge >= maxCharge)
        {
            charge = maxCharge;

            for (int i = 0; i <= eggsAnimators.Length - 1; i++)
            {
                if (!eggsAnimators[i].GetBool("isPlaying"))
                {
                    eggsAnimators[i].SetBool("isPlaying", true);
                }

            }
        }
        else
            for (int i = 0; i <= eggsAnimators.Length - 1; i++)
            {
                if (eggsAnimators[i].GetBool("isPlaying"))
                {
                    eggsAnimators[i].SetBool("isPlaying", false);
                }


            }
    }
}
