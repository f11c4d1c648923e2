/*
 * Moves forward at 10 units per second and reflects its heading off any surface a forward ray hits
 * within its radius plus ten percent.
 */
using UnityEngine;

public class The4D : MonoBehaviour {
	public Vector4 Target;
	public Vector4 CurrentPosition;

	public float selfRadius;
	
	void Start () {
		CurrentPosition = transform.position;
		Target = new Vector4(10,10,10,0);
		

		// Only the x scale is used.
		selfRadius = gameObject.GetComponent<SphereCollider>().radius * transform.localScale.x;
	}

	void Update () {
		CheckAndTurn();
		transform.Translate(Vector3.forward * Time.deltaTime * 10, Space.Self);
	}
	
	void CheckAndTurn(){

		RaycastHit hit; 
		
		if(Physics.Raycast( transform.position, transform.forward , out hit, selfRadius + selfRadius/10)) {
			// This computes d - 2n(d·n). For example, forward (0,0,1) against normal (0,0,-1)
			// becomes (0,0,-1).
			transform.forward = transform.forward - 2 * hit.normal * Vector3.Dot(transform.forward, hit.normal);
		}
	}

	void OnCollisionEnter(){
	}
	
	Vector4 CustomMoveTowards(Vector4 current, Vector4 Destination, float Speed){
		Vector4 Dir = (Destination - current).normalized;
		return current + Dir*Speed;
	}
	
}
