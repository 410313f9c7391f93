/*
 * Runs one enemy. While the game is in PLAY it moves along x at Speed, and if Shoot is set it
 * fires an arrow every three seconds. Arrow triggers lower Life and call Morreu. The first time
 * Life drops to zero or below, Morreu starts the death animation, schedules removal and credits
 * blood, points and kills to the static counters of BarsBehaviour and PlayerBehaviour. Touching
 * the player subtracts Damage from the shared life meter.
 */
using UnityEngine;

public class EnemyBehaviour : MonoBehaviour
{
    public float Life;
    public float Points;
    public float Blood;
    public float Damage;
    public float Speed;
    /// <summary>
    /// Plife and Pblood are shared by every enemy and rewritten in each enemy's Update, so they
    /// hold the values of whichever enemy updated last.
    /// </summary>
    public static float Plife;
    public static float Ppoints;
    public static float Pblood;
    /// <summary>
    /// Set by the three-second timer and cleared by InstArrow, so at most one arrow leaves per
    /// interval.
    /// </summary>
    bool Controle;
    public bool Boss;

    [Header("Conf Shooter")]
    public bool Shoot;
    public bool FacingLeft;
    public float ObjSpeed;
    public float t;

    public GameObject ObjPrefab;
    public Transform Spawn;

    Animator Anim;

    [Header("Sons")]
    public AudioSource BossMorte;
    public AudioSource DevotoMorte;
    public AudioSource BossDano;
    public AudioSource DevotoDano;
    public AudioSource HeroiDano;
   
    // Start is called before the first frame update
    void Start()
    {
        Anim = GetComponent<Animator>();
    }
    

    // Update is called once per frame
    void Update()
    {
       
        if(GameController.currentState == gameState.PLAY)
        {
            if(Anim.GetBool("Die") == false)
            {
                // Movimento
                float posX = transform.position.x;
                posX += Speed * Time.deltaTime;
                transform.position = new Vector3(posX, transform.position.y, transform.position.z);
            }
            

            // Movimento Boss
            if(Anim.GetBool("Die") == false)
            {
                if(Boss == true)
                {
                    float posXBoss = transform.position.x;
                    posXBoss += Speed * Time.deltaTime;
                    transform.position = new Vector3(posXBoss, transform.position.y, transform.position.z);
                }
            }
            

            // Inst Life e Points
            Plife = Life;
            Pblood = Blood;

            // Temporizador arrow
            t += Time.deltaTime;
            // With t at 2.99 and a frame of 0.02 s, t reaches 3.01, Controle is set and t restarts
            // from 0, dropping the 0.01 s excess.
            if(t >= 3)
            {
                Controle = true;
                t = 0;
            }

            if(Controle == true)
            {
                if(Shoot == true)
                {
                    InstArrow();
                }
            }

        }

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Damage per arrow tag is 5, 10 or 15; an enemy with Life 12 survives a NormalArrow at 7
        // and dies to a following PoisonArrow at -3.
        if(col.gameObject.tag == "NormalArrow")
        {
            Life = Life - 5;
            DevotoDano.Play();
            // BossDano may be left unassigned and is then skipped, while DevotoDano is played
            // unconditionally.
            if(BossDano != null)
            {
                BossDano.Play();
            }
            Morreu();
        }
        if (col.gameObject.tag == "PoisonArrow")
        {
            Life = Life - 10;
            DevotoDano.Play();
            if (BossDano != null)
            {
                 BossDano.Play();
            }
            Morreu();
        }
        if (col.gameObject.tag == "BurstArrow")
        {
            Life = Life - 15;
            DevotoDano.Play();
            if (BossDano != null)
            {
                BossDano.Play();
            }
            Morreu();
        }
        if (col.gameObject.tag == "Player")
        {
            // Damage is taken once per trigger entry, not per frame of contact.
            BarsBehaviour.LM -= Damage;
            HeroiDano.Play();
           
        }

    }

    // Instanciar flechas
    void InstArrow()
    {
        Controle = false;
        float flipArrow;

        GameObject arrow = Instantiate(ObjPrefab);
        arrow.transform.position = Spawn.position;
        // The sign both mirrors the arrow sprite and sets the force direction: ObjSpeed 300 facing
        // left pushes with -300 on x.
        if(FacingLeft == true)
        {
            arrow.transform.localScale = new Vector2(-1, 1);
            flipArrow = -1;
        }
        else
        {
            arrow.transform.localScale = new Vector2(1, 1);
            flipArrow = 1;
        }
        arrow.GetComponent<Rigidbody2D>().AddForce(new Vector2(ObjSpeed * flipArrow, 0));
    }

    // Metodo que mata inimigo
    void Morreu()
    {
        if (Life <= 0 && Anim.GetBool("Die") == false)
        {
            // The object lives one more second so the death animation can play, and Update stops
            // moving it once Die is set. Hits in that second count it no more.
            Destroy(this.gameObject, 1);
            Anim.SetBool("Die", true);
            Ppoints = Points;
            // A boss kill adds its blood and then resets the meter to 0. Demon arrows, once
            // unlocked, stay unlocked.
            BarsBehaviour.DM += Blood;
            PlayerBehaviour.Points += Points;
            PlayerBehaviour.Kills++;
            DevotoMorte.Play();

            if(Boss == true)
            {
                BossMorte.Play();
                PlayerBehaviour.KillBoss++;
                BarsBehaviour.DM = 0;
            }
        }
    }
}
