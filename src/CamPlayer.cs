using UnityEngine;

/// <summary>
/// Follows the player on x only while the player is strictly between the two limit transforms.
/// </summary>
public class CamPlayer : MonoBehaviour
{
    public Transform Player;
    public Transform LimD;
    public Transform LimE;
    float x;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        x = Player.position.x;

        if (Player.transform.position.x > LimE.position.x)
        {
            if(Player.transform.position.x < LimD.position.x)
            {
                transform.position = new Vector3(x, transform.position.y, transform.position.z);
            }
        }
        // This only reassigns the local x, which is overwritten next frame, so the camera position
        // is not changed here.
        if(transform.position.x <= LimE.position.x)
        {
            x = LimE.position.x;
        }
    }
}
