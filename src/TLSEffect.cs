/*
 * While target is set, each frame aims this object's forward axis at target and sets its z scale
 * to their distance.
 */
using UnityEngine;

public class TLSEffect : MonoBehaviour {
    public Transform target;
    void Start()
    {
    }

    void Update()
    {
        if (target)
        {
            transform.LookAt(target);
            transform.localScale=  new Vector3(1,1, Vector3.Distance(transform.position, target.position));
        }
    }
}
