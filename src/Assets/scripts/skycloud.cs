using UnityEngine;

public class skycloud : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Collider turns on only if bomo was picked up before this cloud's Start ran.
        if(GameObject.FindGameObjectWithTag("playercontroll").GetComponent<playercontroll>().standCloud)
        this.gameObject.GetComponent<BoxCollider2D>().enabled = true;


    }
}
