/*
 * Plays game audio through the GameManager's AudioSource: background music loops there, while each
 * one-shot clip gets a temporary AudioSource under an "Audios" parent. Muting pauses the music,
 * the latest one-shot clip and FairyGUI's UI sounds together, and PlayAudio resumes them. A
 * PlayerPrefs flag picks between the two at startup. One-shot clips start only while the music is
 * playing, so they stay silent whenever audio is off.
 */
using FairyGUI;
using UnityEngine;



public class AudioSourceManager
{
    Transform parent;
    GameManager _gameManager;
    /// <summary>
    /// Only the most recently started one-shot source is tracked, so earlier ones still playing are
    /// not paused by StopAudio.
    /// </summary>
    AudioSource audioSourceClip;

    public AudioSourceManager(GameManager gameManager)
    {
       
        _gameManager = gameManager;
        parent = new GameObject("Audios").transform;
    }

    public void ReadAudioState()
    {
        //读取音频状态
        if (PlayerPrefs.GetInt(DataEvents.Data_audio_state)==1)
        {
            PlayAudio();
        }
        else
        {
            StopAudio();
        }
    }

    public void ChangeVolume(int value)
    {
        // Maps 0–100 to Unity's 0–1 volume range, e.g. 40 gives 0.4.
        _gameManager.audioSource.volume = value / 100f;
    }

    public void ChangeBGM()
    {
        _gameManager.audioSource.clip = _gameManager.AudioClips[0];
        _gameManager.audioSource.Play();
        _gameManager.audioSource.loop = true;
    }

    public void StopAudio()
    {
        if (_gameManager.audioSource.isPlaying)
        {
            _gameManager.audioSource.Pause();
            if (audioSourceClip != null)
            {
                audioSourceClip.Pause();
            }
            Stage.inst.soundVolume = 0;
        }
    }

    public void PlayAudio()
    {
        if (!_gameManager.audioSource.isPlaying)
        {
            _gameManager.audioSource.Play();

            if (audioSourceClip != null)
            {
                audioSourceClip.Play();
            }

            Stage.inst.soundVolume = 0.3f;
        }
    }

    public void OnPlayClip(string clipPath,float volume)
    {
        if (_gameManager.audioSource.isPlaying)
        {
            audioSourceClip = new GameObject().AddComponent<AudioSource>();
            audioSourceClip.volume = volume;
            audioSourceClip.clip = Resources.Load<AudioClip>(clipPath);
            audioSourceClip.Play();
            audioSourceClip.transform.SetParent(parent);
            // Destroyed after the clip's length. Unity's overloaded equality then makes
            // audioSourceClip compare equal to null, which the null checks in StopAudio and
            // PlayAudio rely on.
            GameObject.Destroy(audioSourceClip.gameObject, audioSourceClip.clip.length);
        }
    }


   
}
