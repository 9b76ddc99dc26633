/*
 * Plays sound clips loaded from Resources through a single AudioSource, created on first use and
 * shared by later calls.
 */
using UnityEngine;

public class MusicMgr
{
    private AudioSource m_AudioSource;

    /// <summary>
    /// Plays Resources Sound/name once at the given volume.
    /// </summary>
    public void PlayerSound(string name, float volume)
    {
        // Unity's null check also covers a destroyed source, so one is made again.
        if (m_AudioSource == null)
        {
            m_AudioSource = new GameObject("MusicMgr").AddComponent<AudioSource>();
        }
        m_AudioSource.PlayOneShot(Resources.Load<AudioClip>("Sound/" + name), volume);
    }

    public void PlayerSoundNormal()
    {
        PlayerSound("ClickNormal", 1.0f);
    }
}
