/*
 * On Awake, loads every AudioClip under the Resources folder Audios into a dictionary keyed by
 * clip name. It then plays clips by name as one-shots through a single AudioSource, reusing one
 * already on the object or adding one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : UFSingleton<AudioManager>
{
    #region Variables
    static string audioFilePath = string.Empty;

    AudioSource audioSource;
    public Dictionary<string, AudioClip> allAudios = new Dictionary<string, AudioClip>();
    #endregion

    #region LifeCycle
    void Awake()
    {
        Initial();
    }
    #endregion

    #region Methods

    #region Public
    public void PlayAudio(string audioName)
    {
        AudioClip hit;
        // An unknown name only logs a message, and PlayOneShot lets several clips overlap on the
        // same source.
        if (allAudios.TryGetValue(audioName, out hit))
        {
            audioSource.PlayOneShot(hit);
        }
        else
        {
            Debug.Log("音频文件不存在:"+audioName);
        }
    }

    public void LoopPlayAudio(string audioName)
    {

    }
    #endregion

    #region Private

    IEnumerator _LoopPlayAudio(AudioClip audioClip)
    {
        var length = audioClip.length;

        while (true)
        {

        }

    }

    void Initial()
    {
        audioSource = base.GetComponent<AudioSource>();
        if (audioSource == null)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }
        CacheAudiosFromResources();
    }

    void CacheAudiosFromResources()
    {
        audioFilePath = "Audios";
        AudioClip[] allAudioClips = Resources.LoadAll<AudioClip>(audioFilePath);
        for (int i = 0; i < allAudioClips.Length; i++)
        {
            // Keys are clip names, so two clips with the same name in different subfolders make
            // Add throw.
            allAudios.Add(allAudioClips[i].name, allAudioClips[i]);
        }
        DebugTools.Log("Audio", "缓存完成,数量:" + allAudios.Count);
    }




    #endregion
    #endregion
}
