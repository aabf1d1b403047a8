/*
 * Builds a beat-driven triangle fan like the small generator but spreads the new vertices wider, x
 * within ±20.5 and y within ±10. Update waits until beat 4, then calls Init on the first detected
 * beat and Add plus GenerateMesh on each later one. The vertex, colour, uv and triangle lists are
 * shared state and must grow together, one entry per vertex.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class MeshGenerator1 : MonoBehaviour {
	int nrOfVertices = 0;
    Mesh mesh;
    List<Vector3> vertices;
    List<Color>    colors;
    List<Vector2>       uv;
    List<int>    triangles;
    float previousBeatFract = 0;
    bool firstTime = true;

    // Use this for initialization
    void Start () {
        mesh = new Mesh();
        vertices = new List<Vector3>();
        colors   = new List<Color>();
        uv = new List<Vector2>();
        triangles = new List<int>();
        Clear();
    }
    
    // Update is called once per frame
    void Update () {
    	if (AudioTime.beat < 4)
    		return;
    	// Skips the second half of every four-beat group, so only the first half can add vertices.
    	float beatFract = AudioTime.beat/4;
    	beatFract -= Mathf.Floor (beatFract);
    	if (beatFract > 0.5f)
    		return;
    	beatFract = AudioTime.beat;
    	beatFract -= Mathf.Floor (beatFract);
    	// Only a wrap of the beat's fractional part, such as 0.98 to 0.01, counts as a new beat.
    	if (beatFract < previousBeatFract) {
	    	if (firstTime){
	    		Init();
	    		firstTime = false;
	    	} else {
		    	Add();
		    	GenerateMesh();
	    	}
    	}
    	previousBeatFract = beatFract;
    }

	void Init() {
		vertices.Add (Vector3.zero);
		uv.Add (new Vector2 (0, 0));
		colors.Add (new Color (0.5f, 0.5f, 0.5f));
		// Vertex 0 is the grey fan centre; the two Adds that follow complete triangle 0, 1, 2.
		nrOfVertices++;
		Add ();
		Add ();
		GenerateMesh();
	}

	void Add () {
		float x = Random.Range (-20.5f, 20.5f);
		float y = Random.Range (-10f, 10f);
		float z = Random.Range (-1f, 0f);
		vertices.Add( new Vector3 (x, y, z));
		nrOfVertices++;
		colors.Add (new Color (Random.Range (0f, 1f), Random.Range (0f,1f), Random.Range (0f, 1f)));
		// The count was already incremented, so an even count means an odd index: vertex 1 gets
		// (1,0), vertex 2 gets (0,1).
		if ((nrOfVertices%2) == 0)
			uv.Add (new Vector2 (1,0));
		else
			uv.Add (new Vector2 (0,1));
		if (nrOfVertices >= 3) {
			triangles.Add (0);
			triangles.Add (nrOfVertices-2);
			triangles.Add (nrOfVertices-1);
		}
	}

    void GenerateMesh() {
        mesh.Clear();
        mesh.vertices = vertices.ToArray();
        mesh.triangles = triangles.ToArray();
        mesh.colors   = colors.ToArray();
        mesh.uv = uv.ToArray();
        MeshFilter filter = GetComponent<MeshFilter>();
        filter.mesh = mesh;
    }

    void Clear()
    {
        mesh.Clear();
        vertices.Clear();
        colors.Clear();
        uv.Clear();
        triangles.Clear();
    }
}
