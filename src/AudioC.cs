using UnityEngine;

public class AudioC : MonoBehaviour
{

    public AudioClip bgMusic;
    public AudioSource AudioControl;

    void Awake()
    {
        // Awake runs before Start, so Play has this source.
        AudioControl = GetComponent<AudioSource>();
    }
    // Use this for initialization
    void Start()
    {

        AudioControl.Play();

    }

    // Update is called once per frame
    void Update()
    {
    }
}
