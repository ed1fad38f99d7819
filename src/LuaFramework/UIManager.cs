/*
 * Connects callers to the framework's managers and the audio player. Init starts the app facade
 * when PanelMangager is still null, and otherwise only re-runs GameMangager.Init. SetContentPath
 * stores the content root. The audio section loads clips by name from one fixed asset bundle and
 * passes them to the AudioManager singleton. The overloads chain down to the four-argument forms
 * with defaults of volume 1 and pitch 1, and loop false for sounds or true for music.
 */
using System;
using UnityEngine;
using LuaFramework;


namespace LuaFramework
{
public class UIManager : Manager
{
    private void Start()
    {

    }

    private void Update()
    {

    }

    public void Init()
    {
        if (PanelMangager == null)
        {
            AppFacade.Instance.StartUp();
        }
        else
        {
            ReEnterLua();
        }

    }

    public void ReEnterLua()
    {
        GameMangager.Init();
    }

    public void SetContentPath(string path)
    {
        // A slash is always appended, so "a/b" becomes "a/b/". A path that already ends in a slash
        // gets a second one.
        Util.AppContentsPath = path + "/";
    }
    #region AudioManager
    public AudioClip LoadAudioClip(string audioName)
    {
        // Every clip comes from the same bundle, named by lowercasing the prefix and adding
        // ".unity3d".
        string path = "GameScene_Asset_Audio".ToLower() + ".unity3d";
        AudioClip obj = ResManager.LoadAsset<AudioClip>(path, audioName);
        return obj;
    }
    public void PlayAudio(string audioName)
    {
        PlayAudio(audioName, 1.0f);
    }
    public void PlayAudio(string audioName, float volume)
    {
        PlayAudio(audioName, volume, 1.0f);
    }

    public void PlayAudio(string audioName, float volume, float pitch)
    {
        PlayAudio(audioName, volume, pitch, false);
    }

    public void PlayAudio(string audioName, float volume, float pitch, bool bLoop)
    {

        AudioClip clip = LoadAudioClip(audioName);

        // A clip that fails to load is skipped without an error, so a wrong name plays nothing.
        if (clip == null)
        {
            return;
        }
        LuaFramework.AudioManager.Instance.PlaySound(clip, volume, pitch, bLoop);
    }

    public void PlayBgm(string audioName)
    {
        PlayBgm(audioName, 1.0f);
    }

    public void PlayBgm(string audioName, float volume)
    {
        PlayBgm(audioName, volume, 1.0f);
    }

    public void PlayBgm(string audioName, float volume, float pitch)
    {
        PlayBgm(audioName, volume, pitch, true);
    }

    public void PlayBgm(string audioName, float volume, float pitch, bool bLoop)
    {
        AudioClip clip = LoadAudioClip(audioName);

        if (clip == null)
        {
            return;
        }
        LuaFramework.AudioManager.Instance.PlayBgm(clip, volume, pitch, bLoop);
    }

    public void PauseBgm()
    {
        LuaFramework.AudioManager.Instance.PauseBgm();
    }

    public void ResumeBgm()
    {
        LuaFramework.AudioManager.Instance.ResumeBgm();
    }

    #endregion
}
}
