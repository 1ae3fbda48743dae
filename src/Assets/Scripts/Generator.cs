/*
 * Fills a 3×3×3 grid with piece numbers by a random walk, then draws every filled cell as a cube
 * under piece1. In arr, -1 marks an empty cell. Each loop pass fills exactly one empty cell, so
 * the walk ends within 27 passes.
 */
using System.Linq;
using System;
using UnityEngine;
using System.Threading.Tasks;

public class Generator : MonoBehaviour {
	private int size;
	public GameObject piece1;
	private Vector3 globCurrent;
	private int pieces;
	private int[,,] arr;
	// Start is called before the first frame update
	void Start() {
		arr = new int[3, 3, 3] { { { -1, -1, -1 }, { -1, -1, -1 }, { -1, -1, -1 } }, { { -1, -1, -1 }, { -1, -1, -1 }, { -1, -1, -1 } }, { { -1, -1, -1 }, { -1, -1, -1 }, { -1, -1, -1 } } };
		size = 5;
		newGenerate(arr);
		hasWaited(5);
	}

	private Vector3 chooseOne(Vector3[] options) {
		int ran = UnityEngine.Random.Range(0, options.Length);
		return options[ran];
	}
	private async void newGenerate(int[,,] arr) {
		Vector3 current = new Vector3();
		int pieces = 1;
		bool finshed = false;
		while (finshed == false) {
			Debug.Log("Running");
			// The (-2,-2,-2) sentinel stays in the list, so it can be picked even when free
			// neighbours exist. Picking it moves the walk to the first empty cell.
			Vector3[] options = new Vector3[] { new Vector3(-2, -2, -2) };
			Vector3[] directions = new Vector3[] { new Vector3(1, 0, 0), new Vector3(-1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, -1, 0), new Vector3(0, 0, 1), new Vector3(0, 0, -1) };
			for (int i = 0; i < directions.Length; i++) {
				Vector3 pos = directions[i];
				bool invalid = false;
				// Rejects any step that leaves the 0..2 range on an axis before arr is indexed.
				if (Mathf.Max((int)current.x + (int)pos.x, (int)current.y + (int)pos.y, (int)current.z + (int)pos.z) >= 3 || Mathf.Min((int)current.x + (int)pos.x, (int)current.y + (int)pos.y, (int)current.z + (int)pos.z) < 0) {
					invalid = true;
				} else if (arr[(int)(current.x + pos.x), (int)(current.y + pos.y), (int)(current.z + pos.z)] != -1) {
					invalid = true;
				}
				if (invalid == false) {
					Vector3[] newOptions = new Vector3[options.Length + 1];
					int j = 0;
					foreach (Vector3 x in options.Append(pos)) {
						newOptions[j] = x;
						j++;
					}
					options = newOptions;
				}
			}
			Vector3 selected = chooseOne(options);
			int num = 0;
			foreach (int i in arr) {
				if (i == pieces) {
					num += 1;
				}
			}
			// A new piece number begins on a jump or once the current piece holds more than five
			// cells, unless the grid is already full.
			if (selected.x == -2 || num > 5) {
				if (!hasValue(arr, -1)) {
					finshed = true;
				} else {
					pieces += 1;
				}
			}
			Vector3 newD = current + selected;
			if (selected.x == -2) {
				int empty = Array.IndexOf(arr.Cast<int>().ToArray(), -1);
				// Cast walks the array with z changing fastest, so flat index 14 maps to (1, 1,
				// 2).
				newD = new Vector3(empty / 9, empty / 3 % 3, empty % 3);
			}
			int newx = (int)newD.x;
			int newy = (int)newD.y;
			int newz = (int)newD.z;
			arr[newx, newy, newz] = pieces;
			current = newD;
			if (!hasValue(arr, -1)) {
				finshed = true;
			}
		}
		plot(arr);
	}

	private void plot(int[,,] arr) {
		for (int x = 0; x < 3; x++) {
			for (int y = 0; y < 3; y++) {
				for (int z = 0; z < 3; z++) {
					if (arr[x, y, z] != -1) {
						GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
						cube.transform.position = new Vector3(x, y, z);
						cube.tag = "Piece1";
						cube.transform.SetParent(piece1.transform);
					}
				}
			}
		}
	}

	private bool hasValue(int[,,] arr, int value) {
		foreach (int i in arr) {
			if (i == value) {
				return true;
			}
		}
		return false;
	}
	private async void hasWaited(int time) {
		// Only logs after the delay, and Start does not wait for it.
		await Task.Delay(time * 1000);
		Debug.Log("It has been " + time + " seconds");
	}
	// Update is called once per frame
	void Update() {

	}


}
