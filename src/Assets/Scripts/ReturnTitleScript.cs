using UnityEngine;

public class ReturnTitleScript : MonoBehaviour
{
	public void ReturnToTitleScreen() {
		Application.Quit();
	}
}
