/*
 * Places 27 invisible cube colliders over a 3×3×3 target area and declares a win once every cell
 * of the static cubes grid is true. Each WinCube receives its cell index. win then stops piece and
 * camera movement, plays the particle effect and loads WinScene five seconds later.
 */
using UnityEngine;
using System.Threading.Tasks;
using System;
using UnityEngine.SceneManagement;

public class WinChecker : MonoBehaviour
{
    public static bool[,,] cubes = new bool[3, 3, 3];
    public static bool hasWon = false;
    // Start is called before the first frame update
    void Start()
    {
        // Static fields outlive scene loads, so both are reset for each new game.
        hasWon = false;
        cubes = new bool[3, 3, 3];
        for (int x = 1; x < 4; x++)
        {
            for (int y = 1; y < 4; y++)
            {
                for (int z = 1; z < 4; z++)
                {
                    GameObject gameObject = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    // Loop values 1..3 map to world x 14..16, y 0..2 and z 1..3, and to cell
                    // indices 0..2.
                    gameObject.transform.position = new Vector3(x+13, y-1, z);
                    gameObject.GetComponent<MeshRenderer>().enabled = false;
                    WinCube winCube = gameObject.AddComponent<WinCube>();
                    winCube.x = x-1;
                    winCube.y = y-1;
                    winCube.z = z-1;
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        bool check = false;
        foreach(bool b in cubes)
        {
            if(!b)
            {
                check = true;
                break;
            }
        }
        if(!check)
        {
            win();
        }
    }
    private async void SwitchToWinScene() {
        await Task.Delay(TimeSpan.FromSeconds(5));
        hasWon = false;
        SceneManager.LoadSceneAsync("WinScene");
    }
    private void win()
    {
        if (!hasWon) {
            hasWon = true;
            CubeMover.movable = false;
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<orbit>().enabled = false;
            GameObject.FindGameObjectWithTag("WinParticleEffect").GetComponent<ParticleSystem>().Play();
            // Clearing the grid stops Update from calling win on later frames. hasWon is reset
            // only just before WinScene loads.
            cubes = new bool[3, 3, 3];
            SwitchToWinScene();
        }
        
    }
}
