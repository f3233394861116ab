/*
 * Each frame, places this object 0.1 right of and 0.1 below the player, with the same rotation.
 */
using UnityEngine;

public class PlayerShadowController : MonoBehaviour
{
    public GameObject player;
    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(player.transform.position.x + 0.1F, player.transform.position.y - 0.1F, 0);
        transform.rotation = player.transform.rotation;
    }
}
