/*
 * Keeps the warning flash 3.5 units above the player each frame, and removes it after two seconds
 * or as soon as the player's shield is up.
 */
using UnityEngine;

public class ThunderWarning : MonoBehaviour
{
    public GameObject playerObject;
    public Player player;
    public Color flashColor;

    // Use this for initialization
    void Start()
    {
        playerObject = GameObject.FindGameObjectWithTag("Player");
        player = playerObject.GetComponent<Player>();
        flashColor = GetComponent<SpriteRenderer>().color;
        // Alpha moves 10% of the way to opaque, once at start; for example, 0.5 becomes 0.55.
        flashColor.a = Mathf.Lerp(flashColor.a, 1f, 0.1f);
        GetComponent<SpriteRenderer>().color = flashColor;
        Invoke("DestroyFlash", 2);
    }

    // Update is called once per frame
    void Update()
    {
        UpdateFlashPosition();
        if (player.isProtected)
        {
            Destroy(gameObject);
        }
    }

    private void UpdateFlashPosition()
    {
        transform.position = playerObject.transform.position + new Vector3(0, 3.5f, 0);
        if (player.isProtected)
        {
            Destroy(gameObject);
        }
    }

    private void DestroyFlash()
    {
        Destroy(gameObject);
    }
}
