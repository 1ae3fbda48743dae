using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Moves this object around a circle and, once GameScene has loaded, removes the additive
/// LoadingScene.
/// </summary>
public class AnimateIt : MonoBehaviour
{
	private float velocity, timer,t;
    // Start is called before the first frame update
    void Start()
    {
        timer = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        velocity = Mathf.Abs(Mathf.Sin(timer));
        t += velocity / 100;
        // Circle of radius 30; the angle advances by |sin(timer)|/100 per frame, so the speed
        // pulses and briefly stops at multiples of pi seconds.
        transform.position = new Vector3(Mathf.Sin(t)*30, Mathf.Cos(t) * 30, 0);
        if (timer > 4)
        {
            if (SceneManager.GetSceneByName("GameScene").isLoaded)
            {
                SceneManager.UnloadSceneAsync("LoadingScene");
            }
            
        }
    }
}
