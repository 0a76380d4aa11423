/*
 * Drives the chasing monster. Each physics step it moves right by a fixed amount and matches the
 * player's height, or sinks at 80% of that speed while the player is in a pit. Each frame, unless
 * the player is in a cave or pit, it may randomly spit a projectile from its upper right. After at
 * least five seconds of cooldown it may also spawn a warning flash above the player, followed one
 * second later by a thunder bolt. It reads the Player component's flags but never writes them.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Monster : MonoBehaviour
{
    public GameObject spitProjectile;
    public GameObject thunder;
    public GameObject flash;
    private float _distanceToPlayer;
    private GameObject _player;

    private Player _playerControl;

    private Transform _playerTransform;

    //
    // Monster Actions
    //
    public float lastThunder;

    public float speed = Manager.speed;
    public float spittingProbability = Manager.spittingProbability;
    public float thunderProbability = Manager.thunderProbability;
    public bool thunderCoolingDown;


    // Use this for initialization
    void Start()
    {
        _player = GameObject.FindGameObjectWithTag("Player");
        _playerControl = _player.GetComponent<Player>();
        _playerTransform = _player.GetComponent<Transform>();
        thunderCoolingDown = true;
        spitProjectile.SetActive(true);
        thunder.SetActive(true);
    }

    //
    // Physics update
    //
    void FixedUpdate()
    {
        Follow();
    }

    //
    // Frontend update
    //
    void Update()
    {
        if (_playerControl.isDead)
        {
            spitProjectile.SetActive(false);
            thunder.SetActive(false);
        }

        // lastThunder counts seconds only while thunderCoolingDown is true; Start sets it true, so
        // the first thunder can come after five seconds.
        if (thunderCoolingDown) lastThunder += Time.deltaTime;

        _distanceToPlayer = _playerTransform.position.x - transform.position.x;

        if (!_playerControl.isInCave && !_playerControl.isInPit)
        {
            //
            // Attack !
            //
            if (UnityEngine.Random.Range(0f, 1f) < spittingProbability)
            {
                Fire();
            }
            // The IsInvoking check keeps a new flash from starting while a bolt from the previous
            // one is still pending.
            if (UnityEngine.Random.Range(0f, 1f) < thunderProbability && !IsInvoking("Thunder") && lastThunder > 5)
            {
                Flash();
                lastThunder = 0;
                thunderCoolingDown = true;
            }
        }
    }

    private void Follow()
    {
        if (_playerControl.isInPit == false)
        {
            // Space.World keeps this movement along world x even after entering a pit has rotated
            // the monster by -90 degrees.
            transform.Translate(speed, 0, 0, Space.World);
            transform.position = new Vector2(transform.position.x, _player.transform.position.y);
        }
        else
        {
            var pitSpeed = speed*0.8f;
            transform.Translate(0, -pitSpeed, 0, Space.World);
        }
    }

    private void Fire()
    {
        var bounds = GetComponent<SpriteRenderer>().bounds;
        // Example: a sprite 4 units tall at y 0 gives a spawn height of 1, one unit below its top
        // edge; x is one unit past the right edge.
        float ceil = (bounds.size.y/2) + transform.position.y - 1;
        float right = (bounds.size.x/2) + transform.position.x + 1;

        var pos = new Vector2(right, ceil);
        Instantiate(spitProjectile, pos,
            Quaternion.Euler(new Vector3(0, 0, UnityEngine.Random.Range(-45f, 45f))));
    }

    private void Flash()
    {
        // Spawn the flash
        var playerPos = FindObjectOfType<Player>().transform.position;
        Instantiate(flash, new Vector2(playerPos.x, playerPos.y + 3.5f), Quaternion.identity);
        // Invoke thunder during 1 sec
        if (!IsInvoking("Thunder"))
        {
            Invoke("Thunder", 1f);
        }
    }

    private void ResetThunderTimer()
    {
        thunderCoolingDown = false;
        lastThunder = 0;
    }

    private void Thunder()
    {
        // Spawn the thunder bolt
        var playerPos = FindObjectOfType<Player>().transform.position;
        var bolt = Instantiate(thunder, new Vector2(playerPos.x, playerPos.y - 0.5f), Quaternion.identity);
        bolt.GetComponent<AudioSource>().Play();
        thunderCoolingDown = true;
    }
}
