/*
 * Marks cell x, y, z of the shared WinChecker.cubes grid, and isFull, as occupied while any
 * collider overlaps this cube's trigger, and clears both when an overlap ends.
 */
using UnityEngine;

public class WinCube : MonoBehaviour
{
    public int x;
    public int y;
    public int z;
    public bool isFull;

    // Start is called before the first frame update
    void Start()
    {
        transform.localScale = new Vector3(0.95f,0.95f,0.95f);
        // The kinematic rigidbody lets trigger events fire without physics moving the cube.
        var rigidbody = transform.gameObject.AddComponent<Rigidbody>();
        rigidbody.isKinematic = true;
        rigidbody.detectCollisions = true;
        transform.GetComponent<BoxCollider>().isTrigger = true;
        
    }

    private void Update()
    {
    }

    public void OnTriggerEnter() {
        WinChecker.cubes[x,y,z] = true;
        isFull = true;
    }

    public void OnTriggerStay() {
        OnTriggerEnter();
    }

    public void OnTriggerExit() {
        WinChecker.cubes[x,y,z] = false;
        isFull = false;
    }
}
