using UnityEngine;
using TMPro;

public class SetNewSetting : MonoBehaviour
{
    /// <summary>
    /// Static dropdown index; it survives scene loads and is read by SetttingChanger.
    /// </summary>
    public static int scene;
    public TMP_Dropdown d;
    // Start is called before the first frame update
    void Start()
    {
        d.value = scene;
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    public void setNewSettings() {
        scene = d.value;
    }
}
