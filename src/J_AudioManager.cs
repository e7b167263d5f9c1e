using UnityEngine;

public class J_AudioManager : MonoBehaviour
{
    public static J_AudioManager JAudioInstance;

    /// <summary>
    /// The first instance becomes the shared one and survives scene loads; any later copy destroys
    /// itself.
    /// </summary>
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
        // A fresh AudioSource per clip lets several sounds overlap; each is removed once its clip
        // length has passed.
        AudioSource ts = gameObject.AddComponent<AudioSource>();
        ts.PlayOneShot(_clip);

        Destroy(ts, _clip.length);
    }
}
