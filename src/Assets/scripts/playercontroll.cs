/*
 * Central player state that other scripts find by the "playercontroll" tag. It drives running at
 * movespeed, touch jumps limited by jumpNum, a blood bar drawn from bloodPictures, the pickup
 * effects called by item scripts, and the game-over panel with a stored high score.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class playercontroll : MonoBehaviour
{
    public GameObject player;
    public float jumpspeed = 5;
    public float movespeed = 10;
    public int jumpNum = 1;
    public int jumpLimit = 1;
    public bool jumpflag;
    public int nowblood = 3;
    public int bloodLimit = 3;
    public int bloodLimitMax = 5;
    public Touch touch;
    public Image[] bloodPictures;
    public Color normalcolor;
    public Color losedcolor;
    public GameObject gmover;
    public GameObject gmover2;
    public Text nowscore;
    public Text highscore;
    public Text scoreText;
    public GameObject getnewhighscore;
    public GameObject wing;
    public GameObject bomo;
    public GameObject cloth;
    public GameObject jiao;
    public float score;
    public bool standCloud;
    // Start is called before the first frame update
    void Start()
    {
        updateblood();
    }

    // Update is called once per frame
    void Update()
    {
        scoreText.text = "分数：" + (int)score;
        // Horizontal velocity is overwritten with movespeed every frame while vertical velocity is
        // kept, so gravity and jumps still act.
        player.GetComponent<Rigidbody2D>().velocity = new Vector2(movespeed, player.GetComponent<Rigidbody2D>().velocity.y);
        // jumpflag makes a held touch count as one jump and clears only when every finger lifts;
        // jumpNum is refilled by resetJump on ground contact.
        if (Input.touchCount >= 1 && !jumpflag && jumpNum != 0)
        {
            jumpNum--;
            jumpflag = true;
            playerJump();
        }
        if (Input.touchCount == 0)
        {
            jumpflag = false;
        }
    }
    private void FixedUpdate()
    {
        
    }
    public void playerJump()
    {
        GameObject.FindGameObjectWithTag("playerjump").GetComponentInChildren<AudioSource>().Play();
        player.GetComponentInChildren<jiocontroll>().jioJump();
        Vector3 pre =  player.GetComponent<Rigidbody2D>().velocity;
        pre.y = jumpspeed;
        player.GetComponent<Rigidbody2D>().velocity = pre;
    }
    public void resetJump()
    {
        player.GetComponentInChildren<jiocontroll>().jioback();
        jumpNum = jumpLimit;
    }
    public void updateblood()
    {
        // Shows the first bloodLimit images and hides the rest up to bloodLimitMax, then colours
        // the first nowblood normal and the rest lost; with nowblood 2 and bloodLimit 4, images 0
        // to 3 show, 4 hides, and 2 and 3 take losedcolor.
        int i = 0;
        for (; i < bloodLimit; i++)
        {
            bloodPictures[i].gameObject.SetActive(true);
        }
        for (; i < bloodLimitMax; i++)
        {
            bloodPictures[i].gameObject.SetActive(false);
        }
        i = 0;
        for (; i < nowblood; i++)
        {
            bloodPictures[i].color = normalcolor;
        }
        for (; i < bloodLimit; i++)
        {
            bloodPictures[i].color = losedcolor;
        }
    }
    public void loseblood()
    {
        nowblood--;
        updateblood();
        // Game over is reached only when blood hits exactly zero.
        if(nowblood == 0)
        {
            gameover();
        }
    }
    public void gameover()
    {
        gmover.SetActive(true);
        // Disabling this component stops Update, freezing the score text and the forced running.
        enabled = false;
        gmover2.SetActive(false);
        nowscore.text = "最终得分：" + (int)score;
        // The best score persists in PlayerPrefs under "high", defaulting to 0, and is replaced,
        // with the new-record object shown, only when strictly beaten.
        float oldscore = PlayerPrefs.GetFloat("high", 0);
        if (score > oldscore)
        {
            PlayerPrefs.SetFloat("high", score);
            oldscore = score;
            getnewhighscore.SetActive(true);
        }
        highscore.text = "历史最高：" + (int)oldscore;


    }
    public void restart()
    {
        SceneManager.LoadScene(1);
    }
    public void getwing()
    {
        wing.SetActive(true);
        //限制次数变为3
        jumpNum = 3;
        // Raising jumpLimit as well makes every later landing restore three jumps.
        jumpLimit = 3;
    }
    public void getzhifang()
    {
        score += 10;
        movespeed--;
        GameObject.FindGameObjectWithTag("allbody").transform.localScale += new Vector3(0.05f,0.05f,0.05f);
    }
    public void getjirou()
    {
        score += 10;
        movespeed++;
        // Shrinking stops once the x scale is no longer above 0.1.
        if (GameObject.FindGameObjectWithTag("allbody").transform.localScale.x > 0.1)
        {
            GameObject.FindGameObjectWithTag("allbody").transform.localScale -= new Vector3(0.05f, 0.05f, 0.05f);
        }
    }
    public void getbomo()
    {
        bomo.SetActive(true);
        standCloud = true;
    }
    public void getcloth()
    {
        cloth.SetActive(true);
        if(bloodLimit < bloodLimitMax)
        {
            bloodLimit++;
        }
        if (nowblood < bloodLimit)
        {
            nowblood++;
        }
        updateblood();
    }
    public void getjiao()
    {
        jiao.SetActive(true);
    }
    public void losejiao()
    {
        jiao.SetActive(false);
    }
}
