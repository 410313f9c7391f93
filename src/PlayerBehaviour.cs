/*
 * Controls the player. While the game is in PLAY, Update reads input, fires arrows with a
 * one-second cooldown, flips the sprite and drives the Animator, and FixedUpdate checks the ground
 * and applies horizontal velocity. Life comes from the shared BarsBehaviour.LM, which enemies and
 * arrows lower; at zero or below the player dies and the lose panel follows a second later.
 * Points, Kills and KillBoss are static counters raised by enemies and pickups, and three boss
 * kills show the win panel. The status string is read by MenuControllerGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerBehaviour : MonoBehaviour
{
    /// <summary>
    /// The attribute applies to facingRight, hiding it from the Inspector.
    /// </summary>
    [HideInInspector]

    public bool facingRight;
    public float Speed;
    public float jumpForce;
    float MovimentoX;
    float MovimentoY;

    public Transform groundCheck;
    public Transform Spawn;
    bool Grounded;
    bool Jump;
    /// <summary>
    /// Arrow cooldown flag: set by InstArrow after a shot and cleared by TempArrow one second
    /// later.
    /// </summary>
    bool Controle;
    /// <summary>
    /// Becomes true once the blood meter reaches 100 and switches InstArrow to ArrowPrefab2.
    /// </summary>
    bool DemonArrow;

    Animator Anim;
    Rigidbody2D PlayerRB;

    [Header("Conf Arrow")]
    public float SpeedArrow;
    public GameObject ArrowPrefab;
    public GameObject ArrowPrefab2;
    /// <summary>
    /// Absolute world y values for the arrow spawn point, chosen in Update by whether the player is
    /// walking.
    /// </summary>
    public float ShootIdle;
    public float ShootMoviment;
    float FlipFlecha;
    public AudioSource ArrowSound;


    public static string status;

    [Header("Conf Points")]
    public Text txtPoints;
    /// <summary>
    /// These statics keep their values across scene loads; Start resets only status and KillBoss.
    /// </summary>
    public static float Points;
    public GameObject Lose;
    public GameObject Win;
    public static int Kills;
    public static int KillBoss;

    // Start is called before the first frame update
    void Start()
    {
        Anim = GetComponent<Animator>();
        PlayerRB = GetComponent<Rigidbody2D>();
        // Enemies, spawners and this script only act while the state is PLAY.
        GameController.currentState = gameState.PLAY;
        Lose.SetActive(false);
        Win.SetActive(false);
        status = "";
        KillBoss = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if(GameController.currentState == gameState.PLAY)
        {
            // Text Points
            txtPoints.text = Points.ToString() + " Pts";

            // Atribuindo entradas
            MovimentoX = Input.GetAxisRaw("Horizontal");
            MovimentoY = Input.GetAxisRaw("Vertical");

            // Instanciar flechas
            if (Input.GetButton("Fire1") && Grounded)
            {
                Anim.SetBool("ShootIdle", true);
                InstArrow();
            }
            else
            {
                Anim.SetBool("ShootIdle", false);
            }


            if (Input.GetButton("Fire2") && Grounded)
            {
                Anim.SetBool("TakeAmulet", true);
            }
            else
            {
                Anim.SetBool("TakeAmulet", false);
            }

            // GetButtonDown gives one impulse per press, and Grounded is the value from the last
            // FixedUpdate.
            if (Input.GetButtonDown("Jump") && Grounded)
            {
                PlayerRB.AddForce(new Vector2(0, jumpForce));
                Jump = true;
            }
            else
            {
                Jump = false;
            }

            // Movimentação
            if (MovimentoX > 0 && !facingRight)
            {
                Flip();
            }
            else if (MovimentoX < 0 && facingRight)
            {
                Flip();
            }

            // Animations
            if (MovimentoX != 0)
            {
                Anim.SetBool("Walk", true);
                Spawn.position = new Vector2(Spawn.position.x, ShootIdle);

            }
            else
            {
                Anim.SetBool("Walk", false);
                Spawn.position = new Vector2(Spawn.position.x, ShootMoviment);
            }
            Anim.SetFloat("Jump", PlayerRB.velocity.y);
            Anim.SetBool("Grounded", Grounded);

            // Verificar sangue
            if(BarsBehaviour.DM >= 100)
            {
                DemonArrow = true;
            }

        }

        //Verificar vida
        if(BarsBehaviour.LM <= 0)
        {
            Anim.SetBool("Die", true);
            Destroy(this.gameObject, 1.5f);
            StartCoroutine("TempLose");
            GameController.currentState = gameState.WAIT;
        }
            

            
        // Limitar Change fase
        if(KillBoss >= 3)
        {
            Win.SetActive(true);
            status = "Congratulations";
        }


    }


    // Verifica se o jogador está no ar
    private void FixedUpdate()
    {
        // Runs on the physics step. A tiny circle at groundCheck counts contact with any 2D
        // collider as grounded. The x velocity is then set from input: GetAxisRaw gives -1, 0 or
        // 1, so Speed 5 yields -5, 0 or 5, while y keeps gravity and jumps.
        if (GameController.currentState == gameState.PLAY)
        {
            Grounded = Physics2D.OverlapCircle(groundCheck.position, .001f);
            // Movimentação
            PlayerRB.velocity = new Vector2(MovimentoX * Speed, PlayerRB.velocity.y);
        }
    }
    void Flip()
    {
        facingRight = !facingRight;
        Vector3 escala = transform.localScale;
        escala.x = escala.x * -1f;
        // SpeedArrow's sign tracks the facing, so InstArrow uses it for both force and sprite
        // mirroring.
        SpeedArrow = SpeedArrow * -1;
        transform.localScale = escala;

    }

    void InstArrow()
    {

        // The two branches differ only in the prefab; holding Fire1 fires once per second because
        // Controle stays true until TempArrow clears it.
        if(DemonArrow == false && Controle == false)
        {
            StartCoroutine("TempArrow");
            ArrowSound.Play();
            // Instanciar arrow
            GameObject arrow = Instantiate(ArrowPrefab);
            arrow.transform.position = Spawn.position;
            arrow.GetComponent<Rigidbody2D>().AddForce(new Vector2(SpeedArrow, 0));

            if (SpeedArrow < 0)
            {
                arrow.transform.localScale = new Vector2(-1, 1);
            }
            else
            {
                arrow.transform.localScale = new Vector2(1, 1);
            }
            Controle = true;
        }
        
        if(DemonArrow == true && Controle == false)
        {
            StartCoroutine("TempArrow");
            ArrowSound.Play();
            // Instanciar arrow 2
            GameObject arrow2 = Instantiate(ArrowPrefab2);
            arrow2.transform.position = Spawn.position;
            arrow2.GetComponent<Rigidbody2D>().AddForce(new Vector2(SpeedArrow, 0));

            if (SpeedArrow < 0)
            {
                arrow2.transform.localScale = new Vector2(-1, 1);
            }
            else
            {
                arrow2.transform.localScale = new Vector2(1, 1);
            }
            Controle = true;
        }

    }

    IEnumerator TempArrow()
    {
        yield return new WaitForSeconds(1);
        Controle = false;
    }

    IEnumerator TempLose()
    {
        yield return new WaitForSeconds(1);
        Lose.SetActive(true);
        status = "GameOver";
    }


    void OnCollisionEnter2D(Collision2D col)
    {
        // Arrow hits cost the player the same 5, 10 or 15 life that they cost enemies.
        if (col.gameObject.tag == "NormalArrow")
        {
            BarsBehaviour.LM -= 5;
        }
        if (col.gameObject.tag == "PoisonArrow")
        {
            BarsBehaviour.LM -= 10;
        }
        if (col.gameObject.tag == "BurstArrow")
        {
            BarsBehaviour.LM -= 15;
        }
    }
}
