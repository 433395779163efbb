/*
 * Plays UI and battle sounds through one AudioSource using PlayOneShot, so clips can overlap
 * instead of cutting each other off. Each method uses a fixed index into audioclips, which needs
 * at least five entries, and a fixed volume.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private static SoundManager instance;
    private AudioSource audioSource;
    public AudioClip[] audioclips;
    
    void Start()
    {
        instance = this; 
        audioSource = GetComponent<AudioSource>();
    }

    public void buttonClick(){
        audioSource.PlayOneShot(audioclips[0], 0.15f);
    }

    public void attackClick(){
        audioSource.PlayOneShot(audioclips[1], 0.4f);
    }

    public void playPositiveSound(){
        audioSource.PlayOneShot(audioclips[2], 0.15f);
    }

    public void playNegativeSound(){
        audioSource.PlayOneShot(audioclips[3], 0.4f);
    }

    public void playObtainSound(){
        audioSource.PlayOneShot(audioclips[4], 0.15f);
    }

    public static SoundManager getInstance(){
        return instance;
    }
}
