/*
 * Plays sounds loaded from the Resources "sound/" folder through a pool of AudioSource components
 * added to this object, and applies one global mute setting that is saved in PlayerPrefs. Start
 * reads the saved setting, or uses on when none exists, and hands it to setActive, which mutes or
 * unmutes every pooled source and saves the setting again. PauseAudio and PlayAudio mute or unmute
 * the pool for a while without changing the saved setting. playAudio gets a source from
 * getAudioSource, which reuses an idle one or adds a new one muted to match the setting.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class AudioManager : Singleton<AudioManager>
{
    /// <summary>
    /// Base name of the PlayerPrefs key; GeneralConfig.getPlayerPrefsKey turns it into the key
    /// actually read and written.
    /// </summary>
    private static string PLAYERPREF_SOUND_ACTIVE = "SOUND_ACTIVE";
    /// <summary>
    /// Pool of sources created by getAudioSource; entries are reused and never removed.
    /// </summary>
    List<AudioSource> audioSources = new List<AudioSource>();
    /// <summary>
    /// Global sound setting; true means sources play audibly.
    /// </summary>
    bool active = true;

    public void Start()
    {
        // The setting is stored as an int, so Convert.ToBoolean maps 0 to off and any other value
        // to on; with no saved key, sound starts on.
        if (PlayerPrefs.HasKey(GeneralConfig.getPlayerPrefsKey(PLAYERPREF_SOUND_ACTIVE)))
            setActive(System.Convert.ToBoolean(PlayerPrefs.GetInt(GeneralConfig.getPlayerPrefsKey(PLAYERPREF_SOUND_ACTIVE))));
        else
            setActive(true);
    }

    /// <summary>
    /// SET ON OR OFF THE SOUND
    /// </summary>
    public void setActive(bool value)
    {
        active = value;

        foreach (AudioSource audioSource in audioSources)
            audioSource.mute = !value;
        
        // Stored as 1 for on and 0 for off, matching how Start reads it back.
        PlayerPrefs.SetInt(GeneralConfig.getPlayerPrefsKey(PLAYERPREF_SOUND_ACTIVE), System.Convert.ToInt32(value));
        PlayerPrefs.Save();
    }
    
    public void PauseAudio()
    {
        // When sound is switched off every source is already muted, so pausing has nothing to do.
        if (!active)
            return;

        foreach (AudioSource audioSource in audioSources)
            audioSource.mute = true;
    }


    public void PlayAudio()
    {
        // Unmuting is skipped while sound is off, so a pause and resume cannot override the
        // player's setting.
        if (!active)
            return;

        foreach (AudioSource audioSource in audioSources)
            audioSource.mute = false;
    }


    public bool isActive()
    {
        return active;
    }

    /// <summary>
    /// STOP AUDIOSOURCE PATTERN
    /// </summary>
    public void StopAudio(string name)
    {
        // Matches on clip name, which only looped sounds set; one-shot sounds leave clip null and
        // are never stopped here.
        foreach (AudioSource audioSource in audioSources)
            if (audioSource.clip != null && audioSource.clip.name == name)
                    audioSource.Stop();
    }

    /// <summary>
    /// PLAY SOUND IN AUDIOS SOURCE Pattern
    /// </summary>
    public AudioSource playAudio(string name, float volume = 1f, bool loop = false)
    {
        AudioSource audioSource = getAudioSource();
        // Clears any clip left from an earlier use of this reused source.
        audioSource.clip = null;
        audioSource.volume = volume;
        audioSource.loop = loop;

        // Looped sounds are assigned as the source's clip and named so StopAudio can find them;
        // other sounds are fired with PlayOneShot and leave clip null.
        if(loop) {
            audioSource.clip = Resources.Load((new StringBuilder()).Append("sound/").Append( name).ToString()) as AudioClip;
            audioSource.clip.name = name;
            audioSource.Play();
        }
        else
            audioSource.PlayOneShot(Resources.Load((new StringBuilder()).Append("sound/").Append(name).ToString()) as AudioClip);

        return audioSource;
    }

    /// <summary>
    /// GET ROBUST AVAILABLE AUDIOSOURCE
    /// </summary>
    AudioSource getAudioSource()
    {
        // A source counts as free only when it is not playing; muted sources that are still
        // playing stay taken.
        foreach (AudioSource audioSource in audioSources)
            if (!audioSource.isPlaying)
                return audioSource;

        AudioSource newAudioSource = gameObject.AddComponent<AudioSource>();
        // A new source starts muted when sound is off, so it obeys the setting without a call to
        // setActive.
        newAudioSource.mute = !isActive();
        audioSources.Add(newAudioSource);

        return newAudioSource;
    }
}
