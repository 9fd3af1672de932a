/*
 * Endless ground spawner: on the player's first entry it destroys the segment behind and spawns a
 * random groundList segment at the "groundPlace" marker, linking that segment back here so its own
 * trigger later destroys this one.
 */
using UnityEngine;

public class groundPlace : MonoBehaviour
{
    public GameObject previousGround;
    public GameObject nextGround;
    public GameObject[] groundList;
    private bool placed;
    public GameObject nextPlace;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player" && !placed)
        {
            // placed stops later entries from spawning a second segment.
            placed = true;
            Destroy(previousGround);
            placeNewGround();
        }
    }
    public void placeNewGround()
    {
        int index = Random.Range(0, groundList.Length);
        Debug.Log(index);
        Vector3 pos = GameObject.FindGameObjectWithTag("groundPlace").transform.localPosition;
        // The spawn position keeps the marker's local y and z but takes its world x.
        pos.x = GameObject.FindGameObjectWithTag("groundPlace").transform.position.x;
        nextGround = Instantiate(groundList[index], pos, GameObject.FindGameObjectWithTag("groundPlace").transform.localRotation);
        nextGround.transform.parent = GameObject.FindGameObjectWithTag("ground").transform;
        nextGround.GetComponentInChildren<groundPlace>().previousGround = gameObject.transform.parent.gameObject;
    }
}
