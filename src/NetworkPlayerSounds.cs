/*
 * Plays the shot clip and footstep clips as one-shots on footAudioSource, each at a third of
 * GameManager.soundVolume; every footstep clip comes from GetAudio, which picks a random entry of
 * sandSteps.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class NetworkPlayerSounds : MonoBehaviour
{
    public AudioSource footAudioSource;

    public AudioClip[] woodSteps;
    public AudioClip[] metalSteps;
    public AudioClip[] concreteSteps;
    public AudioClip[] sandSteps;
    public AudioClip m4ShootingSound;

    private float volume = 0.5f;

    private Transform t;

    public LayerMask hitLayer;
    private string cTag;
    private RaycastHit hitInfo;

    void Start()
    {
        t = transform;
    }

    public void OnShooting()
    {
        footAudioSource.PlayOneShot(m4ShootingSound, GameManager.soundVolume / 3f);
    }

    public void OnFootStrike()
    {
        // Footstrikes in the first half second after startup are dropped.
        if (Time.time < .5)
        {
            return;
        }

        volume = 1;

        footAudioSource.PlayOneShot(GetAudio(), GameManager.soundVolume / 3f );
    }

    AudioClip GetAudio()
    {
        volume = 1f;
        // Integer Random.Range excludes its upper bound, so any index of sandSteps can be picked.
        return sandSteps[Random.Range(0, sandSteps.Length)];
    }
}
