/*
 * Plays sound effects: each public method plays one of six clips once through the shared
 * AudioSource, so SendMessage with that method's name sounds it. Awake publishes the instance and
 * keeps its object across level loads.
 */
using UnityEngine;

public class AudioControl : MonoBehaviour
{
    public static AudioControl Instance;

    public AudioSource _audio;
    public AudioClip _st, _fn, _die, _hit, _attackHead, _attackLeg;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void st()
    {
        _audio.PlayOneShot(_st);
    }

    public void fn()
    {
        _audio.PlayOneShot(_fn);
    }

    public void Die()
    {
        _audio.PlayOneShot(_die);
    }

    public void hit()
    {
        _audio.PlayOneShot(_hit);
    }

    public void attackHead()
    {
        _audio.PlayOneShot(_attackHead);
    }

    public void attackLeg()
    {
        _audio.PlayOneShot(_attackLeg);
    }
}
