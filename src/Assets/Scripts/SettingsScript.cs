using UnityEngine;
using UnityEngine.SceneManagement;

public class SettingsScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void GoToSettings()
    {

        // Hides the pause menu and its listener, so only the settings scene's listener plays.
        // Return goes back to the Pause tags.
        GameObject.FindGameObjectWithTag("PauseUI").transform.GetChild(0).gameObject.SetActive(false);
        GameObject.FindGameObjectWithTag("PauseCamera").GetComponent<AudioListener>().enabled = false;
        ReturnToPauseMenuScript.lastLoaded = "SettingsScene";
        ReturnToPauseMenuScript.returnTo = "Pause";
        SceneManager.LoadSceneAsync("Scenes/SettingsScene", LoadSceneMode.Additive);
    }
}
