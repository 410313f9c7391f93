/*
 * Spawns a common enemy at Spawn each time a random interval between tempoEnemyI and tempoEnemyF
 * passes in PLAY, and re-rolls the interval after each spawn. When the shared kill count reaches
 * NumEnemy, a boss spawns alongside and the count restarts from zero.
 */
using UnityEngine;

public class SpawnEnemy : MonoBehaviour
{
    public float tempoEnemyI;
    public float tempoEnemyF;
    public float tempo;
    float t;
    bool Controle;
    public GameObject Enemy;
    public GameObject Boss;
    public Transform Spawn;
    public int NumEnemyI;
    public int NumEnemyF;
    
    public int NumEnemy;





    // Start is called before the first frame update
    void Start()
    {
        tempo = Random.Range(tempoEnemyI, tempoEnemyF);
        // The int overload excludes the upper bound: NumEnemyI 3 and NumEnemyF 6 give 3, 4 or 5,
        // picked once for the whole scene.
        NumEnemy = Random.Range(NumEnemyI, NumEnemyF);
    }

    // Update is called once per frame
    void Update()
    {
        if(GameController.currentState == gameState.PLAY)
        {
            t += Time.deltaTime;

            if (t >= tempo)
            {
                Controle = true;
                t = 0;
            }

            if (Controle == true)
            {
                InstEnemy();
            }
        }
        
    }



    void InstEnemy()
    {
        tempo = Random.Range(tempoEnemyI, tempoEnemyF);
        Controle = false;

        // Norma spawn
        GameObject Devoto = Instantiate(Enemy);
        Devoto.transform.position = Spawn.position;

        // Boss spawn
        if (PlayerBehaviour.Kills >= NumEnemy)
        {
            GameObject Bossm = Instantiate(Boss);
            Bossm.transform.position = Spawn.position;
            PlayerBehaviour.Kills = 0;
        }
        
        
    }
}
