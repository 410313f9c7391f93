/*
 * Switches among three panels (main menu, name entry and ranking) by keeping exactly one active,
 * and starts the first level with the typed name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
    public GameObject Menu;
    public GameObject MenuName;
    public GameObject Ranking;
    public InputField EdtName;



    // Start is called before the first frame update
    void Start()
    {
        Menu.SetActive(true);
        MenuName.SetActive(false);
        Ranking.SetActive(false);
    }

    public void ChamarMenuName()
    {
        Menu.SetActive(false);
        MenuName.SetActive(true);
        Ranking.SetActive(false);
    }
    public void ChamarRanking()
    {
        Menu.SetActive(false);
        MenuName.SetActive(false);
        Ranking.SetActive(true);
    }

    public void Sair()
    {
        Application.Quit();
    }

    public void Play()
    {
        SceneManager.LoadScene("Fase01");
        // LoadScene completes in a later frame, so the name is stored before the new scene's
        // BarsBehaviour.Start reads it.
        PlayerPrefs.SetString("Name", EdtName.text);
    }
    public void MenuC()
    {
        Menu.SetActive(true);
        MenuName.SetActive(false);
        Ranking.SetActive(false);
    }

}
