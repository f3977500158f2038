/*
 * In Awake, builds one queue of inactive prefab copies per configured pool, then hands them out by
 * tag. Each queue works as a ring: a spawn takes the front object, activates and places it, then
 * puts it straight back at the end. Once more than size objects are requested, the oldest live one
 * is reused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour
{
    public GameObject Parentpop;
    public GameObject Parentcoke;
    /// <summary>
    /// Anchor for the random scatter of coke and popcorn spawns.
    /// </summary>
    public GameObject Parent;
    public GameObject Broom;

    [System.Serializable]
    public class Pool
    {
        public string tag;
        public GameObject Prefab;
        public int size;
    }

    public List<Pool> pools;
    public Dictionary<string, Queue<GameObject>> poolDictionary;

    private void Awake()
    {
        poolDictionary = new Dictionary<string, Queue<GameObject>>();
        foreach (Pool pool in pools)
        {
            Queue<GameObject> objectpool = new Queue<GameObject>();
            for(int i = 0; i < pool.size; i++)
            {
                GameObject obj = Instantiate(pool.Prefab);
                obj.SetActive(false);
                objectpool.Enqueue(obj);
                // Popcorn, coke and broom copies go under their holder objects; copies with any
                // other tag stay at the scene root.
                if (pool.tag == "popcorn")
                {
                    obj.transform.SetParent(Parentpop.transform);
                }
                else if (pool.tag == "coke")
                {
                    obj.transform.SetParent(Parentcoke.transform);
                }
                else if (pool.tag == "broom")
                {
                    obj.transform.SetParent(Broom.transform);
                }
                // Set again for every object created, so it changes only if at least one pool has
                // a size above 0.
                gameObject.GetComponent<FloorCheck>().reboot = true;
            }
            // Two pools with the same tag make Add throw.
            poolDictionary.Add(pool.tag, objectpool);
        }
    }

    public GameObject SpawnFromPool(string tag, Vector3 position)
    {
        if (!poolDictionary.ContainsKey(tag))
        {
            Debug.LogWarning("Pool with tag" + tag + " doesn't exist");
            return null;
        }

        // A pool of size 0 has an empty queue, and Dequeue then throws.
        GameObject objectToSpawn = poolDictionary[tag].Dequeue();
        // The object is activated before it is moved, so its OnEnable still sees the old position.
        objectToSpawn.SetActive(true);
        if (tag == "coke" || tag == "popcorn")
        {
            float rndx = Random.Range(-2.6f, 2.6f);
            float rndy = Random.Range(-0.4f, 0.4f);
            // The passed position is ignored here. x lands between Parent.x - 1.9 and Parent.x +
            // 3.3, and y between Parent.y - 1.3 and Parent.y - 0.5.
            position = new Vector3(Parent.transform.localPosition.x + rndx + 0.7f, Parent.transform.localPosition.y + rndy - 0.9f, 0);
        }
        objectToSpawn.transform.localPosition = position;

        poolDictionary[tag].Enqueue(objectToSpawn);
        return objectToSpawn;
    }
}
