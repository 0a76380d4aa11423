using UnityEngine;

public class MonsterProjectile : MonoBehaviour
{
    private Vector2 _initialPosition;
    private GameObject _monster;
    public float range = Manager.monsterRange;
    public float speed = Manager.speed*3;

    void Start()
    {
        _initialPosition = transform.position;
    }

    void FixedUpdate()
    {
        // Moves a fixed amount per physics step along its own rotated x axis.
        transform.Translate(speed, 0, 0);

        // Only forward x travel is checked; a shot tilted to stay below the range limit is never
        // removed here.
        if (transform.position.x > _initialPosition.x + range)
        {
            Destroy(gameObject);
        }
    }
}
