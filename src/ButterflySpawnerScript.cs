/*
 * Spawns butterflies from SpawnPrefab on a repeating timer, keeping at most MaxButterflies
 * tracked. OnInitialized creates the list and starts the timer with a one-second delay. Each tick
 * calls Activate(null) and restarts itself. OnActivate prunes destroyed butterflies from the list
 * and creates one more.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ButterflySpawnerScript : REActor
{
    public GameObject SpawnPrefab;
    public int MaxButterflies;
    public float ActivationDelay;
    List<Transform> ActiveButterflies;
    public void StartActivationTimer()
    {
        LoopActivationTimer();
    }
    public void StartActivationTimer(float delay)
    {
        ActivationDelay = delay;
        LoopActivationTimer();
    }
    void LoopActivationTimer()
    {
        // Each call starts another independent loop, so calling StartActivationTimer again adds a
        // second running timer.
        StartCoroutine(ActivationTimer());
    }
	IEnumerator ActivationTimer()
	{
        yield return new WaitForSeconds(ActivationDelay);
        Activate(null);
        LoopActivationTimer();
	}
	public override void OnActivate(GameObject source)
	{
		base.OnActivate(source);
        List<Transform> DeleteTransforms = new List<Transform>();
        foreach (Transform t in ActiveButterflies)
        {
            if (t == null)
            {
                DeleteTransforms.Add(t);
            }
        }
        // Removal runs in a second pass because changing the list inside its own foreach throws.
        foreach (Transform t in DeleteTransforms)
        {
            ActiveButterflies.Remove(t);
        }
        CreateButterfly();
	}
    public void CreateButterfly()
    {
        if (ActiveButterflies.Count < MaxButterflies)
        {
            Random.seed++;
            Vector3 randomPos = new Vector3(Random.Range(-25.35f, 43.35f), 7f, Random.Range(-15.35f, 33.35f));
            Random.seed++;
            // The integer overload gives whole degrees from 0 to 359. This yaw replaces the
            // spawner's rotation used at instantiation.
            Vector3 randomRot = new Vector3(0, Random.Range(0, 360), 0);
            GameObject go = (GameObject)GameObject.Instantiate(SpawnPrefab, randomPos, CachedTransform.rotation);
            go.transform.localEulerAngles = randomRot;
            ActiveButterflies.Add(go.transform);
        }
    }
    public override void OnInitialized()
    {
        base.OnInitialized();
        ActiveButterflies = new List<Transform>();
        StartActivationTimer(1.0f);
    }
}
