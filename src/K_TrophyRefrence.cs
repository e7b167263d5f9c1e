using UnityEngine;

public class K_TrophyRefrence : MonoBehaviour
{
    public Sprite[] tr;
    public SpriteRenderer[] thrRenderer;

    private int trophyToUnlock;

        public void Start()
    {
        int level = PlayerPrefs.GetInt("Unlocked");
        // The postfix increment means trophyToUnlock gets the saved value itself, which must be a
        // valid index into tr.
        trophyToUnlock = level++;

       for(int i = 0; i < thrRenderer.Length; i++)
        {
              thrRenderer[i].sprite = tr[trophyToUnlock];
        }
      
      

    }



}
