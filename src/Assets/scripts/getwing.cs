/*
 * Pickup that, on player contact, calls playercontroll.getwing to shows the wing and set both
 * current and maximum jumps to three, then plays the pickup sound and removes itself.
 */
using UnityEngine;

public class getwing : MonoBehaviour
{
    public AudioSource music;

    // Start is called before the first frame update
    void Start()
    {
        music = GameObject.FindGameObjectWithTag("playerget").GetComponentInChildren<AudioSource>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            GameObject.FindGameObjectWithTag("playercontroll").GetComponent<playercontroll>().getwing();
            music.Play();
            Destroy(gameObject);
        }
    }
}
