using UnityEngine;
using UnityEngine.SceneManagement;

public class SettingsScriptHome : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void openSettings() {
        GameObject.FindGameObjectWithTag("HomeUI").transform.GetChild(0).gameObject.SetActive(false);
        GameObject.FindGameObjectWithTag("HomeCamera").GetComponent<AudioListener>().enabled = false;
        // Same as the pause version, but the return restores the HomeUI and HomeCamera tags.
        ReturnToPauseMenuScript.lastLoaded = "SettingsScene";
        ReturnToPauseMenuScript.returnTo = "Home";
        SceneManager.LoadSceneAsync("Scenes/SettingsScene", LoadSceneMode.Additive);
    }
}
