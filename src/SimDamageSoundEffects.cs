/*
 * Plays one random clip per Damage message, whatever the side or amount.
 */
using UnityEngine;

public class SimDamageSoundEffects : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip[] audioClips;

    void Damage(Vector2 vDamage)
    {
        audioSource.PlayOneShot(audioClips[Random.Range(0, audioClips.Length)]);
    }
    
}
