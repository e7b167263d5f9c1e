/*
 * Turns mouse buttons into the player's two attacks. Holding Fire1 spawns one fireball beside the
 * player and grows it each frame. Releasing Fire1 starts its shrink-and-explode cycle in
 * J_DamageRadius and blocks new shots until J_Player sets canShootAgain again. Releasing Fire2
 * drops a mine at the mouse's x on the ground line, but only if no mine exists. All input is
 * ignored while the player's ultimate plays.
 */
using UnityEngine;

public class J_CombatMaster : MonoBehaviour
{
    public static J_CombatMaster J_CMInstance;

    [Header("Y Spawns")]
    public Transform mineGroundSpawn;
    public Transform fireBallSpawn;

    [Header("Mine")]
    public GameObject minePrefab;

    [Header("FireBall")]
    public GameObject fireBallPrefab;
    public float loadSizeBallFloat;

    private bool canSpawnFireBall;
    private GameObject spawnedFireBall;

    [Header("Player")]
    public Transform[] playerPositions;

    /// <summary>
    /// Chooses which side the fireball spawns on. It stays 0 until SetIndexOfField copies the
    /// camera's current layer.
    /// </summary>
    int indexOfField;

   private void Start()
   {
        loadSizeBallFloat = 1;

        canSpawnFireBall = true;
   }

   public void SetIndexOfField()
    {
        indexOfField = K_CameraMovement.currentLayer;
    }

    private void Update()
    {
        if (FindObjectOfType<J_Player>().ultimating)
            return;

        // FireBall
        if (Input.GetButton("Fire1") && FindObjectOfType<J_Player>().IsFireBall0())
        {
            // The charge grows by one unit per second from 1, so holding for 1.5 seconds gives
            // size 2.5. The size is applied before spawning, so a new ball is first resized on the
            // next frame.
            loadSizeBallFloat += Time.deltaTime;

            if (spawnedFireBall != null)
            {
                spawnedFireBall.GetComponent<J_DamageRadius>().SetSize(loadSizeBallFloat);
            }

            if(canSpawnFireBall)
            {
                float fireBallX = 0;

                // On fields 0 and 1 the ball appears 3 units left of that field's player, on
                // fields 2 and 3 it appears 3 units right. Any other index leaves x at 0.
                switch(indexOfField)
                {
                    case 0:
                        fireBallX = playerPositions[0].position.x - 3;
                        break;
                    case 1:
                        fireBallX = playerPositions[1].position.x - 3;
                        break;
                    case 2:
                        fireBallX = playerPositions[2].position.x + 3;
                        break;
                    case 3:
                        fireBallX = playerPositions[3].position.x + 3;
                        break;
                }

                if(FindObjectOfType<J_Player>().health > 0)
                {
                    FindObjectOfType<J_Player>().SetAnimationCharge(1, false);
                }

                spawnedFireBall = Instantiate(fireBallPrefab, new Vector3(fireBallX, fireBallSpawn.position.y, 0), Quaternion.identity);
                canSpawnFireBall = false;
            
            }
         

        }

        //Mine
        if(Input.GetButtonUp("Fire2"))
        {
            GameObject[] mines = GameObject.FindGameObjectsWithTag("Mine");

            if(mines.Length < 1)
            {
                if (FindObjectOfType<J_Player>().health > 0)
                {
                    FindObjectOfType<J_Player>().SetAnimation(0);
                }
                  

                Instantiate(minePrefab, new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, mineGroundSpawn.position.y, 0), Quaternion.identity);
                
            }
      
            // The Fire1 release is an else branch, so a frame that releases both buttons handles
            // only this one.
            loadSizeBallFloat = 1;
        }else if (Input.GetButtonUp("Fire1"))
        {
            if (spawnedFireBall != null)
            {
                if(FindObjectOfType<J_Player>().health > 0)
                {
                    FindObjectOfType<J_Player>().canShootAgain = false;
                    FindObjectOfType<J_Player>().SetAnimationCharge(2, true);
                }
            
                spawnedFireBall.GetComponent<J_DamageRadius>().radius.GetComponent<Animator>().SetBool("Explode", true);
                spawnedFireBall.GetComponent<J_DamageRadius>().StartWorking();

                // Clearing the reference and allowing spawning again lets the next Fire1 press
                // create a new ball. The released ball then runs on its own.
                canSpawnFireBall = true;
                spawnedFireBall = null;

            }

            loadSizeBallFloat = 1;
        }

      

    }
}
