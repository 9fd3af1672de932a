/*
 * Keeps up to six jio objects on the player, one per jiosPlace slot, counted by jiosNum. Each add
 * or loss changes playercontroll.movespeed by one and sets the remaining jios' animation speed to
 * jiosNum * 0.2 + 1, so two jios run at 1.4. Losing with none left costs a blood instead.
 */
using UnityEngine;

public class jiocontroll : MonoBehaviour
{
    public Transform[] jiosPlace;
    public GameObject[] jios;
    public GameObject jioGameobject;
    public GameObject player;
    public int jiosNum;
    // Start is called before the first frame update
    void Start()
    {
        // The player starts with two jios, so movespeed also rises by two.
        addJio();
        addJio();
        player = GameObject.FindGameObjectWithTag("playerbody");
    }

    // Update is called once per frame
    void Update()
    {
        //做实验用的
        if (Input.GetKeyDown(KeyCode.A))
        {
            loseJio();
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            addJio();
        }
    }
    public void addJio()
    {
        if (jiosNum < 6)
        {
            jios[jiosNum] = Instantiate(jioGameobject, jiosPlace[jiosNum]);
            jiosNum++;
            for (int i = 0; i < jiosNum; i++)
            {
                jios[i].GetComponent<Animator>().speed = jiosNum * 0.2f + 1;
            }
            GameObject.FindGameObjectWithTag("playercontroll").GetComponent<playercontroll>().movespeed++;
        }
        else
        {
            // With all six slots full, the top jio is dropped, with the hurt animation, and the
            // add repeats, so the count stays at six.
            loseJio();
            addJio();
        }
    }
    public void loseJio()
    {
        if (jiosNum > 0)
        {
            jiosNum--;
            player.GetComponent<Animator>().SetTrigger("hurt");
            
            for (int i = 0; i <= jiosNum; i++)
            {
                jios[i].GetComponent<Animator>().speed = jiosNum * 0.2f + 1;
            }
            // The dropped jio, now at index jiosNum, returns to normal speed, plays "lose" and is
            // destroyed after five seconds; the next addJio reuses its slot.
            jios[jiosNum].GetComponent<Animator>().speed = 1;
            jios[jiosNum].GetComponent<Animator>().SetTrigger("lose");
            Destroy(jios[jiosNum], 5);
            GameObject.FindGameObjectWithTag("playercontroll").GetComponent<playercontroll>().movespeed--;
        }
        else
        {
            player.GetComponent<Animator>().SetTrigger("hurt");
            GameObject.FindGameObjectWithTag("playercontroll").GetComponent<playercontroll>().loseblood();
        }
    }
    public void jioJump()
    {
        for (int i = 0; i < jiosNum; i++)
        {
            jios[i].GetComponent<Animator>().SetBool("jump", true);
        }
    }
    public void jioback()
    {
        for (int i = 0; i < jiosNum; i++)
        {
            jios[i].GetComponent<Animator>().SetBool("jump", false);
        }
    }
    public void loseAllJio()
    {
        // Each drop made with no jio left costs a blood, so with one jio this removes it and two
        // blood.
        loseJio();
        loseJio();
        loseJio();
    }

}
