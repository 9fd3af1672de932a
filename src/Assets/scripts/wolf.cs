/*
 * Enemy trigger: touching the player plays the hurt sound and calls loseAllJio, taking three jios
 * or blood, while the wolf stays; touching a "jiao"-tagged collider hides the player's jiao, plays
 * "die" on the parent and destroys the parent after 0.8 seconds.
 */
using UnityEngine;

public class wolf : MonoBehaviour
{
    jiocontroll jioJs;
    public AudioSource music1;
    public AudioSource music2;
    // Start is called before the first frame update
    void Start()
    {
        music1 = GameObject.FindGameObjectWithTag("playerhurt").GetComponentInChildren<AudioSource>();
        music2 = GameObject.FindGameObjectWithTag("playerget").GetComponentInChildren<AudioSource>();
        jioJs = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<jiocontroll>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            music1.Play();
            jioJs.loseAllJio();
        }else if(collision.gameObject.tag == "jiao")
        {
            music1.Play();
            GameObject.FindGameObjectWithTag("playercontroll").GetComponent<playercontroll>().losejiao();
            gameObject.transform.parent.GetComponent<Animator>().SetTrigger("die");
            Destroy(gameObject.transform.parent.gameObject, 0.8f);
        }
    }
}
