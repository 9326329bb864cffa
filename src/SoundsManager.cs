/*
 * Holds the game's clips on one object that persists across scenes and plays them through that
 * object's AudioSource. The first instance to start is kept and starts the audiosource field after
 * a delay, while any later copy destroys its own GameObject. The static helpers play one-shot
 * clips on instance, so they act only once a SoundsManager has started; most of them return
 * quietly when instance is null.
 */
using UnityEngine;

public class SoundsManager : MonoBehaviour
{
    public static SoundsManager instance;
    public AudioClip Pick;
    public AudioClip LoadPanel;
    public AudioClip Put;
    public AudioClip KeySound;
    public AudioClip InvokeTool;
    public AudioClip OpenTool;
    public AudioClip Back;
    public AudioClip OpenDoor;
    public AudioClip RealOpenDoor;
    public AudioClip Congratulations;
    public AudioClip Bubble;
    public AudioClip magic;
    public AudioSource audiosource;
    /// <summary>
    /// Volume scale passed to PlayOneShot; 1 plays clips at their own volume.
    /// </summary>
    private float gameSound = 1f;
    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
        // Runs after the assignment, so a copy started while another instance exists removes
        // itself.
        if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
        
        

        DontDestroyOnLoad(gameObject);
        // PlayDelayed takes seconds, so playback begins 2 s after this call.
        audiosource.PlayDelayed(2);
    }

    //音乐暂停
    public void PauseMusic()
    {
        // Acts on the first AudioSource that GetComponent finds on this object, which may not be
        // the audiosource field if more than one is attached.
        GetComponent<AudioSource>().Pause();
    }
    //音乐播放
    public void PlayMusic()
    {
        GetComponent<AudioSource>().Play();
    }
    public static void Play_magic()
    {
        // PlayOneShot layers the clip over whatever is playing without stopping it.
        instance.GetComponent<AudioSource>().PlayOneShot(instance.magic);
    }
    public static void Play_RealOpenDoor()
    {
        instance.GetComponent<AudioSource>().PlayOneShot(instance.RealOpenDoor);
    }
    public static void Play_OpenDoor()
    {
        instance.GetComponent<AudioSource>().PlayOneShot(instance.OpenDoor);
    }
    public static void PlaySound_Pick()
    {
        if (instance == null)
        {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.Pick);
    }
    public static void PlaySound_LoadPanel()
    {
        if (instance == null)
        {
            return;
        }
        // Passes gameSound as the volume scale, unlike PlaySound_Pick and the first three helpers,
        // which play at full scale.
        instance.GetComponent<AudioSource>().PlayOneShot(instance.LoadPanel, instance.gameSound);
    }
    public static void PlaySound_PutOrDoor()
    {
        if (instance == null)
        {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.Put, instance.gameSound);
    }
    public static void PlaySound_Key()
    {
        if (instance == null)
        {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.KeySound, instance.gameSound);
    }
    public static void PlaySound_UseTool()
    {
        if (instance == null)
        {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.InvokeTool, instance.gameSound);
    }
    public static void PlaySound_OpenTool()
    {
        if (instance == null)
        {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.OpenTool, instance.gameSound);
    }
    public static void PlaySound_Back()
    {
        if (instance == null)
        {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.Back, instance.gameSound);
    }
    public static void PlaySound_OpenDoor()
    {
        if (instance == null)
        {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.OpenDoor, instance.gameSound);
    }
    public static void PlaySound_Congratulation()
    {
        if (instance == null)
        {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.Congratulations, instance.gameSound);
        Debug.Log("con");
    }
    public static void PlaySound_Bubble()
    {
        if (instance == null)
        {
            return;
        }
        instance.GetComponent<AudioSource>().PlayOneShot(instance.Bubble, instance.gameSound);
    }
    public static void PlayAClip(AudioClip au, float strength)
    {
        if (instance == null)
        {
            return;
        }
        // strength is the volume scale for this one shot, for example 0.5 for half volume.
        instance.GetComponent<AudioSource>().PlayOneShot(au, strength);
    }
}
