using UnityEngine;

[RequireComponent(typeof(ParticleSystemRenderer))]
public class WFX_ParticleMeshBillboard : MonoBehaviour
{
	private Mesh mesh;
	private Vector3[] vertices;
	private Vector3[] rvertices;
	
	void Awake(){
		// Get and set a personal copy of the mesh.
		mesh = Object.Instantiate(GetComponent<ParticleSystemRenderer>().mesh);
		GetComponent<ParticleSystemRenderer>().mesh = mesh;
		
		// Store the local vertices.
		vertices = new Vector3[mesh.vertices.Length];
		for(int i=0; i<vertices.Length; i++){
			// The original local positions are cached once; every rotation starts from them.
			vertices[i] = mesh.vertices[i];
		}
		rvertices = new Vector3[vertices.Length];
	}
	
	// Rotate the vertices of the mesh towards the camera.
	void OnWillRenderObject() {
		if(mesh == null || Camera.current == null)
		{
            return;
		}
		// Calculate the camera's rotation quaternion.
		Quaternion cameraR = Quaternion.LookRotation(Camera.current.transform.forward,Camera.current.transform.up);
		
		// Get the inverse rotation of the gameobject's transform.
		Quaternion goR = Quaternion.Inverse(transform.rotation);
		
		for(int i=0; i<rvertices.Length; i++){
			// Rotate the vertices of the mesh.
			rvertices[i] = cameraR*vertices[i];
			
			// Add in the inverse rotation to compensate and remove world space.
			rvertices[i] = goR*rvertices[i];
		}
		
		// Set the mesh vertices to the rotated vertices.
		mesh.vertices = rvertices;
	}
}
