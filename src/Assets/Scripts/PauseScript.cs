using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseScript : MonoBehaviour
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
    /// Freezes piece moves, hides the game UI and its listener, then loads the pause menu
    /// additively over the game. ReturnScript undoes this.
    /// </summary>
    public void OpenPauseMenu() 
    {
        CubeMover.movable = false;
        GameObject.FindGameObjectWithTag("UI").transform.GetChild(0).gameObject.SetActive(false);
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioListener>().enabled = false;
        SceneManager.LoadSceneAsync("Scenes/PauseMenu", LoadSceneMode.Additive);
    }
}
