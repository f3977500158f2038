/*
 * Starts a coroutine that, every two seconds for as long as the object lives, spawns one "popcorn"
 * and one "coke" object at this object's local position through the ObjectPooler on the same
 * object.
 */
using System.Collections;
using UnityEngine;

public class PopcornM : MonoBehaviour
{
    private ObjectPooler Pooler;

    private void Start()
    {
        Pooler = GetComponent<ObjectPooler>();
        StartCoroutine(Makingpopcorn());
    }

    private IEnumerator Makingpopcorn()
    {
        while(true)
        {
            Debug.Log("팝콘 소환 시작");
            Pooler.SpawnFromPool("popcorn", transform.localPosition);
            Pooler.SpawnFromPool("coke", transform.localPosition);
            yield return new WaitForSeconds(2.0f);
        }

    }

}
