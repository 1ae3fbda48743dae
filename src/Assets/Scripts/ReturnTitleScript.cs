/*
 * Loads HomeScene in single mode, closing every other loaded scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReturnTitleScript : MonoBehaviour
{
	public void ReturnToTitleScreen() {
		SceneManager.LoadScene("HomeScene");
	}
}
