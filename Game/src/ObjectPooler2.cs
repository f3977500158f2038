/*
 * Keeps reusable copies of prefabs so they are not created during play. Awake builds one queue per
 * configured pool, keyed by tag, of inactive copies parented under Parent. SpawnFromPool takes the
 * front copy, sets its Myvoice cusnum, activates it at a local position and puts it back at the
 * end, so copies are handed out in turn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler2 : MonoBehaviour
{
    public GameObject Parent;

    [Serializable]
    public class Pool
    {

        public string tag;
        public GameObject Prefab;
        public int size;

    }

    /// <summary>
    /// Filled in Awake and null before it runs; a repeated tag in pools makes Add throw.
    /// </summary>
    public Dictionary<string, Queue<GameObject>> poolDictionary;


    private void Awake()
    {

        poolDictionary = new Dictionary<string, Queue<GameObject>>();

        foreach (Pool pool in pools)
        {
            Queue<GameObject> objectpool = new Queue<GameObject>();
            for (int i = 0; i < pool.size; i++)
            {
                GameObject obj = Instantiate(pool.Prefab);
                obj.SetActive(false);
                objectpool.Enqueue(obj);
                obj.transform.SetParent(Parent.transform);
            }

            poolDictionary.Add(pool.tag, objectpool);
        }

    }


    public List<Pool> pools;

    public GameObject SpawnFromPool (string tag, Vector3 position, int cusnum)
    {
        if(!poolDictionary.ContainsKey(tag))
        {
            Debug.LogWarning("Pool with tag" + tag + " doesn't exist");
            return null;
        }

        // Throws InvalidOperationException if the pool was configured with size 0, since its queue
        // is empty.
        GameObject spawnobjectframe = poolDictionary[tag].Dequeue();
        spawnobjectframe.GetComponent<Myvoice>().cusnum = cusnum;
        spawnobjectframe.SetActive(true);
        spawnobjectframe.transform.localPosition = position;

        // The copy goes back to the end while still active, so with size 3 the fourth spawn reuses
        // the first copy wherever it is.
        poolDictionary[tag].Enqueue(spawnobjectframe);

        return spawnobjectframe;
    }
}
