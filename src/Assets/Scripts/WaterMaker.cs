using UnityEngine;
using UnityEngine.UI;

public class WaterMaker : MonoBehaviour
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
	/// Has no body, so leaving a collision does nothing.
	/// </summary>
	private void OnCollisionExit() {
		
	}
}
