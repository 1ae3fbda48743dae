using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayCredits : MonoBehaviour
{
	private float timer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
		timer += Time.deltaTime;
		// After 2 seconds, HomeScene replaces this scene.
		if (timer > 2) {
			SceneManager.LoadScene("HomeScene");
		}
    }
}
