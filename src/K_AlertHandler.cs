/*
 * Flashes a per-layer alarm image for one second when Alert is raised for a layer other than the
 * one the camera shows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class K_AlertHandler : MonoBehaviour
{
    public Image[] alarmImages;
    /// <summary>
    /// One flag per image stops a layer from starting a second blink while one runs, so alerts
    /// during a blink are dropped.
    /// </summary>
    bool[] isBlinking;

    public int currentLayer;

    void Start()
    {
        isBlinking = new bool[alarmImages.Length];

        for(int i =0; i < isBlinking.Length; i++)
        {
            isBlinking[i] = false;
            alarmImages[i].enabled = false;
        }
    }

    void Update()
    {
        // Alert compares against this copy of the camera's layer, which is taken in Update.
        currentLayer = K_CameraMovement.currentLayer;
    }

    public void Alert(int myLayer)
    {
        if(myLayer != currentLayer)
        {
            CheckIfBlinking(myLayer);
        }
    }

    void CheckIfBlinking(int imageId)
    {
        if (!isBlinking[imageId])
        {
            isBlinking[imageId] = true;
            StartCoroutine(Blink(imageId));
        }
    }

    IEnumerator Blink(int imageId)
    {
        alarmImages[imageId].enabled = true;
        yield return new WaitForSeconds(1);
        alarmImages[imageId].enabled = false;
        isBlinking[imageId] = false;

    }
}
