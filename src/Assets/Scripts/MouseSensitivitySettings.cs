/*
 * Keeps the mouse settings in static fields so they outlive the settings scene, and sets the
 * slider and toggles from them each time it starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class MouseSensitivitySettings : MonoBehaviour
{
	public static float mouseSensitivity = 45f;
	private static float currentValue = 0.5f;
	public static bool invertX = false;
	public static float invertXMultiplyer = 1f;
	public static bool invertY = false;
	public static float invertYMultiplyer = 1f;

	public GameObject xToggle;
	public GameObject yToggle;
	// Start is called before the first frame update
	void Start()
    {
		xToggle.transform.GetComponent<Toggle>().isOn = invertX;
		yToggle.transform.GetComponent<Toggle>().isOn = invertY;
		transform.GetComponent<Slider>().value = currentValue;
	}

	public void changeMouseSensitivity(float newValue) {
		currentValue = newValue;
		// Maps slider value v to (v + 1) × 30, so the stored default 0.5 gives 45, which matches
		// mouseSensitivity's initial value.
		mouseSensitivity = (newValue + 1f) * 30;
		Debug.Log(mouseSensitivity);
	}
	public void changeInvertX() {
		invertX = !invertX;
		invertXMultiplyer *= -1;
		Debug.Log(invertXMultiplyer);
	}
	public void changeInvertY() {
		invertY = !invertY;
		invertYMultiplyer *= -1;
		Debug.Log(invertYMultiplyer);
	}
}
