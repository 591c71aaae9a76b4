/*
 * Animates a mesh as a moving sine wave each frame. Vertex heights are offset from a copy of the
 * original vertices taken in Start, then the normals are recalculated. The mesh can also be copied
 * into the MeshCollider.
 */
using UnityEngine;

public class DynamicWave : MonoBehaviour {
	public float speed;
	public float waveScale;
	public Vector3 waveDirection;
	private Vector3[] baseHeight;
	private Mesh waterMesh;
	private Vector3[] vertices;
	public float waveWight;
	MeshCollider mc;
	public bool isHaveCollider;
	void Start () {
		mc = this.GetComponent<MeshCollider>();
		waterMesh = GetComponent <MeshFilter>().mesh;
		waterMesh.MarkDynamic();
		// The copy is taken only once, so the offsets never pile up across frames.
		if (baseHeight == null) baseHeight = waterMesh.vertices;
		vertices = new Vector3[baseHeight.Length];
		
	}

	void Update () {
		waveDirection.y = 1;
		vertices = new Vector3[baseHeight.Length];

			for (int i=0;i<vertices.Length;i++){
				Vector3 vertex = baseHeight[i];
				// The phase uses the vertex's world-space x, so the wave moves along world x.
				// waveScale sets the height of the wave and waveWight scales its frequency.
				vertex.y += Mathf.Sin(
					(Time.time * speed + transform.TransformPoint(vertex).x)*waveWight)*waveScale;

				vertices[i] = vertex;
			}


		waterMesh.vertices = vertices;
		waterMesh.RecalculateNormals();
		// Assigning sharedMesh again makes the collider take up the changed vertices.
		if(isHaveCollider)
		mc.sharedMesh = waterMesh;
	}
}
