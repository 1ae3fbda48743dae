using UnityEngine;
using UnityEngine.UI;

public class ChangeMusic : MonoBehaviour {

	/// <summary>
	/// Static so the choice survives scene loads; Start copies it back into the Toggle.
	/// </summary>
	public static bool isOn = true;
	// Start is called before the first frame update
	void Start() {
		transform.GetComponent<Toggle>().isOn = isOn;
	}

	// Update is called once per frame
	void Update() {

	}
	public void changeMusicState(bool newValue) {
		isOn = newValue;
		Debug.Log(isOn);
	}
}
