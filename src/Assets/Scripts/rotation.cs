using UnityEngine;

public class rotation : MonoBehaviour
{
    /// <summary>
    /// Starts selected, so the piece follows the cursor from the first frame.
    /// </summary>
    private bool selected = true;

    private Vector3 _oldMouse;
    public LayerMask hitLayers;

    private bool _rotating;

    // Start is called before the first frame update
    void Start()
    {
        _oldMouse = Input.mousePosition;
        _rotating = false;
    }

    // Update is called once per frame
    void Update()
    {
        var mousePos = Input.mousePosition;

        // Press Q to select object or start rotation
        if (Input.GetKeyDown(KeyCode.Q))
        {
            // Q toggles selection when the ray hits this piece, or while rotating, and always ends
            // rotation.
            if ((Physics.Raycast(Camera.main.ScreenPointToRay(mousePos),
                        out var hit, Mathf.Infinity, hitLayers) &&
                    hit.collider.CompareTag("Piece") && hit.collider.gameObject == gameObject) || _rotating)
            {
                selected = !selected;
                Debug.Log("tetst1");
            }
            _rotating = false;
        }

        // Quick dirty hack
        if (selected)
        {
            // If we are rotating, rotate the object
            if (_rotating)
            {
                // Turns by the mouse movement since last frame, which relies on _oldMouse being
                // updated every frame below.
                transform.Rotate((mousePos - _oldMouse) * (Time.deltaTime * 10));
            }
            else if (Physics.Raycast(Camera.main.ScreenPointToRay(mousePos),
                    out var hit, Mathf.Infinity, hitLayers) && !hit.collider.CompareTag("Piece"))
            {
                // Otherwise shoot a ray at the plane to move the object
                transform.position = hit.point;
            }

            // Move with left mouse, Rotate with right mouse
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                _rotating = false;
            }
            else if (Input.GetKeyDown(KeyCode.Mouse1))
            {
                _rotating = true;
            }

        }

        _oldMouse = mousePos;
    }
}
