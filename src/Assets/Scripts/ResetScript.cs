using UnityEngine;

public class ResetScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void ResetCubes() 
    {
		int id = -1;
		foreach (GameObject obj in GameObject.FindGameObjectWithTag("cubegenerator").GetComponent<NewGenerator>().peiceContainers) {
			id += 1;
			// Restores the layout from NewGenerator.plot, piece N at x = 5N, by zeroing before
			// translating.
			obj.transform.position = Vector3.zero;
			obj.transform.Translate(new Vector3(id * 5, 0, 0));
		}
    }
}
