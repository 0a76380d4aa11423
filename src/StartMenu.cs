using UnityEngine;
using UnityEngine.SceneManagement;

public class StartMenu : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Start"))
        {
            // Async load, so input keeps being read until the scene switches.
            SceneManager.LoadSceneAsync("Main");
        }
        if (Input.GetButtonDown("Cancel"))
        {
            // Has no effect in the editor; only quits in a built player.
            Application.Quit();
        }
    }
}
