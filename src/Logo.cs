/*
 * Waits sleepTime seconds after this object starts, then loads the scene named Main.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Logo : MonoBehaviour
{

    public float sleepTime = 5;

    void Start()
    {
        Invoke("LoadMainScene", sleepTime);
    }

    void LoadMainScene()
    {
        SceneManager.LoadScene("Main");
    }
}
