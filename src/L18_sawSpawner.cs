/*
 * Spawns a saw prefab as a child of this object in a repeating Invoke loop: first after twice
 * respawnDelay, then every respawnDelay, or a fresh random delay when randomDelay is set.
 */
using UnityEngine;

public class L18_sawSpawner : MonoBehaviour {

	public Transform sawPF;

	public float respawnDelay;
	public bool randomDelay = false;
	public float randMin;
	public float randMax;


	void Start () {
		// A zero delay becomes 1 s, so the first saw then appears after 2 s.
		if(respawnDelay==0){respawnDelay = 1;}
		Invoke("SpawnSaw", respawnDelay*2);
	}
	

	void SpawnSaw(){
	
		//randomize delay
		if (randomDelay == true){
	
			respawnDelay = Random.Range(randMin, randMax);
	
		}
	

		Transform saw = Instantiate(sawPF, transform.position, Quaternion.identity);
		saw.parent = transform;

		Invoke("SpawnSaw", respawnDelay);

	}
}
