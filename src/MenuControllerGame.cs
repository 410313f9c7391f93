using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Shows the lose or win panel from the player's static status string.
/// </summary>
public class MenuControllerGame : MonoBehaviour
{

    public GameObject Lose;
    public GameObject Win;

    // Start is called before the first frame update
    void Start()
    {
        Lose.SetActive(false);
        Win.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerBehaviour.status == "GameOver")
        {
            Lose.SetActive(true);
        }

        if (PlayerBehaviour.status == "Congratulations")
        {
            Win.SetActive(true);
        }
    }
}
