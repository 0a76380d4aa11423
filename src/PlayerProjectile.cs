/*
 * Each physics step moves the projectile along its local x by speed, and destroys it once its
 * world x is more than range units right of where it spawned.
 */
using UnityEngine;

public class PlayerProjectile : MonoBehaviour
{
	private Vector2 _initialPosition;
    private GameObject _player;
    public float range = Manager.playerRange;
    public float speed = Manager.speed*3;

    void Start()
    {
        _initialPosition = transform.position;
    }

    void FixedUpdate()
    {
        transform.Translate(speed, 0, 0);

	    if (transform.position.x > _initialPosition.x + range)
	    {
		    Destroy(gameObject);
	    }
    }
}
