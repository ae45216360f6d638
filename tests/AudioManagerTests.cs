using UnityEngine;
using Xunit;

public class AudioManagerTests
{
    static AudioManager Manager()
    {
        TestGame.NewDevice();
        AudioManager audio = new GameObject("Sounds").AddComponent<AudioManager>();
        audio.listSounds = new[]
        {
            new Sound { soundName = "horn", soundClip = new AudioClip(), soundVolume = 0.5f, soundPitch = 0.8f, soundLoop = true },
            new Sound { soundName = "click", soundClip = new AudioClip(), soundVolume = 0.3f, soundPitch = 1f }
        };
        Engine.Frame();
        return audio;
    }

    [Fact]
    public void EachSoundGetsItsOwnSourceAndIsPlayedStoppedAndTurnedByName()
    {
        AudioManager audio = Manager();
        Sound horn = audio.listSounds[0];
        Assert.Same(horn.soundClip, horn.soundSource.clip);
        Assert.Equal((0.5f, 0.8f, true), (horn.soundSource.volume, horn.soundSource.pitch, horn.soundSource.loop));
        Assert.NotSame(horn.soundSource, audio.listSounds[1].soundSource);

        audio.soundPlay("horn");
        audio.soundPlay("nothing");
        Assert.True(horn.soundSource.isPlaying);
        Assert.False(audio.listSounds[1].soundSource.isPlaying);
        audio.soundVol("horn", 0.2f);
        audio.soundVol("nothing", 0.9f);
        Assert.Equal(0.2f, horn.soundSource.volume);
        audio.soundStop("nothing");
        Assert.True(horn.soundSource.isPlaying);
        audio.soundStop("horn");
        Assert.False(horn.soundSource.isPlaying);
    }

    [Fact]
    public void EffectsAreSilentOnlyWhileSfxActiveIsOne()
    {
        AudioManager audio = Manager();
        AudioSource click = audio.listSounds[1].soundSource;
        audio.soundSfx("click");
        Assert.True(click.isPlaying);

        click.Stop();
        PlayerPrefs.SetInt(audio.sfxActive, 1);
        audio.soundSfx("click");
        Assert.False(click.isPlaying);

        PlayerPrefs.SetInt(audio.sfxActive, 0);
        audio.soundSfx("click");
        Assert.True(click.isPlaying);
    }
}
