/*
 * Gives sound effects and background music an AudioSource each, both added in Awake, so playing
 * one never cuts off the other. Every play call sets clip, volume, pitch and loop on its source
 * before starting it.
 */
using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// Plays sounds on one audio source and background music on another.
    /// </summary>
    public class AudioManager : SingletonMonoBehaviour<AudioManager>
    {
        private AudioSource sound;
        private AudioSource bgm;

        protected override void Awake()
        {
            base.Awake();
            // Awake must run before any play call, since the sources exist only from this point.
            sound = gameObject.AddComponent<AudioSource>();
            bgm = gameObject.AddComponent<AudioSource>();
        }

        static void Play(AudioSource source, AudioClip clip, float volume, float pitch, bool loop)
        {
            source.clip = clip;
            source.volume = volume;
            source.pitch = pitch;
            source.loop = loop;
            // Starting a new clip on a source stops whatever that source was playing.
            source.Play();
        }

        public void PlaySound(AudioClip clip, float volume, float pitch, bool loop)
        {
            Play(sound, clip, volume, pitch, loop);
        }

        public void PlayBgm(AudioClip clip, float volume, float pitch, bool loop)
        {
            Play(bgm, clip, volume, pitch, loop);
        }

        public void PauseBgm()
        {
            bgm.Pause();
        }

        public void ResumeBgm()
        {
            // Resumes from the point where PauseBgm stopped.
            bgm.UnPause();
        }

        public void Reset()
        {
            sound.Stop();
            bgm.Stop();
            sound.clip = null;
            bgm.clip = null;
        }
    }
}
