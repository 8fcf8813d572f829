/*
 * Each frame walks WWW2.instances in creation order. It starts the first request that has not
 * begun and stops at the first started one that is unfinished, so requests run one at a time.
 * Entries whose WWW2 has been garbage-collected are pruned.
 */
using UnityEngine;
using System.Collections.Generic;

public class WWW2Manager : MonoBehaviour {
    public static WWW2Manager _instance = null;

    void Awake() {
        _instance = this;
    }

    void OnDestroy() {
        _instance = null;
    }

    void Update() {
        List<System.WeakReference> destoryInstances = new List<System.WeakReference>();

        foreach (System.WeakReference w in WWW2.instances)
        {
            if (false == w.IsAlive)
            {
                destoryInstances.Add(w);
            }
            else
            {
                WWW2 www2 = w.Target as WWW2;

                if (null == www2.www)
                {
                    www2.Begin();
                    break;
                }
                else if (false == www2.www.isDone)
                {
                    break;
                }
            }
        }

        // Dead entries are removed after the loop because changing a list during foreach throws
        // InvalidOperationException.
        foreach (System.WeakReference w in destoryInstances)
        {
            WWW2.instances.Remove(w);
        }
    }
}
