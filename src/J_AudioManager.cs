/*
 * Keeps one audio object across scene loads and destroys any later duplicate. Each requested clip
 * plays on its own temporary AudioSource, which is removed after the clip's length.
 */
using UnityEngine;

public class J_AudioManager : MonoBehaviour
{
    public static J_AudioManager JAudioInstance;

    private void Awake()
    {
        if (JAudioInstance == null)
        {
            JAudioInstance = this;
            DontDestroyOnLoad(gameObject);
        }else
        {
            Destroy(gameObject);
        }
    }

    public void CheckAudio(AudioClip _clip)
    {
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.PlayOneShot(_clip);

        Destroy(source, _clip.length);
    }
}
