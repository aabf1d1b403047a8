/*
 * Grows a triangle fan of randomly placed, randomly coloured vertices in time with AudioTime.beat
 * and shows it through the object's MeshFilter. Update detects beats, calls Init once to seed the
 * centre and first triangle, then calls Add and GenerateMesh on each later beat. All methods share
 * four lists that must stay equal in length, one entry per vertex, plus the triangle indices.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class MeshGenerator : MonoBehaviour {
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
    	// Position inside the current four-beat group, from 0 to 1; beats are only looked for
    	// while this is at most 0.5.
    	float beatFract = AudioTime.beat/4;
    	beatFract -= Mathf.Floor (beatFract);
    	if (beatFract > 0.5f)
    		return;
    	beatFract = AudioTime.beat;
    	beatFract -= Mathf.Floor (beatFract);
    	// A drop in the fractional part means a whole beat was crossed, e.g. 0.97 then 0.02.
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
		nrOfVertices++;
		Add ();
		Add ();
		GenerateMesh();
	}

	void Add () {
		float x = Random.Range (-4.5f, 4.5f);
		float y = Random.Range (-1f, 1f);
		float z = Random.Range (-1f, 0f);
		vertices.Add( new Vector3 (x, y, z));
		nrOfVertices++;
		colors.Add (new Color (Random.Range (0f, 1f), Random.Range (0f,1f), Random.Range (0f, 1f)));
		if ((nrOfVertices%2) == 0)
			uv.Add (new Vector2 (1,0));
		else
			uv.Add (new Vector2 (0,1));
		if (nrOfVertices >= 3) {
			triangles.Add (0);
			// Fan triangle from the centre vertex to the previous and newest vertex; with four
			// vertices this gives 0, 2, 3.
			triangles.Add (nrOfVertices-2);
			triangles.Add (nrOfVertices-1);
		}
	}

    void GenerateMesh() {
        mesh.Clear();
        mesh.vertices = vertices.ToArray();
        // Vertices are assigned first because the triangle indices are checked against the current
        // vertex count.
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
