/*
 * Pickup that picks one of two kinds at start and shows that kind's sprite; on player contact it
 * applies that kind's effect through playercontroll, plays the pickup sound and removes itself.
 */
using UnityEngine;

public class geishuxing : MonoBehaviour
{
    public AudioSource music;
    public Sprite[] pictures;
    public int x;
    public SpriteRenderer pi;

    // Start is called before the first frame update
    void Start()
    {
        // Integer Random.Range excludes its upper bound, so x is 0 or 1 and pictures needs at
        // least two sprites.
        x = Random.Range(0, 2);
        music = GameObject.FindGameObjectWithTag("playerget").GetComponentInChildren<AudioSource>();
        pi.sprite = pictures[x];
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // Kind 0 calls getzhifang (score +10, slower, bigger body); kind 1 calls getjirou
            // (score +10, faster, smaller body).
            if (x == 0)
            {
                GameObject.FindGameObjectWithTag("playercontroll").GetComponent<playercontroll>().getzhifang();
            }
            else
            {
                GameObject.FindGameObjectWithTag("playercontroll").GetComponent<playercontroll>().getjirou();
            }
            music.Play();
            Destroy(gameObject);
        }
    }
}
