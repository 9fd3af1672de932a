/*
 * A solid collision with the player restores its jumps through playercontroll.resetJump.
 */
using UnityEngine;

public class isground : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            GameObject.FindGameObjectWithTag("playercontroll").GetComponent<playercontroll>().resetJump();
        }
    }
}
