/*
 * Holds shared tuning values as static fields; Player, Monster and the projectiles copy them into
 * their own fields at construction, so changing a static later does not affect components that
 * already exist.
 */
using UnityEngine;

public class Manager : MonoBehaviour
{

    [SerializeField]
    public static float speed = 0.1f;
    public static float surfSpeedUp = 4f;
    public static float surfSpeedLeft = 2f;
    public static float canyonSpeed = 4f;
    public static float pitSpeed = 4f;
    public static float jumpForce = 60f;
    public static float monsterRange = 100f;
    public static float playerRange = 10f;
    /// <summary>
    /// Per-frame chance from 0 to 1, compared in Monster.Update against a uniform random draw.
    /// </summary>
    public static float spittingProbability = 0.005f;
    public static float thunderProbability = 0.005f;
    public static float cameraSmoothValue = 0.5f;

    private GameObject playerObject;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
