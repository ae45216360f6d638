/*
 * Keeps a table of named sounds, gives each its own AudioSource on Awake, and plays, stops or
 * re-levels them by looking them up by name.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public Sound[] listSounds;
    public string radioActive = "radioActive";
    public string sfxActive = "sfxActive";
    public string menuActive = "menuActive";
    void Start()
    {
        
    }

    void Awake()
    {
        foreach (Sound s in listSounds)
        {
            // One AudioSource is added per Sound in Awake, so the sources exist before Start
            // methods call the play methods.
            s.soundSource = gameObject.AddComponent<AudioSource>();
            s.soundSource.clip = s.soundClip;
            s.soundSource.volume = s.soundVolume;
            s.soundSource.pitch = s.soundPitch;
            s.soundSource.loop = s.soundLoop;
            
        }
    }

    public void soundPlay(string name)
    { 
        // Array.Find returns the first Sound with a matching name, or null, so an unknown name
        // does nothing.
        Sound s = System.Array.Find(listSounds, sound => sound.soundName == name);
        if (s != null)
            s.soundSource.Play();
    }

    public void soundSfx(string name)
    {
        // Effects play only when the stored sfxActive flag is not 1; a missing key reads as 0, so
        // effects play by default.
        if(PlayerPrefs.GetInt(sfxActive) != 1)
        {
            Sound s = System.Array.Find(listSounds, sound => sound.soundName == name);
            if (s != null)
                s.soundSource.Play();
        }
        
    }

    public void soundStop(string name)
    {
        Sound s = System.Array.Find(listSounds, sound => sound.soundName == name);
        if (s != null)
            s.soundSource.Stop();
    }
    public void soundVol(string name, float volume)
    {
        Sound s = System.Array.Find(listSounds, sound => sound.soundName == name);
        if (s != null)
            s.soundSource.volume = volume;
    }
}
