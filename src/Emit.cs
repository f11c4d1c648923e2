/*
 * Turns on the attached ParticleEmitter once, on the first Update, or after a coroutine waits time
 * seconds when time is nonzero.
 */
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class Emit : MonoBehaviour
{
    public float time;
    private bool done;

    public virtual void Update()
    {
        if (!done)
        {
            // Set before branching so the coroutine starts only once.
            done = true;
            if (time != 0)
                StartCoroutine("Wait");
            else
                GetComponent<ParticleEmitter>().emit = true;
        }
    }

    public virtual IEnumerator Wait()
    {
        yield return new WaitForSeconds(time);
        GetComponent<ParticleEmitter>().emit = true;
    }
}
