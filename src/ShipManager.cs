/*
 * Chooses which ship appears where. ShipType and SpawnPoint are serializable data records, and a
 * SpawnPoint pairs a spawn location with its dock and an occupancy flag. ShipManager subscribes in
 * Awake to GameManage's initial-spawn and spawn-ship events. The initial spawn puts a random ship
 * on each of the first two points, whether or not they are occupied. Later spawns pick a random
 * point and ship and, if that point is occupied, fall back to the other of the first two points.
 * Each spawn goes through ObjectPooler, keyed by the ship data's color.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ShipType
{
    public string shipName;
    public Sprite sprite;
    public string color;
}

[Serializable]
public class SpawnPoint
{
    public string spawnPointName;
    public GameObject gameObject;
    public GameObject dockGameObject;
    public bool isOccupied;
}

public class ShipManager : MonoBehaviour
{
    [SerializeField]
    private List<SpawnPoint> _spawnPointList;
    [SerializeField]
    private List<ShipSO> _shipData;

    public static ShipManager instance { get; private set; }

    private void Awake()
    {
        instance = this;
        // Uses GameManage.instance here in Awake, so GameManage's Awake must already have run.
        GameManage.instance.EventInitialSpawn += InitialSpawn;
        GameManage.instance.EventSpawnShip += SpawnShip;
    }

    void InitialSpawn()
    {
        //initial spawn in the event system
        var shipDataRandom1 = UnityEngine.Random.Range(0, (_shipData.Count));
        // Int Range excludes the upper bound, so each index is 0 to Count-1; the two picks are
        // independent and may be the same ship.
        var shipDataRandom2 = UnityEngine.Random.Range(0, (_shipData.Count));
        ObjectPooler.instance.SpawnFromPool(_shipData[shipDataRandom1].color, _spawnPointList[0].gameObject.transform.position, _spawnPointList[0], _spawnPointList[0].dockGameObject, _shipData[shipDataRandom1]);
        ObjectPooler.instance.SpawnFromPool(_shipData[shipDataRandom2].color, _spawnPointList[1].gameObject.transform.position, _spawnPointList[1], _spawnPointList[1].dockGameObject, _shipData[shipDataRandom2]);
    }

    void SpawnShip()
    {
        var randomSpawnPoint = UnityEngine.Random.Range(0, (_spawnPointList.Count));
        var shipDataRandom = UnityEngine.Random.Range(0, (_shipData.Count));

        if (_spawnPointList[randomSpawnPoint].isOccupied == false)
        {
            ObjectPooler.instance.SpawnFromPool(_shipData[shipDataRandom].color, _spawnPointList[randomSpawnPoint].gameObject.transform.position, _spawnPointList[randomSpawnPoint], _spawnPointList[randomSpawnPoint].dockGameObject, _shipData[shipDataRandom]);
        }
        else
        {
            // The fallback uses only points 0 and 1: a busy point 1 tries 0, and any other busy
            // pick tries 1; e.g. pick 0 busy and 1 free spawns at 1, and if both are busy nothing
            // spawns.
            if(randomSpawnPoint == 1)
            {
                if (_spawnPointList[0].isOccupied == false)
                {
                    ObjectPooler.instance.SpawnFromPool(_shipData[shipDataRandom].color, _spawnPointList[0].gameObject.transform.position, _spawnPointList[0], _spawnPointList[0].dockGameObject, _shipData[shipDataRandom]);
                }
            }
            else
            {
                if (_spawnPointList[1].isOccupied == false)
                {
                    ObjectPooler.instance.SpawnFromPool(_shipData[shipDataRandom].color, _spawnPointList[1].gameObject.transform.position, _spawnPointList[1], _spawnPointList[1].dockGameObject, _shipData[shipDataRandom]);
                }
            }
        }
    }
}
