/*
 * Plays the game's background music and sound effects through one music AudioSource and five
 * effect sources, each with its own clip array. Awake reads the saved music and sound settings
 * into the two mute flags, which every play method checks, and starts the music when
 * PlayMusicDefault is set. The Enable and Disable methods switch all matching sources on or off
 * together and update the flags.
 */
using UnityEngine;

public class RPlayer : MonoBehaviour
{
    public AudioSource MUSICSOURCE;
    public AudioSource SOUNDSOURCE;
    public AudioSource SOURCE3;
    public AudioSource SOURCE4;
    public AudioSource SOURCE5;
    public AudioSource SOURCE6;
    public AudioClip bg_music_clip;
    public bool ismutemusic;
    public bool ismutesound;
    public static RPlayer obj;
    public AudioClip[] soundclips = new AudioClip[0];
    public AudioClip[] source3clips = new AudioClip[0];
    public AudioClip[] source4clips = new AudioClip[0];
    public AudioClip[] source5clips = new AudioClip[0];
    public AudioClip[] source6clips = new AudioClip[0];
    public bool PlayMusicDefault = true;
    public bool PlayMusicLoop = true;

    private void Awake()
    {
        obj = this;
        SETTINGUTILS.GetSaved_MusicStatus();
        // The mute flags are the inverse of the saved settings: music saved as on gives
        // ismutemusic false.
        this.ismutemusic = !SETTINGUTILS.music;
        SETTINGUTILS.GetSaved_SoundStatus();
        this.ismutesound = !SETTINGUTILS.sound;
        if (this.PlayMusicDefault)
        {
            this.PlayBgM(this.PlayMusicLoop);
        }
    }

    public void DisableMusic()
    {
        this.ismutemusic = true;
        this.MUSICSOURCE.enabled = false;
        this.MUSICSOURCE.mute = true;
    }

    public void DisableSounds()
    {
        this.ismutesound = true;
        this.SOUNDSOURCE.enabled = false;
        this.SOURCE3.enabled = false;
        this.SOURCE4.enabled = false;
        this.SOURCE5.enabled = false;
        this.SOURCE6.enabled = false;
        this.SOUNDSOURCE.mute = true;
        this.SOURCE3.mute = true;
        this.SOURCE4.mute = true;
        this.SOURCE5.mute = true;
        this.SOURCE6.mute = true;
    }

    public void EnableMusic()
    {
        this.MUSICSOURCE.enabled = true;
        this.MUSICSOURCE.mute = false;
        this.ismutemusic = false;
        // Always restarts the music looping, whatever PlayMusicLoop says.
        this.PlayBgM(true);
    }

    public void EnableSounds()
    {
        this.ismutesound = false;
        this.SOUNDSOURCE.enabled = true;
        this.SOURCE3.enabled = true;
        this.SOURCE4.enabled = true;
        this.SOURCE5.enabled = true;
        this.SOURCE6.enabled = true;
        this.SOUNDSOURCE.mute = false;
        this.SOURCE3.mute = false;
        this.SOURCE4.mute = false;
        this.SOURCE5.mute = false;
        this.SOURCE6.mute = false;
    }

    public void PlayBgM(bool sloop)
    {
        if (!this.ismutemusic)
        {
            this.MUSICSOURCE.clip = this.bg_music_clip;
            this.MUSICSOURCE.loop = sloop;
            // Each call assigns the clip again and plays bg_music_clip from its start.
            this.MUSICSOURCE.GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// delayy is ignored here, so the clip starts at once. An index at or past the array length
    /// does nothing.
    /// </summary>
    public void PlayClip(int clipindex, ulong delayy)
    {
        if (clipindex < this.soundclips.Length)
        {
            if (!this.ismutesound)
            {
                this.SOUNDSOURCE.clip = this.soundclips[clipindex];
                this.SOUNDSOURCE.Play();
            }
        }
    }

    public void PlaySource3Clip(int clipindex, ulong delayy, string Empty = " no char sound")
    {
        if (clipindex < this.source3clips.Length)
        {
            if (!this.ismutesound)
            {
                this.SOURCE3.clip = this.source3clips[clipindex];
                // AudioSource.Play with a ulong argument delays by that many samples, not seconds;
                // the same holds for sources 4 to 6.
                this.SOURCE3.Play(delayy);
            }
        }
    }

    public void PlaySource4Clip(int clipindex, ulong delayy)
    {
        if (clipindex < this.source4clips.Length)
        {
            // Source 4 will not cut off a clip that is still playing; the new request is dropped
            // instead.
            if (!this.ismutesound && !this.SOURCE4.isPlaying)
            {
                this.SOURCE4.clip = this.source4clips[clipindex];
                this.SOURCE4.Play(delayy);
            }
        }
    }

    public void PlaySource5Clip(int clipindex, ulong delayy)
    {
        // Only indexes below the array length play: one equal to the length passes this check but
        // is stopped by the next.
        if (clipindex <= this.source5clips.Length)
        {
            if (!this.ismutesound && (clipindex < this.source5clips.Length))
            {
                this.SOURCE5.clip = this.source5clips[clipindex];
                this.SOURCE5.Play(delayy);
            }
        }
    }

    /// <summary>
    /// Same rules as PlaySource5Clip, with no delay by default.
    /// </summary>
    public void PlaySource6Clip(int clipindex, ulong delayy = 0)
    {
        if (clipindex <= this.source6clips.Length)
        {
            if (!this.ismutesound && (clipindex < this.source6clips.Length))
            {
                this.SOURCE6.clip = this.source6clips[clipindex];
                this.SOURCE6.Play(delayy);
            }
        }
    }

    public void StopBgM()
    {
        // When music is muted the source is left as it is.
        if (!this.ismutemusic)
        {
            this.MUSICSOURCE.Stop();
        }
    }
}
