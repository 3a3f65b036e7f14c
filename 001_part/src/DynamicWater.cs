using UnityEngine;

public class DynamicWater : MonoBehaviour {
	public float waveSize = 1.0f; 	//Used to determine how big the waves are 
	public float waveAmplitude = 1.0f; 	//Used to determine order of waves intensity
	public float waveSpeed = 1.0f;  //Used to determine speed of wave movement
	
	/// <summary>
	/// Rest positions are captured once; each frame offsets from them, so waves never accumulate
	/// drift.
	/// </summary>
	private Vector3[] verticesPrimary; //complete set of water vertices
	
	void Start () {
		verticesPrimary = GetComponent<MeshFilter>().mesh.vertices;
	}
	
	void Update () {
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		Vector3[] verts = mesh.vertices;
		float zOfst = 0;
		
		//Go through all the Vertices 
		for (int i = 0; i < verts.Length; i++) {
			// Two sines along x give a height swing of up to 0.16 * waveAmplitude; waveSize must
			// be nonzero.
			verts[i].y = verticesPrimary[i].y + 0.08f * Mathf.Sin(
			Time.time * 2 * waveSpeed + verticesPrimary[i].x * 0.3f / waveSize) * waveAmplitude; 	//wave set
			verts[i].y += 0.08f * Mathf.Sin(Time.time * 1.2f * waveSpeed + verticesPrimary[i].x * 0.5f / waveSize) * waveAmplitude; 	//wave set
			// x is pulled back by the new height, so crests lean sideways instead of only rising.
			verts[i].x = verticesPrimary[i].x - verts[i].y;
			
			// A second pair along z runs in reverse time and moves both height and depth, up to
			// 0.2 * waveAmplitude.
			zOfst = 0.1f * Mathf.Sin(-Time.time * 1.8f * waveSpeed + verticesPrimary[i].z * 0.25f / waveSize) * waveAmplitude; 	//wave set
			zOfst += 0.1f * Mathf.Sin(-Time.time * 1.3f * waveSpeed + verticesPrimary[i].z * 0.4f / waveSize) * waveAmplitude; 	//wave set
			
			verts[i].y += zOfst;
			verts[i].z = verticesPrimary[i].z + zOfst;
		} // end for
		
		mesh.vertices = verts;
		// Normals must follow the moved vertices or the lighting keeps the rest shape.
		mesh.RecalculateNormals();
	} // end update
}
