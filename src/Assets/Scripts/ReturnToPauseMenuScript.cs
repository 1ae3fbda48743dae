using UnityEngine;
using UnityEngine.SceneManagement;

public class ReturnToPauseMenuScript : MonoBehaviour
{
    /// <summary>
    /// Set by the opening button before its additive load. returnTo is a tag prefix: "Pause" finds
    /// PauseUI/PauseCamera, and "Home" finds HomeUI/HomeCamera.
    /// </summary>
    public static string lastLoaded;
    public static string returnTo;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void returnToPauseMenu() 
    {
        GameObject.FindGameObjectWithTag(returnTo + "UI").transform.GetChild(0).gameObject.SetActive(true);
        GameObject.FindGameObjectWithTag(returnTo + "Camera").GetComponent<AudioListener>().enabled = true;
        GameObject.FindGameObjectWithTag("SettingsCamera").GetComponent<AudioListener>().enabled = false;
        SceneManager.UnloadSceneAsync(lastLoaded);
    }
}
