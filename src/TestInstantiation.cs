/*
 * Spawns active copies of TestEnemy at this position, first after 10 seconds and then every 6
 * seconds, eleven in total.
 */
using UnityEngine;

public class TestInstantiation : MonoBehaviour {

	public GameObject TestEnemy;
	// Use this for initialization
	void Start ()
	{
		Invoke("Create",10);
	}
	
	int counter;

	void Create()
	{
		GameObject enemy  = (GameObject.Instantiate(TestEnemy , transform.position, TestEnemy.transform.rotation) as GameObject);
		
		enemy.SetActive(true);
		
		
		if(counter < 10)
		{
			Invoke("Create", 6);
			counter++;

		}
	}
}
