using UnityEngine;

// The purchase spinner: shown while the store is asked, hidden when it answers.
public class DoRotate : MonoBehaviour
{
    public static DoRotate instance;

    void Awake()
    {
        instance = this;
        gameObject.SetActive(false);
    }

    void Update()
    {
        transform.Rotate(0, 0, -180 * Time.deltaTime);
    }

    public static void ShowRotate()
    {
        if (instance != null) instance.gameObject.SetActive(true);
    }

    public static void HideRotate()
    {
        if (instance != null) instance.gameObject.SetActive(false);
    }
}
