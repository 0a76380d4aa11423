/*
 * Destroys this rock when a PlayerProjectile-tagged object collides with it.
 */
using System;
using UnityEngine;

public class Rock : MonoBehaviour {

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag.Equals("PlayerProjectile"))
        {
            Destroy(gameObject);
        }
    }
}
