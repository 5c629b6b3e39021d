using UnityEngine;

/// <summary>
/// Plays one-shot clips through a shared source, so overlapping sounds don't cut each other off.
/// </summary>
public class audioManager : MonoBehaviour
{
    public AudioSource sounds;

    // Start is called before the first frame update
    void Start()
    {        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void playSound(AudioClip clip)
    {
        sounds.PlayOneShot(clip);
    }
}
