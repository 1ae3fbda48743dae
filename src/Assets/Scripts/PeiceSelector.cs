/*
 * Sits on each piece container and turns mouse clicks into a selection on the shared CubeMover in
 * moveScript.
 */
using UnityEngine;

public class PeiceSelector :MonoBehaviour
{
	public static CubeMover moveScript;
    public float timer;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private bool counting;
    public int peiceID;
    // Update is called once per frame
    void Update()
    {
        if (counting)
        {
            timer += Time.deltaTime;
        }
        if (timer > 1f)
        {
            moveScript.doubleclick = false;
        }
    }

	private void OnMouseDown() {
        Debug.Log($"{peiceID}: down");
        moveScript.selected = peiceID;
        counting = true;
    }
    private void OnMouseUp()
    {
        Debug.Log($"{peiceID}: up");
        moveScript.selected = -1;
        // Releasing within one second keeps the piece selected with doubleclick set, which blocks
        // mouse-follow and leaves the W, A, S and D keys moving it. A longer hold deselects the
        // piece.
        if (timer < 1)
        {
            moveScript.doubleclick = true;
            moveScript.selected = peiceID;
        }
        else
        {
            moveScript.doubleclick = false;
        }
        timer = 0;
        counting = false;
    }
}
