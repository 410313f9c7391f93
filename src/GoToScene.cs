/*
 * Loads the scene named Menu when IrParaCena is called, such as from a UI button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

    public class GoToScene : MonoBehaviour
    {
        public void IrParaCena()
        {
            SceneManager.LoadScene("Menu");
        }
    }
