/*
 * Plays music and one-shot sounds. Two music sources are switched by PlayMenuMusic and
 * PlayGameMusic, and their volumes are scaled by musicMasterVolume relative to their inspector
 * volumes. Play creates a temporary object under the main camera with an AudioSource for the
 * resolved clip, with volume scaled by soundMasterVolume. FindClip resolves names against the
 * labeled list or against child SoundsCollection objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; unlike the other managers, nothing creates it on demand.
    /// </summary>
    public static SoundManager instance;
    public List<LabeledSound> sounds;
    
    //changes every sound according to gameplay (mostly pitch)
    public bool slowMotion;
    /// <summary>
    /// This starts at 0, so SetupMusicVolume in Start mutes both tracks until SettingsManager sets
    /// the value from saved preferences.
    /// </summary>
    private float _musicMasterVolume;
    private float _soundMasterVolume;

    public float musicMasterVolume
    {
        get
        {
            return _musicMasterVolume;
        }
        set
        {
            _musicMasterVolume = value;
            SetupMusicVolume();
        }
    }

    public float soundMasterVolume
    {
        get
        {
            return _soundMasterVolume;
        }
        // The change affects only sounds started afterwards; sounds already playing keep their
        // volume.
        set
        {
            _soundMasterVolume = value;
        }
    }

    public AudioSource gameMusic;
    public AudioSource menuMusic;

    private Transform mainCameraObject;

    /// <summary>
    /// These are captured in Awake, before any scaling, so each change scales from the inspector
    /// value. For example, 0.8 at a master of 0.5 gives 0.4, and a master of 1 gives 0.8 again.
    /// </summary>
    private float initMenuMusicVolume;
    private float initGameMusicVolume;
    

    void Awake()
    {
		instance = this;
        initGameMusicVolume = gameMusic.volume;
        initMenuMusicVolume = menuMusic.volume;
        mainCameraObject = Camera.main.transform;
    }

    void Start()
    {
        SetupMusicVolume();
        PlayMenuMusic();

        // A sound with an empty label is labeled with its clip's name.
        for (int i = 0; i < sounds.Count; i++)
			if (sounds [i].label == string.Empty)
                sounds[i].label = sounds[i].clip.name;	//sets up all unmanually labeled sounds to have label's name same as sounds
    }

    public GameObject Play(string name, float volume = 0.5f)
    {
        GameObject sound = new GameObject();
        // Parented to the camera at local zero, so the sound plays at the listener's position.
        sound.transform.parent = mainCameraObject;
        sound.transform.localPosition = Vector3.zero;

        sound.AddComponent<AudioSource>();
        sound.audio.clip = FindClip(name);

        // Slow motion halves the pitch and doubles the volume. For example, a volume of 0.5 at a
        // master of 0.8 gives 0.8 instead of 0.4.
        if (slowMotion)
        {
            sound.audio.volume = 2f * volume * soundMasterVolume;
            sound.audio.pitch /= 2;
        }
        else sound.audio.volume = volume * soundMasterVolume;

        sound.audio.Play();


        sound.AddComponent<KillSound>();
        sound.name = "Sound: " + name;

        return sound;
    }

    public void PlayMenuMusic()
    {
        menuMusic.Play();
        gameMusic.Stop();
    }

    public void PlayGameMusic()
    {
        gameMusic.Play();
        menuMusic.Stop();
    }

    void SetupMusicVolume()
    {
        gameMusic.volume = initGameMusicVolume * musicMasterVolume;
        menuMusic.volume = initMenuMusicVolume * musicMasterVolume;
    }

    AudioClip FindClip(string name)
    {
        // For a name of the form "A.B", it looks up the child named A and asks its
        // SoundsCollection for label B; any parts after the second are ignored.
        if (name.Contains("."))
        {
            string[] splitedName = name.Split('.');

            Transform transformWithCollection = transform.FindChild(splitedName[0]);

            return transformWithCollection.gameObject.GetComponent<SoundsCollection>().FindClip(splitedName[1]);
        }
        else
        {
            // For a plain name, it checks this manager's own labeled sounds first, then falls back
            // to a child of that name and picks a random clip from its collection.
            for (int i = 0; i < sounds.Count; i++)
            {
                if (sounds[i].label == name)
                    return sounds[i].clip;
            }

            Transform transformWithCollection = transform.FindChild(name);


            SoundsCollection soundsCollection = transformWithCollection.gameObject.GetComponent<SoundsCollection>();

            // The integer Range excludes its upper bound, so each index in the collection is
            // equally likely.
            int randIndex = Random.Range(0, soundsCollection.sounds.Count);


            return soundsCollection.sounds[randIndex].clip;
        }
    }
}

/// <summary>
/// A label paired with a clip, which FindClip matches by name; an empty label is replaced with the
/// clip's name at Start.
/// </summary>
[System.Serializable]
public class LabeledSound
{
    public string label;
    public AudioClip clip;
}
