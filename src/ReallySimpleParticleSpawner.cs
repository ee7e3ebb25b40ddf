/*
 * Spawns prefab from the PoolManager pool named poolName at this object's position every
 * spawnInterval seconds, without end; poolName must name an existing pool.
 */
using UnityEngine;
using System.Collections;

using PathologicalGames;	// PoolManager, SpawnPool, PrefabPool

public class ReallySimpleParticleSpawner : MonoBehaviour
{
	public string poolName;
	public ParticleSystem prefab;	
	public float spawnInterval = 1;

	void Start () 
	{
		StartCoroutine(ParticleSpawner());
	}
	
	IEnumerator ParticleSpawner()
	{
		while(true)
		{
			PoolManager.Pools[poolName].Spawn(prefab, transform.position, transform.rotation);
			yield return new WaitForSeconds(spawnInterval);
		}
	}
}
