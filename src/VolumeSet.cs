using UnityEngine;
using UnityEngine.UI;

public class VolumeSet : MonoBehaviour {
    
    Slider slider;
    AudioSource audiosource;
    public int game1BG0;

	// Use this for initialization
    void Start () {
        slider = GetComponent < Slider>();
        
        slider.onValueChanged.AddListener(ChangeVolume);
        
        // Waits half a second so SoundsManager.instance exists; until then ChangeVolume has no
        // source and does nothing.
        Invoke("SetsAudiosource",0.5f);
    }

    void ChangeVolume(float value)
    {
        if (audiosource != null)
        {
            audiosource.volume = value;
        }
    }

    void SetsAudiosource()
    {
        // 0 uses the manager's audiosource field; any other value uses the AudioSource on the
        // manager object.
        if (game1BG0 == 0)
        {
            audiosource = SoundsManager.instance.audiosource;
        }
        else
        {
            audiosource = SoundsManager.instance.GetComponent<AudioSource>();
        }
    }
}
