using UnityEngine;
using UnityEngine.UI;

public class WaterMovement : MonoBehaviour
{
	public float speed = 20f;
	private float timer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
		timer += Time.deltaTime;
		// Moves along local back at speed units per second, whatever the frame rate.
		transform.Translate(Vector3.back * speed * Time.deltaTime);
	}

	private void OnCollisionEnter(Collision other) {
		Debug.Log("Collision!!!");
		// Removed once it touches a collider tagged waterStop.
		if (other.collider.tag == "waterStop") {
			Destroy(transform.gameObject);
		}
	}
}
