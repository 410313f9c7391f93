using UnityEngine;

/// <summary>
/// Moves the object along x at a signed Speed, independent of game state.
/// </summary>
public class EnemyIA : MonoBehaviour
{
    public float Speed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Movimento
        float posX = transform.position.x;
        posX += Speed * Time.deltaTime;
        transform.position = new Vector3(posX, transform.position.y, transform.position.z);
    }
}
