using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Slider values are mixer levels in decibels; the text adds 80, so -80 dB shows 0 and 0 dB shows
/// 80.
/// </summary>
public class OptionsMenu : MonoBehaviour
{
    // Reference to main audio mixer
    [Tooltip("Main audio mixer")]
    [SerializeField] protected AudioMixer m_audioMixer;
    // sliders to allow the player to change the volume
    [Tooltip("Slider for the various music groups")]
    [SerializeField] protected Slider m_masterSlider;
    [Tooltip("Slider for the various music groups")]
    [SerializeField] protected Slider m_musicSlider;
    [Tooltip("Slider for the various music groups")]
    [SerializeField] protected Slider m_sfxSlider;
    // texts to show the value of the volume
    [Tooltip("Text for the values of the various sliders")]
    [SerializeField] protected Text m_masterText;
    [Tooltip("Text for the values of the various sliders")]
    [SerializeField] protected Text m_musicText;
    [Tooltip("Text for the values of the various sliders")]
    [SerializeField] protected Text m_sfxText;

    // Sets the master volume to the value of the slider
    public void SetMasterVolume()
    {
        // Set text to new value
        m_masterText.text = (m_masterSlider.value + 80.0f).ToString();
        // Set master volume to new value
        m_audioMixer.SetFloat("MasterVolume", m_masterSlider.value);
    }

    // Sets the music volume to the value of the slider
    public void SetMusicVolume()
    {
        // Set text to new value
        m_musicText.text = (m_musicSlider.value + 80.0f).ToString();
        // Set music volume to new value
        m_audioMixer.SetFloat("MusicVolume", m_musicSlider.value);
    }

    // Sets the sfx volume to the value of the slider
    public void SetSFXVolume()
    {
        // Set text to new value
        m_sfxText.text = (m_sfxSlider.value + 80.0f).ToString();
        // Set sfx volume to new value
        m_audioMixer.SetFloat("SFXVolume", m_sfxSlider.value);
    }

    // Sets the values to their defaults in the sliders
    public void ResetDefaultValues()
    {
        // Reset slider values to 0
        m_masterSlider.value = 0;
        // 0 dB is the default; any change handlers on the sliders run for these assignments.
        m_musicSlider.value = 0;
        m_sfxSlider.value = 0;
    }

    // Initializes everything once
    public void OnStartUp()
    {
        // Store audio for reassignment
        float masterValue;
        // Get the data fromm the master mixer (and set words equal)
        m_audioMixer.GetFloat("MasterVolume", out masterValue);
        // Set the slider's value to the value of the mixer
        m_masterSlider.value = masterValue;
        // Assign it to the text tp match slider;
        m_masterText.text = (masterValue + 80.0f).ToString();

        // Store music value for reassignment
        float musicValue;
        // Get the data fromm the music mixer (and set words equal)
        m_audioMixer.GetFloat("MusicVolume", out musicValue);
        // Set the slider's value to the value of the mixer
        m_musicSlider.value = musicValue;
        // Assign it to the text tp match slider;
        m_musicText.text = (musicValue + 80.0f).ToString();

        // Store sfx value for reassignment
        float sfxValue;
        // Get the data fromm the sfx mixer (and set words equal)
        m_audioMixer.GetFloat("SFXVolume", out sfxValue);
        // Set the slider's value to the value of the mixer
        m_sfxSlider.value = sfxValue;
        // Assign it to the text tp match slider;
        m_sfxText.text = (sfxValue + 80.0f).ToString();

    }

    // Start is called before the first frame update
    void Start()
    {
        // Reads the mixer into the sliders on each Start so the UI matches levels set in another
        // scene.
        OnStartUp();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
