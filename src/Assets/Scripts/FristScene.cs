/*
 * Shows Intro when the saved "Intro" value is 0 or missing; otherwise loads build scene index 1
 * asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FristScene : MonoBehaviour
{
    public GameObject Intro;
    private void Start()
    {
        if (PlayerPrefs.GetInt("Intro", 0) == 0)
        {
            Intro.SetActive(true);
        }
        else
        {
            SceneManager.LoadSceneAsync(1);
        }
    }

}
