/*
 * Keeps a rotating pool of premade, inactive ship objects for each color key. Start fills one
 * queue per Pool entry. SpawnFromPool takes the front object, loads the spawn point and ship data
 * into its ShipBehavior, activates it, calls ShipSpawn and moves it into place. The object then
 * goes straight to the back of the queue, so spawning more ships than poolSize reuses ones still
 * in play.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour
{
    public static ObjectPooler instance { get; private set; }

    public List<Pool> pools;
    public Dictionary<string, Queue<GameObject>> poolDict;

    [Serializable]
    public class Pool
    {
        public string color;
        public GameObject prefab;
        public int poolSize;
    }

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Built in Start, so SpawnFromPool must not be called before this runs.
        poolDict = new Dictionary<string, Queue<GameObject>>();

        foreach (var pool in pools)
        {
           var poolQueue = new Queue<GameObject>();
            // A poolSize of 0 leaves an empty queue, and Dequeue on an empty queue throws.
            for (int i = 0; i < pool.poolSize; i++)
            {
                var obj = Instantiate(pool.prefab);
                obj.SetActive(false);
                poolQueue.Enqueue(obj);
            }

            // Dictionary.Add throws on a duplicate key, so each Pool color must be unique.
            poolDict.Add(pool.color, poolQueue);
        }
    }

    public GameObject SpawnFromPool(string color, Vector3 spawnPointPosition, SpawnPoint spawnPoint, GameObject dock, ShipSO shipData)
    {
        if(!poolDict.ContainsKey(color))
        {
            Debug.LogWarning("Pool with color " + color + " does not exist!");
            return null;
        }

        var poolObject = poolDict[color].Dequeue();

        poolObject.GetComponent<ShipBehavior>().SpawnPoint = spawnPoint;
        poolObject.GetComponent<ShipBehavior>().ShipName = shipData.shipName;
        poolObject.GetComponent<ShipBehavior>().ShipSprite = shipData.sprite;
        poolObject.SetActive(true);
        poolObject.GetComponent<ShipBehavior>().ShipSpawn();
        poolObject.transform.position = spawnPointPosition;

        // Re-queued at once; e.g. with red pool A,B, the first call returns A (queue B,A), the
        // second B, and the third A again.
        poolDict[color].Enqueue(poolObject);
        return poolObject;
    }
}
