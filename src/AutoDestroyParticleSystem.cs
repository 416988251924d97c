/*
 * Destroys its GameObject on the first frame its ParticleSystem is no longer playing, and
 * optionally destroys its parent as well.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class AutoDestroyParticleSystem : MonoBehaviour
{
    public bool DestroyParent = false;
    private ParticleSystem _particleSystem;
    // Use this for initialization
    public void Start()
    {
        _particleSystem = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    public void Update()
    {
        if (_particleSystem.isPlaying)
        {
            return;
        }
        if (transform.parent != null && DestroyParent)
        {
            // The parent is destroyed only if DestroyParent is set and a parent exists; the object
            // itself is destroyed in either case.
            Destroy(transform.parent.gameObject);
        }
        Destroy(gameObject);
    }
}
