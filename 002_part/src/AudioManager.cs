/*
 * Plays one of twelve sound clips on this object's single AudioSource, picked by a numeric id, and
 * lets a caller pause and later resume whatever that source is playing. Every clip goes through
 * the same source, so starting a new sound replaces the current one. Pause and Resume share the
 * resume flag, so Resume only restarts playback that Pause actually interrupted.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioManager : MonoBehaviour
{
    public AudioClip start;

    public AudioClip bump;

    public AudioClip coin;

    public AudioClip door;

    public AudioClip fan;

    public AudioClip laser;

    public AudioClip finished;

    public AudioClip falling;

    public AudioClip jump;

    public AudioClip mine;

    public AudioClip powerUp;

    public AudioClip powerUpA;

    /// <summary>
    /// Set only when Pause stopped a sound that was playing, and cleared by Resume. A Resume
    /// without an earlier effective Pause therefore does nothing.
    /// </summary>
    private bool resume;

    /// <summary>
    /// Ids 1 through 12 map in order to the clip fields, from start to powerUpA. Any other id,
    /// including 0 or negatives, falls through the switch and plays nothing.
    /// </summary>
    public virtual void PlayAudio(int id)
    {
        switch (id)
        {
            case 1:
                this.audio.clip = this.start;
                this.audio.Play();
                break;
            case 2:
                this.audio.clip = this.bump;
                this.audio.Play();
                break;
            case 3:
                this.audio.clip = this.coin;
                this.audio.Play();
                break;
            case 4:
                this.audio.clip = this.door;
                this.audio.Play();
                break;
            case 5:
                this.audio.clip = this.fan;
                this.audio.Play();
                break;
            case 6:
                this.audio.clip = this.laser;
                this.audio.Play();
                break;
            case 7:
                this.audio.clip = this.finished;
                this.audio.Play();
                break;
            case 8:
                this.audio.clip = this.falling;
                this.audio.Play();
                break;
            case 9:
                this.audio.clip = this.jump;
                this.audio.Play();
                break;
            case 10:
                this.audio.clip = this.mine;
                this.audio.Play();
                break;
            case 11:
                this.audio.clip = this.powerUp;
                this.audio.Play();
                break;
            case 12:
                this.audio.clip = this.powerUpA;
                this.audio.Play();
                break;
        }
    }

    public virtual void Pause()
    {
        if (this.audio.isPlaying)
        {
            this.resume = true;
            this.audio.Pause();
        }
    }

    public virtual void Resume()
    {
        if (this.resume)
        {
            this.resume = false;
            this.audio.Play();
        }
    }
}
