/*
 * Controls the player character and holds the state flags that the monster, camera and warning
 * flash read. Update turns button presses into actions (a stored jump request, surf toggle,
 * gravity flip, timed shield, projectile spawn, restart) and each frame eases the camera offset
 * and vignette toward the canyon look or the normal look. FixedUpdate applies the stored jump,
 * then moves the player in one of three modes: an automatic rightward push outside caves and pits,
 * two-axis steering in a cave, or horizontal steering in a pit. Trigger and collision callbacks
 * switch zones, rescale gravity and end the game on contact with the monster or its spit.
 */
using System;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{
    // Physics
    public bool isGrounded;
    public bool canDoubleJump;

	// Main ATTR
	public bool isInCave;
    public bool isInWater;
    public bool isInPit;
    public bool isFlipped;
    public bool isMorphed;
    public bool isProtected;
    public bool isSurfing;
    public bool isDead;
    private GameObject shieldObject;
    public GameObject projectile;
    
    // Game physics
    public float baseSpeed = Manager.speed;
    public float surfSpeedUp = Manager.surfSpeedUp;
    public float surfSpeedLeft = Manager.surfSpeedLeft;
    public float canyonSpeed = Manager.canyonSpeed;
    public float pitSpeed = Manager.pitSpeed;
    public float jumpForce = Manager.jumpForce;

    private float _speedModifier = 1;
    public float cameraSmoothValue = Manager.cameraSmoothValue;
    // Dependencies
    private GameObject _monster;
    private Rigidbody2D _rb;
    private GameObject _camera;
    private Camera _cameraFollow;
    private VignetteAndChromaticAberration _vignetteEffect;


    private Vector2 _initialOffset;

    // To save speed modifier value when lerping
    private float lastSpeedModifier;

    // Jump pressed since the last physics step
    private bool _jumpPressed;

    // Use this for initialization
    void Start()
    {
        isGrounded = false;
        canDoubleJump = false;
        isInCave = false;
        isInWater = false;
        isInPit = false;
        isFlipped = false;
        isMorphed = false;
        isProtected = false;
        isSurfing = false;
        isDead = false;
        _rb = GetComponent<Rigidbody2D>();
        _monster = GameObject.FindWithTag("Monster");
        // FindChild needs a direct child named Shield; Shield and Deshield only toggle whether it
        // is active.
        shieldObject = transform.FindChild("Shield").gameObject;
        _camera = GameObject.FindGameObjectWithTag("MainCamera");
        _cameraFollow = _camera.GetComponent<Camera>();
        _vignetteEffect = _camera.GetComponent<VignetteAndChromaticAberration>();

        // This won't change
        _initialOffset = _cameraFollow.offset;
        projectile.SetActive(true);
    }

    
    
    //
    // Frontend update
    //
    void Update()
    {

        //
        // Capacities
        //
        if (Input.GetButtonDown("Jump"))
        {
            // Only a flag is set here; FixedUpdate applies the force and clears the flag.
            _jumpPressed = true;
        }
        if (Input.GetButtonDown("Surf"))
        {
            Surf();
        }
        if (Input.GetButtonDown("Flip"))
        {
            Flip();
        }
        if (Input.GetButtonDown("Shield"))
        {
            Shield();
        }
        if (Input.GetButtonDown("FireTK"))
        {
            print("Connasse");


            // Spawns the projectile prefab at the player's position and rotation; PlayerProjectile
            // then moves it along its own x axis.
            Instantiate(projectile, transform.position, transform.rotation);
        }
        if (Input.GetButtonDown("Start") && isDead)
        {
            SceneManager.LoadScene("Main");
        }

        
        // Update from attributes
        updateAppearance();
       
        // Update camera
        if (!isInCave)
        {
            // Runs every frame, so the Lerp calls inside approach their targets a step at a time
            // instead of jumping to them.
            CanyonCameraOff();
        }
        else
        {
            CanyonCameraOn();
        }


    }

    //
    // Physics update
    //
    void FixedUpdate()
    {
        // The press is kept from Update, so a frame with no physics step does not lose it.
        if (_jumpPressed && !isInCave)
        {
            //
            // Jump
            //
            if (isGrounded)
            {
                // Ground contact re-arms both jumps in OnCollisionEnter2D. The first jump uses 70%
                // of jumpForce and the double jump 50%; with 60 that is 42 and then 30 units of
                // force, negated when gravity is flipped so the jump points away from the surface
                // the player stands on.
                isGrounded = false;
                if (!isFlipped)
                {
                    _rb.AddForce(new Vector2(0f, 0.7f*jumpForce));
                }
                else
                {
                    _rb.AddForce(new Vector2(0f, -0.7f*jumpForce));
                }
            }
            else if (!isGrounded && canDoubleJump)
            {
                canDoubleJump = false;
                if (!isFlipped)
                {
                    _rb.AddForce(new Vector2(0f, 0.5f*jumpForce));
                }
                else
                {
                    _rb.AddForce(new Vector2(0f, -0.5f*jumpForce));
                }
            }
        }
        // The flag is cleared whether or not a jump happened, so a press in a cave, or in mid-air
        // with the double jump used, is dropped rather than kept.
        _jumpPressed = false;
        
        // Cave takes precedence over pit when both flags are set; with neither set, the player
        // gets the automatic push.
        if (!isInCave && !isInPit)
        {
           Push();
        }
        else if (isInCave)
        {
            CanyonControls();
        }
        else if (isInPit)
        {
            PitControls();
        }
    }

    private void updateAppearance()
    {
        if (isMorphed)
        {
        }
        if (isProtected)
        {
        }
        if (isSurfing)
        {
        }
    }


    void OnCollisionEnter2D(Collision2D other)
    {
        // Contact with any Ground-tagged collider restores both jumps, whichever side is touched.
        if (other.collider.gameObject.tag.Equals("Ground"))
        {
            isGrounded = true;
            canDoubleJump = true;
        }
        else if (other.gameObject.tag.Equals("Monster"))
        {
            GameOver();
        }
    }

    private void GameOver()
    {
        isDead = true;
        // The reload is asynchronous, so Update and FixedUpdate keep running with isDead true
        // until it finishes; Monster reads that flag to deactivate its projectile and thunder
        // objects.
        _speedModifier = 0;
        SceneManager.LoadSceneAsync("Main");
        Time.timeScale = 1f;

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Zone transitions
        if (other.gameObject.tag.Equals("ZoneWater"))
        {
            isInWater = true;
        }
        if (other.gameObject.tag.Equals("ZoneCave"))
        {
            isInCave = true;
            // Entering a cave stops all motion and removes gravity, so only CanyonControls moves
            // the player until they exit.
            _rb.velocity = new Vector2(0f, 0f);
            _rb.gravityScale = 0;
        }

        if (other.gameObject.tag.Equals("ZonePit"))
        {
            isInPit = true;
            // Gravity is halved on entering a pit and doubled on leaving it, so a flip in between
            // keeps its sign: 1 becomes 0.5, then -0.5 after a flip, then -1 on exit.
            _rb.gravityScale = 0.5f*_rb.gravityScale;
            _rb.AddForce(new Vector2(15f, 0f));
            // The monster is placed 10 units above the player and turned -90 degrees; its Follow
            // then sinks it downward while isInPit stays true.
            _monster.transform.position = new Vector2(transform.position.x, transform.position.y + 10f);
            _monster.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
        }

        // Sources of death
        if (other.gameObject.tag.Equals("MonsterThunder"))
        {
            if (isProtected == false)
            {
                lastSpeedModifier = _speedModifier;
                // With t of 0.01 the result lies just off 0.5 toward the old modifier: from 1 it
                // gives 0.505. Push overwrites the modifier on its next call outside water.
                _speedModifier = Mathf.Lerp(0.5f, lastSpeedModifier, 0.01f);
            }
        }
        else if (other.gameObject.tag.Equals("MonsterProjectile"))
        {
            GameOver();
        }
    }


    void OnTriggerExit2D(Collider2D other)
    {
        // Water
        if (other.gameObject.tag.Equals("ZoneWater"))
        {
            isInWater = false;
        }
        if (other.gameObject.tag.Equals("ZoneCave"))
        {
            isInCave = false;
            // Restores gravity to magnitude 1, signed by isFlipped, because entering the cave set
            // it to zero.
            _rb.gravityScale = isFlipped ? -1 : 1;
        }
        if (other.gameObject.tag.Equals("ZonePit"))
        {
            isInPit = false;
            _rb.gravityScale = 2*_rb.gravityScale;

        }
    }


    private void Push()
    {
        //Push in Water
        if (isInWater && isSurfing)
        {
            // Surfing in water adds force each step, surfSpeedLeft to the right and surfSpeedUp
            // upward; without surfing, water pushes down with four times surfSpeedUp, which is 16
            // with the defaults.
            _rb.AddForce(new Vector2(surfSpeedLeft, surfSpeedUp));
        }
        else if (isInWater && !isSurfing)
        {
            _rb.AddForce(new Vector2(0, -4*surfSpeedUp));
        }
        else if (!isInWater && isSurfing)
        {
            _speedModifier = 0.5f;
        }
        else _speedModifier = 1;

        // Moves along local x once per physics step: 0.1 with the defaults, 0.05 while surfing out
        // of water; in water the previous modifier is kept.
        transform.Translate(baseSpeed*_speedModifier, 0, 0);
    }

    // Swim
    private void Surf()
    {
        isSurfing = !isSurfing;
    }

    // Shield
    private void Shield()
    {
        isProtected = true;
        // The shield lasts 1.5 seconds; pressing again starts the 1.5 seconds anew.
        CancelInvoke("Deshield");
        Invoke("Deshield", 1.5f);
        shieldObject.SetActive(true);
    }

    private void Deshield()
    {
        isProtected = false;
        shieldObject.SetActive(false);
    }

    // Flipping
    private void Flip()
    {
        isFlipped = !isFlipped;
        // Negating the gravity scale reverses which way the body falls; the jump code reads
        // isFlipped to point its force the other way.
        _rb.gravityScale = -1f*_rb.gravityScale;

        // Runs only in the frame of the press, so the offset takes one small step toward its
        // mirror, with t equal to cameraSmoothValue times deltaTime.
        _cameraFollow.offset.y = Mathf.Lerp(_cameraFollow.offset.y, -1*_cameraFollow.offset.y,
            cameraSmoothValue*Time.deltaTime);
    }

    private void CanyonCameraOn()
    {
        _cameraFollow.isInCanyonView = true;
        _cameraFollow.offset = Vector2.Lerp(_cameraFollow.offset, Vector2.zero,
            cameraSmoothValue*Time.deltaTime);
        // The fixed t of 0.05 closes 5% of the gap each frame; starting from 0, intensity reaches
        // 0.035 after one frame.
        _vignetteEffect.intensity = Mathf.Lerp(_vignetteEffect.intensity, 0.7f, 0.05f);
    }

    private void CanyonCameraOff()
    {
        _cameraFollow.isInCanyonView = false;
        _cameraFollow.offset = Vector2.Lerp(_cameraFollow.offset, _initialOffset,
            cameraSmoothValue*Time.deltaTime);
        _vignetteEffect.intensity = Mathf.Lerp(_vignetteEffect.intensity, 0f, 0.05f);
    }

    private void CanyonControls()
    {
        // Called from FixedUpdate, where Time.deltaTime is the fixed step, so full input moves
        // canyonSpeed units per second: 4 with the defaults.
        var moveVertically = Input.GetAxis("Vertical")*canyonSpeed*Time.deltaTime;
        var moveHorizontally = Input.GetAxis("Horizontal")*canyonSpeed*Time.deltaTime;

        transform.Translate(moveHorizontally, moveVertically, 0f);
    }

    private void PitControls()
    {
        // Only horizontal steering here; vertical motion in a pit comes from the halved gravity.
        var moveHorizontally = Input.GetAxis("Horizontal")*pitSpeed*Time.deltaTime;

        transform.Translate(moveHorizontally, 0f, 0f);
    }
}
