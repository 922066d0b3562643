/*
 * Shifts the raft along x by a random amount within plus or minus SpawnRangeLeftRight when it
 * wakes.
 */
using UnityEngine;

public class LifeRaft : MonoBehaviour
{

	public float SpawnRangeLeftRight = 40;
	
	private void Awake()
	{

		var rand = Random.Range(-SpawnRangeLeftRight, SpawnRangeLeftRight);
		
		var pos = transform.position;
		pos.x += rand;
		transform.position = pos; 
	}
}
