/*
 * Plays short UI sounds through one AudioSource fetched in Awake; each Play method swaps the clip
 * and restarts, so a new sound cuts off one still playing.
 */
using UnityEngine;

/// <summary>
/// RequireComponent makes Unity add an AudioSource, so GetComponent in Awake finds one.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class UISound : UnitySingleton<UISound>
{

    //unity components
    [SerializeField] AudioClip m_BtnClickAudio;
    [SerializeField] AudioClip m_CharacterUnlockAudio;
    [SerializeField] AudioClip m_CameraAudio;
    //internal status
    AudioSource m_AudioSource;


    void Awake()
    {
        m_AudioSource = GetComponent<AudioSource>();
    }

    public void PlayButtonClick()
    {
        m_AudioSource.clip = m_BtnClickAudio;
        m_AudioSource.Play();
    }
    public void PlayCharacterUnlock()
    {
        m_AudioSource.clip = m_CharacterUnlockAudio;
        m_AudioSource.Play();
    }
    public void PlayCamera()
    {
        m_AudioSource.clip = m_CameraAudio;
        m_AudioSource.Play();
    }
}
