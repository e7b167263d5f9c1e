using UnityEngine;

public class K_CameraMovement : MonoBehaviour
{
    public static int currentLayer;

    public Transform[] layerPoints;

    void Start()
    {
        // Statics outlive a scene, so every game starts in lane 0.
        currentLayer = 0;
    }

    void Update()
    {
        // W goes one lane up and S one down, never past the outer lanes.
        if(Input.GetKeyDown(KeyCode.W) && currentLayer < layerPoints.Length - 1)
        {
            ChangeLayer(currentLayer + 1);
        }else if(Input.GetKeyDown(KeyCode.S) && currentLayer > 0)
        {
            ChangeLayer(currentLayer - 1);
        }
    }

    void ChangeLayer(int _layer)
    {
        currentLayer = _layer;
        transform.position = new Vector3(layerPoints[_layer].position.x, layerPoints[_layer].position.y, transform.position.z);

        FindObjectOfType<J_Player>().SetPlayerActive(currentLayer);

        // The combat master is gone once the player has died.
        if(FindObjectOfType<J_CombatMaster>())
        {
            FindObjectOfType<J_CombatMaster>().SetIndexOfField();
        }
    }
}
