using UnityEngine;
using UnityEngine.SceneManagement;

public class ReturnScript : MonoBehaviour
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
    /// Undoes OpenPauseMenu: restores movement, the game UI and the main listener, then unloads the
    /// additive pause scene.
    /// </summary>
    public void ReturnToGame()
    {
       CubeMover.movable = true;
       GameObject.FindGameObjectWithTag("UI").transform.GetChild(0).gameObject.SetActive(true);
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioListener>().enabled = true;
        SceneManager.UnloadSceneAsync("Scenes/PauseMenu");
    }
}
