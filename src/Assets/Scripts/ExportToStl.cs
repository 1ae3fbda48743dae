using UnityEngine;
using UnityEngine.SceneManagement;

public class ExportToStl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Opens ExportScene over the pause menu and records how ReturnToPauseMenuScript gets back.
    /// </summary>
    public void EportToSTL() 
    {
        GameObject.FindGameObjectWithTag("PauseUI").transform.GetChild(0).gameObject.SetActive(false);
        // Unity warns when more than one AudioListener is active, so the pause camera's listener
        // is turned off first.
        GameObject.FindGameObjectWithTag("PauseCamera").GetComponent<AudioListener>().enabled = false;
        // returnTo "Pause" makes the return look up the PauseUI and PauseCamera tags.
        ReturnToPauseMenuScript.lastLoaded = "ExportScene";
        ReturnToPauseMenuScript.returnTo = "Pause";
        SceneManager.LoadSceneAsync("ExportScene", LoadSceneMode.Additive);
    }
}
