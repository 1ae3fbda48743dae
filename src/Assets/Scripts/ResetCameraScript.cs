using UnityEngine;

public class ResetCameraScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void ResetCamera() {
		GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
		// This fixed pose is paired with the orbit values below; change them together.
		camera.transform.position = new Vector3(15f, 21f, -5f);
        camera.transform.rotation = Quaternion.Euler(70, 0, 0);
        orbit orb = camera.GetComponent<orbit>();
		orb.radians_x = -1.564318f;
		orb.radians_y = 0.3662966f;
		orb.center = new Vector3(15f, 1f, 1f);
        orb.radius = 21;
    }
}
