/*
 * Shows only the Setting-tagged object whose name is SetNewSetting.scene plus "s", so value 2
 * activates "2s". Update re-applies this whenever that static value changes.
 */
using UnityEngine;

public class SetttingChanger : MonoBehaviour
{
    private int current;
    private GameObject[] scenes;
    // Start is called before the first frame update
    void Start()
    {
        // Finds only objects that are active at this moment, so every setting object must start
        // active.
        scenes = GameObject.FindGameObjectsWithTag("Setting");
        updateScene();
    }
    private void updateScene() {
        foreach (GameObject scene in scenes) {
            if (scene.name == SetNewSetting.scene + "s") {
                current = SetNewSetting.scene;
                scene.active = true;
            } else {
                scene.active = false;
            }
            Debug.Log(SetNewSetting.scene + "s");
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (current != SetNewSetting.scene) {
            updateScene();
        }
    }
}
