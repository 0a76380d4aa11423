/*
 * Each frame, moves this object to the Player-tagged object's position plus an offset, at z -10;
 * the offset is reset every frame to zero in canyon view and to (1.5, 0) otherwise.
 */
using UnityEngine;

public class Camera : MonoBehaviour
{
    public bool isInCanyonView;
    public Vector2 offset;
    private Vector3 _playerPosition;

    void Start()
    {
        isInCanyonView = false;
    }

    // Update for camera actions
    void Update()
    {
        if (isInCanyonView)
        {
            offset = new Vector2(0f, 0f);
        }
        else
        {
            offset = new Vector2(1.5f, 0f);
        }
        // The player is looked up by tag every frame; if none exists, GetComponent on null throws.
        _playerPosition = GameObject.FindWithTag("Player").GetComponent<Transform>().position;

        Vector3 pos = new Vector3(_playerPosition.x + offset.x, _playerPosition.y + offset.y, -10);
        transform.position = pos;

    }
}
