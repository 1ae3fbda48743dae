/*
 * Splits a 3×3×3 cube at random into pieces and spawns each piece as a coloured container of unit
 * cubes. GenerateCube repeats random walks from the origin, and generateValidDirection picks each
 * step. When the walk gets stuck, it calls plot to spawn the pieces closed so far. An attempt is
 * kept only if those pieces cover all 27 cells; otherwise the loop clears everything and retries.
 * When generation is done, the static PieceContainers is set for CopyToClipboard, and CubeMover
 * reads peiceContainers once hasGenerated is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewGenerator : MonoBehaviour
{
    /// <summary>
    /// Holds id + 2 for each filled cell and 0 for an empty one, and hasTotal reads 0 as unfilled.
    /// </summary>
    public int[,,] finalPeices = new int[3, 3, 3];
	public bool hasGenerated = false;
    public ArrayList peiceContainers = new ArrayList();
	public static ArrayList PieceContainers;
    private int latestTotal = 0;

    private static ArrayList colors = new ArrayList {Color.red, Color.black, Color.blue, Color.white, Color.yellow, Color.green, Color.cyan, Color.magenta, Color.gray, new Color(20, 20, 20)};
    // Start is called before the first frame update
    void Start()
    {
		GenerateCube();
    }
    // Update is called once per frame
    void Update()
    {

    }
    private void plot(ArrayList peices)
    {
        int id = -1;
        int total = 0;
        foreach (ArrayList peice in peices)
        {
            id += 1;
            GameObject newPeice = new GameObject(name = "piece" + id);
            newPeice.tag = "cubes";
            foreach (Vector3 cube in peice)
            {
                finalPeices[(int)cube.x, (int)cube.y, (int)cube.z] = id + 2;
                GameObject gameObject = GameObject.CreatePrimitive(PrimitiveType.Cube);
                gameObject.transform.position = new Vector3(cube.x, cube.y, cube.z);
                gameObject.tag = "cubes";
                gameObject.GetComponent<Renderer>().material.SetColor("_Color", (Color)colors[id]);
                gameObject.transform.SetParent(newPeice.transform);
                total += 1;
            }
            newPeice.AddComponent<PeiceSelector>().peiceID = id;
            Rigidbody rigidbody = newPeice.AddComponent<Rigidbody>();
            rigidbody.useGravity = false;
            rigidbody.isKinematic = true;
            // Spreads the containers along x, five units apart, so piece 3 starts at x = 15.
            // ResetScript restores the same layout.
            newPeice.transform.Translate(new Vector3(id * 5, 0, 0));
            peiceContainers.Add(newPeice);
        }
        latestTotal = total;
    }
    public Vector3 generateValidDirection(Vector3 current, ArrayList peices, ArrayList currentPeice)
    {
        ArrayList options = new ArrayList { Vector3.down, Vector3.back, Vector3.forward, Vector3.left, Vector3.right, Vector3.up };
        ArrayList directions = new ArrayList { Vector3.down, Vector3.back, Vector3.forward, Vector3.left, Vector3.right, Vector3.up };
        // Filters in three passes (grid bounds, the current piece, then the closed pieces), and
        // each pass loops over a clone so directions can be edited during the loop.
        foreach (Vector3 option in options.Clone() as ArrayList)
        {
            Vector3 position = current + option;
            if (position.x < 0 || position.y < 0 || position.z < 0 || position.x > 2 || position.y > 2 || position.z > 2)
            {
                directions.Remove(option);
            }
        }
        options = (ArrayList)directions.Clone();
        foreach (Vector3 option in options)
        {
            Vector3 position = current + option;
            foreach (Vector3 place in currentPeice)
            {
                if (position == place)
                {
                    directions.Remove(option);
                    break;
                }
            }
        }
        options = (ArrayList)directions.Clone();
        foreach (Vector3 option in options)
        {
            Vector3 position = current + option;
            foreach (ArrayList prevpeice in peices)
            {
                foreach (Vector3 cube in prevpeice)
                {
                    if (position == cube)
                    {
                        directions.Remove(option);
                        break;
                    }
                }
            }
        }
        options = directions;
        int index = UnityEngine.Random.Range(0, options.Count);
        if (options.Count == 0)
        {
            // With no direction left the walk is stuck, so the closed pieces are spawned now.
            // Indexing the empty list below then throws, the exception is caught, and the method
            // returns negative infinity.
            plot(peices);
        }
        try
        {
            return (Vector3)options[index];
        }
        catch (System.ArgumentOutOfRangeException)
        {

        }
        return Vector3.negativeInfinity;
    }
    private bool hasTotal(int[,,] peices)
    {
        foreach (int peice in peices)
        {
            if (peice == 0)
            {
                return false;
            }
        }
        Debug.Log(latestTotal == 27);
        // Counts as done only when no cell is 0 and the last plot spawned exactly 27 cubes.
        return latestTotal == 27;
    }
    private void DestroyAll(string tag)
    {
        foreach (GameObject obj in GameObject.FindGameObjectsWithTag(tag))
        {
            GameObject.Destroy(obj);
        }
        finalPeices = new int[3, 3, 3];
        peiceContainers = new ArrayList();
    }
    private async void GenerateCube()
    {
        while (!this.hasTotal(finalPeices))
        {
            DestroyAll("cubes");

            ArrayList peices = new ArrayList();
            // The origin is the first cell of the first piece. A walk that fills the grid takes 26
            // steps to do so, so the 27th step finds no direction and triggers plot.
            ArrayList currentPeice = new ArrayList { Vector3.zero };
            Vector3 current = new Vector3(0, 0, 0);
            for (int i = 0; i < 27; i++)
            {
                Vector3 direction = generateValidDirection(current, peices, currentPeice);
                if (direction.Equals(Vector3.negativeInfinity))
                {
                    break;
                }
                current += direction;
                currentPeice.Add(current);
                // Closes the current piece at random once it has three cells, or always once it
                // has six, but only while fewer than eight pieces are closed. The next piece
                // starts empty and gets the next cell.
                if ((UnityEngine.Random.value > 0.5f && peices.Count < 8 && currentPeice.Count > 2) || (currentPeice.Count > 5 && peices.Count < 8))
                {
                    peices.Add(currentPeice);
                    currentPeice = new ArrayList();

                }
            }
            // plot has already run by this point, so only cells in closed pieces count toward the
            // 27.
            peices.Add(currentPeice);
        }
		hasGenerated = true;
		PieceContainers = peiceContainers;
    }
}
