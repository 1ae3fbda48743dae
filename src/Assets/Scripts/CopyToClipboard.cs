/*
 * Writes each generated piece as an OpenSCAD script into the folder typed into the FileInput
 * field, one numbered .scad file per piece, and then shows the saved status on the StatusText
 * label.
 */
using System.Collections;
using UnityEngine;
using TMPro;
using System.IO;
using UnityEngine.UI;

public class CopyToClipboard : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Copy()
    {
        string text = GameObject.FindGameObjectWithTag("FileInput").GetComponent<InputField>().text;
        ArrayList codes = new ArrayList();
        // Reads the static list that NewGenerator fills after generation, so Copy assumes
        // generation has finished and that each container has at least one child cube.
        foreach (GameObject peice in NewGenerator.PieceContainers)
        {
            int numitems = peice.transform.childCount;
            string cmd = "";
            Vector3 previous = peice.transform.GetChild(0).localPosition;
            for (int i = 0; i < numitems; i++)
            {
                Vector3 current = peice.transform.GetChild(i).localPosition;
                cmd += "translate ([" + (current.x * 10) + ", " + (current.y * 10) + ", " + (current.z * 10) + "]) cube(size=9.5);";
                // Also places a cube halfway to the previous child to bridge the gap between the
                // 9.5-sized cubes, so children at (0,0,0) then (1,0,0) add one at [5, 0, 0]. The
                // first child's midpoint is the child itself.
                cmd += "translate ([" + (current.x + previous.x) / 2f * 10 + ", " + (current.y + previous.y) / 2f * 10 + ", " + (current.z + previous.z) / 2f * 10 + "]) cube(size=9.5);";
                previous = current;
            }
            Debug.Log(cmd);
            codes.Add(cmd);
        }
        for (int i = 0; i < codes.Count; i++)
        {
            string cmd = (string)codes[i];
            File.WriteAllBytes(Path.Combine(text, i + ".scad"), System.Text.Encoding.UTF8.GetBytes(cmd));
        }
        GameObject.FindGameObjectWithTag("StatusText").GetComponent<TextMeshProUGUI>().text = "Status: Saved";
    }
    
}
