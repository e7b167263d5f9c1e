/*
 * Fills a health bar image as health over maxHealth, so 30 of 120 shows 0.25.
 */
using UnityEngine;
using UnityEngine.UI;

public class J_PlayerComponents : MonoBehaviour
{
    public Image healthFill;

    public int maxHealth;

    public void SetHealthbar(int _health)
    {
        healthFill.fillAmount = (1f / maxHealth) * _health;
    }
}
