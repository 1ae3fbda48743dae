/*
 * Orbits the attached camera on a sphere around a movable center, driven by mouse input in
 * LateUpdate. Scroll changes the radius, middle-button drag shifts the center, and right-button
 * drag changes the two angles. The position is only recomputed on frames where input changed
 * something. Each recompute also sorts the horizontal angle into one of four directions, which
 * getMovementFromCommand uses to turn a command (±1 horizontal, ±2 vertical) into an x or z step
 * that matches the view.
 */
using System;
using UnityEngine;

public class orbit : MonoBehaviour
{
    // TURN SPEED

    public float turnSpeed = 4.0f;

    // DISTANCE FROM CENTER

    public Vector3 center = new Vector3(15, 1, 1);

    // ANGLE

    public float radians_x = -1.564318f;
    public float radians_y = 0.3662966f;

    // RADIUS OF CIRCLE

    public float radius = 21;

    // CHECK IF CANVAS CAMERA HAS MOVED

    private bool hasUpdated = false;

    // WHICH WAY TO PIVOT

    private int direction;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// ±1 gives a unit step on x. Any other value is halved into z, so ±2 gives a unit z step and 0
    /// gives a zero vector.
    /// </summary>
    private Vector3 generateVector3FromDirection(int dir) {
        if (Math.Abs(dir) == 1) { // x
            return new Vector3(dir, 0, 0);
        } else { // z
            return new Vector3(0, 0, dir/2);
        }
    }

    /// <summary>
    /// A command other than ±1 or ±2, or a direction outside 1-4 (such as 0 before the first
    /// update), returns a zero vector. Example: with direction 4, command 1 becomes 2 (+z) and
    /// command -2 becomes -1 (-x).
    /// </summary>
    public Vector3 getMovementFromCommand(int command) {
        Debug.Log(direction);
        if(direction == 1) {
            if (Math.Abs(command) == 1) { // horizontal control
                return generateVector3FromDirection(command * -1);
            } else if (Math.Abs(command) == 2) { // vertical control
                return generateVector3FromDirection(command);
            }
        }
        if(direction == 3) {
            if (Math.Abs(command) == 1) { // horizontal control
                return generateVector3FromDirection(command);
            } else if (Math.Abs(command) == 2) { // vertical control
                return generateVector3FromDirection(command * -1);
            }
        }
        if(direction == 4) {
            if (Math.Abs(command) == 1) { // horizontal control
                return generateVector3FromDirection(command * 2);
            } else if (Math.Abs(command) == 2) { // vertical control
                return generateVector3FromDirection(command / 2);
            }
        }
        if(direction == 2) {
            if (Math.Abs(command) == 1) { // horizontal control
                return generateVector3FromDirection(command * -2);
            } else if (Math.Abs(command) == 2) { // vertical control
                return generateVector3FromDirection(command / -2);
            }
        }
        return new Vector3();
    }

    void LateUpdate()
    {
        // SCROLL WHEEL - RADIUS CHANGE
        if (Input.mouseScrollDelta.y != 0) {
            // Scroll takes priority, so button drags are ignored on a frame that scrolls.
            radius += Input.mouseScrollDelta.y;
            hasUpdated = true;
        }

        // STATIONARY CAMERA
        else if (Input.GetKey(KeyCode.Mouse2)) {
            center.x += Input.GetAxis("Mouse X") * Time.deltaTime * MouseSensitivitySettings.mouseSensitivity;
            center.y += Input.GetAxis("Mouse Y") * Time.deltaTime * MouseSensitivitySettings.mouseSensitivity;
            hasUpdated = true;
        }

        // RIGHT WHEEL - CAMERA MOVEMENT
        else if (Input.GetKey(KeyCode.Mouse1)) {
            // The change is divided by 5 times each invert multiplier, so orbiting is slower than
            // panning and its sign follows the multiplier.
            radians_x += Input.GetAxis("Mouse X") * Time.deltaTime * MouseSensitivitySettings.mouseSensitivity / (5 * MouseSensitivitySettings.invertXMultiplyer);
            radians_y += Input.GetAxis("Mouse Y") * Time.deltaTime * MouseSensitivitySettings.mouseSensitivity / (5 * MouseSensitivitySettings.invertYMultiplyer);
            hasUpdated = true;
        }

        if (hasUpdated == true) {
            // ROTATIONS IN RADIANS

            radians_x = radians_x % (2 * (float) Math.PI);
            radians_y = radians_y % (2 * (float) Math.PI);

            // SPECIFYING DIRECTION
            
            float[] cutOffValues = {
                0.0f,
                (float) (Math.PI / 2),
                (float) Math.PI,
                (float) (3 * Math.PI / 2),
                2 * (float) Math.PI
            };
            // Finds the cut-off nearest |radians_x|, and a tie keeps the lower index. Example:
            // |radians_x| = 1.4 is nearest π/2, so direction 2. Values near 2π give 5, which is
            // folded to 1.
            int checkMin = 0;
            for(int i = 1; i <= 4; i++) {
                if(Math.Abs(cutOffValues[i] - Math.Abs(radians_x)) < Math.Abs(cutOffValues[checkMin] - Math.Abs(radians_x))) {
                    checkMin = i;
                }
            }
            direction = checkMin + 1;
            if(direction == 5) {
                direction = 1;
            }
            // reverse direction
            int[] replacement = {
                1, 4, 3, 2, 3
            };
            // For negative angles, directions 2 and 4 swap while 1 and 3 stay.
            if(radians_x < 0) {
                direction = replacement[direction-1];
            }

            // CALCULATING THE POSITION

            double x = center.x + radius * Math.Cos(radians_x) * Math.Sin(radians_y);
            // center.y drives world z and center.z drives world height, matching the LookAt target
            // below.
            double z = center.y + radius * Math.Sin(radians_x) * Math.Sin(radians_y);
            double y = center.z + radius * Math.Cos(radians_y);

            // SETTING THE POSITION

            transform.position = new Vector3((float) x, (float) y, (float) z);

            // ALWAYS FACING THE CUBE

            transform.LookAt(new Vector3(center.x, 0, center.y));

            // Cleared so the next frame without input skips the recompute.
            hasUpdated = false;
        }
    }
}
