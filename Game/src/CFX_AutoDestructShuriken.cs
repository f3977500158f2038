/*
 * Every 0.5 seconds, checks whether the particle system and its children have finished. When they
 * have, it either deactivates the object (OnlyDeactivate) or destroys it.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour {
    public bool OnlyDeactivate;

    /// <summary>
    /// The check starts on every enable, so a reused, deactivated object is watched again when
    /// reactivated.
    /// </summary>
    void OnEnable() { StartCoroutine("CheckIfAlive"); }

    IEnumerator CheckIfAlive ()
    {
        ParticleSystem ps = GetComponent<ParticleSystem>();
        while(ps != null)
        {
            yield return new WaitForSeconds(0.5f);
            if(!ps.IsAlive(true))
            {                
                if (OnlyDeactivate)
                    gameObject.SetActive(false);
                else
                    GameObject.Destroy(gameObject);
                break;
            }
        }
    }
}
