/*
 * Displays the shared life and blood meters: other scripts change the static LM and DM, and each
 * frame Update copies them into the instance fields, sets each bar's Image fillAmount to value/100
 * and writes the percentage texts. Start seeds LM from the Inspector value of LifeMeter and shows
 * the stored player name.
 */
using UnityEngine;
using UnityEngine.UI;

public class BarsBehaviour : MonoBehaviour
{
    public GameObject DropBar;
    public GameObject LifeBar;
    public float DropMeter;
    public float LifeMeter;
    public static float DM = 0;
    public static float LM;
    public Text txtLife;
    public Text txtBlood;
    public Text txtName;
 
    // Start is called before the first frame update
    void Start()
    {
        DropBar.GetComponent<Image>().fillAmount = DropMeter / 100;
        LifeBar.GetComponent<Image>().fillAmount = LifeMeter / 100;
        LM = LifeMeter;
        txtName.text = "Hunter: " + PlayerPrefs.GetString("Name");
    }

    // Update is called once per frame
    void Update()
    {
        DropBar.GetComponent<Image>().fillAmount = DropMeter / 100;
        LifeBar.GetComponent<Image>().fillAmount = LifeMeter / 100;
        DropMeter = DM;
        LifeMeter = LM;

        // Set barra sangue
        if (DropMeter >= 100)
        {
            // Blood text stops at 100%, while the life text shows the raw value.
            txtBlood.text = "100%";
        }
        else
        {
            txtBlood.text = DropMeter.ToString() + "%";
        }
        // Set barra vida
        txtLife.text = LifeMeter.ToString() + "%";
    }
}
