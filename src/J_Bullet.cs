/*
 * Moves a bullet sideways each frame, right for spawn places 0 and 1 and left otherwise. When it
 * touches the player or an egg, it deals its damage and destroys itself.
 */
using UnityEngine;

public class J_Bullet : MonoBehaviour
{
    public int spawnPlace;
    public float speed;

    public int damage;

    void Update()
    {
        if(spawnPlace == 0 || spawnPlace == 1)
        {
            transform.position += Vector3.right * Time.deltaTime * speed;
        }else
        {
            transform.position += Vector3.left * Time.deltaTime * speed;
        }

    }

    private void OnTriggerEnter2D(Collider2D _coll)
    {
        if (_coll.gameObject.CompareTag("Player"))
        {
            GiveDamageToPlayer(damage);
            Destroy(gameObject);
            return;
        }else if(_coll.gameObject.CompareTag("Egg"))
        {
            K_EggMaster.currentHealth -= damage;
            Destroy(gameObject);
            return;
        }
      
    }

    public void GiveDamageToPlayer(int _amount)
    {
        J_Player player = FindObjectOfType<J_Player>();

        // Player health only drops while it is above zero. J_Player.AdjustHealth subtracts the
        // positive amount, and an egg hit subtracts it from the egg health that all eggs share.
        if(player.health > 0)
        {
            player.AdjustHealth(_amount);
        }
       
    }
}
