/*
 * Plays the looping background music and one-shot sounds through two AudioSources on one object,
 * which is made when the instance is first used. The two mute choices are read from PlayerPrefs in
 * the constructor and written back by their setters, stored as 1 for off and 0 for on. Switching
 * the music changes playback at once. Turning sounds off only silences later PlaySound calls.
 */
using UnityEngine;

namespace Utils
{
    public class SoundManager
    {
        private static SoundManager _instance;

        private AudioSource bgMusic;

        private AudioSource sound;

        private bool _isStopBgMusic;

        private bool _isStopSound;

        public static SoundManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SoundManager();
                }

                return _instance;
            }
        }

        private SoundManager()
        {
            GameObject go = new GameObject("SoundManager");
            // DontDestroyOnLoad keeps the object and both sources alive across scene loads.
            Object.DontDestroyOnLoad(go);
            bgMusic = go.AddComponent<AudioSource>();
            bgMusic.clip = Resources.Load<AudioClip>("Sound/bgm");
            bgMusic.loop = true;
            sound = go.AddComponent<AudioSource>();
            _isStopBgMusic = PlayerPrefs.GetInt("IsStopBgMusic", 0) == 1;
            _isStopSound = PlayerPrefs.GetInt("IsStopSound", 0) == 1;
        }

        // Saved as 1 when the music is off.
        public bool IsStopBgMusic
        {
            get { return _isStopBgMusic; }
            set
            {
                _isStopBgMusic = value;
                PlayerPrefs.SetInt("IsStopBgMusic", value ? 1 : 0);
                if (value)
                {
                    bgMusic.Stop();
                }
                else
                {
                    bgMusic.Play();
                }
            }
        }

        // Saved as 1 when the sounds are off.
        public bool IsStopSound
        {
            get { return _isStopSound; }
            set
            {
                _isStopSound = value;
                PlayerPrefs.SetInt("IsStopSound", value ? 1 : 0);
            }
        }

        public void PlayBgMusic()
        {
            // This honours the saved choice, so the start-up call from Main stays silent when the
            // music was turned off.
            if (!_isStopBgMusic)
            {
                bgMusic.Play();
            }
        }

        public void PlaySound(string name)
        {
            if (!_isStopSound)
            {
                // The clip is loaded from Resources on every call, from "Sound/" followed by the
                // name.
                sound.PlayOneShot(Resources.Load<AudioClip>("Sound/" + name));
            }
        }
    }
}
