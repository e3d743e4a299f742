using UnityEngine;

/// <summary>
/// Plays the game's effect sounds, each from its own source.
/// </summary>
public class SoundManager : MonoBehaviour
{
    // References for all effect sounds.
    public AudioSource _ExplosionSound;
    public AudioSource _CheckPointSound;
    public AudioSource _IceBreakSound;
    public AudioSource _StarSound;
    public AudioSource _FlipScoreSound;

    // Static.
    public static SoundManager Instance = null;

    void Awake()
    {
        Instance = this;
    }

    public void PlayExplosionsound()
    {
        _ExplosionSound.Play();
    }

    public void PlayCheckPointsound()
    {
        _CheckPointSound.Play();
    }

    public void PlayIceBreakSound()
    {
        _IceBreakSound.Play();
    }

    public void PlayStarSound()
    {
        _StarSound.Play();
    }

    public void PlayFlipScoreSound()
    {
        _FlipScoreSound.Play();
    }
}
