/*
 * Trigger whose flag chooses its role: with flag 0 it plays the pickup sound, adds a jio through
 * the player's jiocontroll and disappears, and with any other value it plays the hurt sound and
 * removes a jio.
 */
using UnityEngine;

public class getJio : MonoBehaviour
{
    jiocontroll jioJs;
    public int flag; // 0 获取jio 1 是高刺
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
            if (flag == 0)
            {
                music2.Play();
                jioJs.addJio();
                Destroy(gameObject);
            }
            else
            {
                // The hazard is not destroyed, so each new entry by the player costs another jio,
                // or a blood once none are left.
                music1.Play();
                jioJs.loseJio();
            }
        }
    }
}
