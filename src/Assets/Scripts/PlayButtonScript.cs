using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayButtonScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void PlayGame()
    {
        Debug.Log("JUST WORK");
        // Cleared on pause and win, so it is restored here.
        CubeMover.movable = true;
        SceneManager.LoadSceneAsync("GameScene");
        // GameScene replaces all scenes, then LoadingScene is added over it. AnimateIt removes
        // LoadingScene later.
        SceneManager.LoadSceneAsync("LoadingScene", LoadSceneMode.Additive);
    }
}
