using UnityEngine;

public class MusicaManager : MonoBehaviour
{
    /// <summary>
    /// Filled in Start from this object's AudioSource, so the volume calls must not run before
    /// Start.
    /// </summary>
    public AudioSource audioSources;

    public float initialVolume = 0.25f;

    private void Awake()
    {
        // Survives scene loads, so later scenes find the same music player.
        DontDestroyOnLoad(gameObject);
    }
    // Start is called before the first frame update
    void Start()
    {
        audioSources = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Puts the volume back to initialVolume, not to whatever it was before it was lowered.
    /// </summary>
    public void AumentaVolume()
    {
        audioSources.volume = initialVolume;
    }

    public void AbaixaVolume(float volume)
    {
        audioSources.volume = volume;
    }
}
