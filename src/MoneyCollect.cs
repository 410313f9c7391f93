/*
 * A pickup that adds its Points to the player's shared score on contact and then removes itself.
 */
using UnityEngine;

public class MoneyCollect : MonoBehaviour
{
    public float Points;

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player")
        {
            PlayerBehaviour.Points += Points;
            Destroy(this.gameObject);
        }
    }
}
