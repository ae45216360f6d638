/*
 * Serializable settings for one named clip, with volume and pitch limited to 0–1, a loop flag, and
 * a runtime AudioSource hidden from the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class Sound {
    public string soundName;
    public AudioClip soundClip;

    [Range(0f, 1f)]
    public float soundVolume;

    [Range(0f, 1f)]
    public float soundPitch;
    public bool soundLoop;

    [HideInInspector]
    public AudioSource soundSource;
}
