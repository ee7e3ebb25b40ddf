/*
 * Spawns AudioSource prefabs from the SpawnPool on this GameObject. One coroutine spawns prefab at
 * this position every spawnInterval seconds with a random pitch, and an optional second coroutine
 * spawns, despawns and stops musicPrefab on a fixed schedule.
 */
using UnityEngine;
using System.Collections;

using PathologicalGames;	// PoolManager, SpawnPool, PrefabPool

public class ReallySimpleAudioSpawner : MonoBehaviour
{
	public AudioSource prefab;	
	public AudioSource musicPrefab;	
	private SpawnPool pool;
	public float spawnInterval = 2;

	void Start () 
	{
        // Both coroutines use this pool, so a SpawnPool must sit on this GameObject.
        pool = GetComponent<SpawnPool>();
		StartCoroutine(Spawner());
        if (musicPrefab != null)
        {
            StartCoroutine(MusicSpawner());
        }
	}

    /// <summary>
    /// Runs once: spawn, then despawn after 2 s, then twice respawn after 1 s and stop playback 2 s
    /// later.
    /// </summary>
    IEnumerator MusicSpawner()
    {
        AudioSource music;
        music = pool.Spawn(musicPrefab);
        yield return new WaitForSeconds(2);
        pool.Despawn(music.transform);
        yield return new WaitForSeconds(1);
        music = pool.Spawn(musicPrefab);
        yield return new WaitForSeconds(2);
        music.Stop();

        yield return new WaitForSeconds(1);
        music = pool.Spawn(musicPrefab);
        yield return new WaitForSeconds(2);
        music.Stop();
    }
	
	IEnumerator Spawner()
	{
		while(true)
		{
			AudioSource go = pool.Spawn(prefab, transform.position, transform.rotation);
			go.pitch = Random.Range(0.7f, 1.4f);
			yield return new WaitForSeconds(spawnInterval);
		}
	}
}
