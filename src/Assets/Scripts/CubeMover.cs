/*
 * Moves the selected piece container either one step per W, A, S or D press or by snapping it
 * under the mouse ray. PeiceSelector writes selected and doubleclick into the instance that Start
 * registers, and the static movable flag lets other scripts freeze all movement.
 */
using System.Collections;
using UnityEngine;

public class CubeMover : MonoBehaviour
{
	private ArrayList peices = new ArrayList();
	public LayerMask hitLayers;
	public int selected = -1;
	public bool doubleclick;
	public orbit mainCameraOrbit;
	public static bool movable = true;

	// Start is called before the first frame update
	void Start()
    {
		PeiceSelector.moveScript = this;
	}

    // Update is called once per frame
    void Update()
    {
		checker();
		mover();
    }
	private void checker() {
		if (peices.Count == 0 && transform.parent.GetComponent<NewGenerator>().hasGenerated) {
			// Takes the generator's list only once generation has filled it, because selected is
			// used as an index into this list.
			peices = transform.parent.GetComponent<NewGenerator>().peiceContainers;
		}
	}
	private void mover() {
		if (selected != -1 && movable) {
			if (Input.GetKeyDown(KeyCode.W)) {
				((GameObject)peices[selected]).transform.Translate(mainCameraOrbit.getMovementFromCommand(1));
			} else if (Input.GetKeyDown(KeyCode.S)) {
				((GameObject)peices[selected]).transform.Translate(mainCameraOrbit.getMovementFromCommand(-1));
			} else if (Input.GetKeyDown(KeyCode.D)) {
				((GameObject)peices[selected]).transform.Translate(mainCameraOrbit.getMovementFromCommand(2));
			} else if (Input.GetKeyDown(KeyCode.A)) {
				((GameObject)peices[selected]).transform.Translate(mainCameraOrbit.getMovementFromCommand(-2));
			} else if (peices.Count > 0 && !doubleclick) {
				Vector3 mousePosition = Input.mousePosition;
				Ray ray = Camera.main.ScreenPointToRay(mousePosition);
				if(Physics.Raycast(ray, out RaycastHit hit, Mathf.Infinity, hitLayers)) {
					if (!hit.collider.CompareTag("cubes") && !(hit.collider.gameObject.name == "piece" + selected)) {
						GameObject piece = (GameObject)peices[selected];
						// Rounds the hit point to whole units and keeps the current height, so a
						// hit at (3.4, 0, 7.6) puts the piece at (3, y, 8).
						piece.transform.position = new Vector3((float)System.Math.Round(hit.point.x), piece.transform.position.y, (float)System.Math.Round(hit.point.z));
					}
				}
			}
		}
	}
}
