/*
 * Pickup that, on player contact, calls playercontroll.getcloth to raise the blood limit up to its
 * maximum and heal one blood, then plays the pickup sound and removes itself.
 */
using UnityEngine;

public class getcloth : MonoBehaviour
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
            GameObject.FindGameObjectWithTag("playercontroll").GetComponent<playercontroll>().getcloth();
            music.Play();
            Destroy(gameObject);
        }
    }
}
