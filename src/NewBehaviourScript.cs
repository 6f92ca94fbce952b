/*
 * Drives a 2D platformer character by reading input every frame, turning it into flags and timers,
 * and applying velocity in the physics step. Update runs InputMaster, which refreshes grounding,
 * the speed target, booster and jump state, gravity scale and sprite facing. FixedUpdate then
 * reads the shared flags (initialjump, holdjump, boosting and the four direction flags) to set the
 * Rigidbody2D velocity and play booster particles. A downward box cast decides grounding, and
 * every grounded check refills the jump, coyote and booster timers. Collisions spawn a short-lived
 * audio object that plays a random landing clip.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem boostparticles;
    [SerializeField]
    private ParticleSystem dustparticles;
    [SerializeField]
    private Rigidbody2D body;
    [SerializeField]
    private SpriteRenderer spriteRenderer;
    [SerializeField]
    private AudioSource Boostsfx, Walkingsfx0, Walkingsfx1;
    [SerializeField]
    private AudioSource SoundObject;
    [SerializeField]
    private AudioClip Landingnoise0, Landingnoise1, Landingnoise2, Landingnoise3;

    /// <summary>
    /// Seconds of booster use granted per landing; Booster subtracts Time.deltaTime from
    /// boostertime while boosting.
    /// </summary>
    private readonly float boostertimeamount = 0.5f;
    /// <summary>
    /// The booster speed is this value times 4, so a boost sets velocity to 6 units per second
    /// along one axis.
    /// </summary>
    private readonly float boostforce = 1.5f;
    
    public Animator animator;
    public float jumpholdpower;
    public float jumppower;
    bool initialjump, holdjump, isjumping;
    private float coyotejump;
    public float coyotejumptime,
        jumpstarttime;
    private float jumptime;
    public float bufferjumptime;
    private float buffertime;
    public float acceleration;

    public float speedmax;
    private float speeddif, speed, xinput;


    public Vector2 boxsize;
    public float castdistance;
    public LayerMask groundlayer;
    bool justplayed;
    float boostertime;

    float yinput;
    bool boostingleft, boostingright, boostup, boostdown, holdingup, holdingdown, boosting;

    private void Start()
    {
       
    }
    void Update()
    {
        Application.targetFrameRate = 240;
        InputMaster();
        
    }
    private void FixedUpdate()
    {
        
        Jump();
        MoveSpeed();
        FixedBooster();
        BoosterParticlesFixed();
    }

    void Jumpinput()
    {
        //jumpbuffer

        if (Input.GetButtonDown("Jump"))
        {
            // A press fills the buffer, so a press made slightly before coyote time is available
            // still jumps; with bufferjumptime 0.1, a press 0.05 s before landing starts the jump
            // on landing.
            buffertime = bufferjumptime;
        }
        else
        {
            buffertime -= Time.deltaTime;
        }

        //coyotejump

        if (buffertime > 0f && coyotejump > 0f)
        {
            // A jump needs both a buffered press and coyote time left, and clearing buffertime
            // makes one press start at most one jump.
            Dust();
            isjumping = true;
            initialjump = true;
            buffertime = 0f;
        }

        //long jump 

        if (Input.GetButton("Jump") && Onground() == false && isjumping)
        {
            // While the button is held in the air, jumptime counts down from jumpstarttime and the
            // upward velocity stays at jumpholdpower; when it reaches zero the jump ends.
            if (jumptime > 0f)
            {
                initialjump = false;
                holdjump = true;
                jumptime -= Time.deltaTime;
            }
            else
            {
                coyotejump = 0f;
                initialjump = false;
                holdjump = false;
                isjumping = false;
            }
        }

        if (Input.GetButtonUp("Jump"))
        {
            // Zeroing coyotejump on release means no further jump can start until Landed refills
            // it.
            coyotejump = 0f;
            jumptime = 0f;
            initialjump = false;
            holdjump = false;
            isjumping = false;
        }
    }
    void Jump()
    {
        if (initialjump)
        {
            // Jump runs in FixedUpdate and overwrites only vertical velocity, keeping the
            // horizontal speed that MoveSpeed set.
            body.velocity = new Vector2(body.velocity.x, jumppower);
        }
        if (holdjump)
        {
            body.velocity = new Vector2(body.velocity.x, jumpholdpower);
        }
    }
    void Flip()
    {
        if (xinput < 0)
        {
            spriteRenderer.flipX = true;
        }
        else if (xinput > 0)
        {
            spriteRenderer.flipX = false;
        }
    }
    void SpeedMax()
    {
        // speed is computed before speeddif is updated, so it uses the gap from the previous call;
        // with speedmax 8 and |vx| 2, speeddif becomes 6 and the next call sets speed to 6 ×
        // acceleration.
        speed = speeddif * acceleration;
        speeddif = speedmax - Mathf.Abs(body.velocity.x);
    }
    void MoveSpeed()
    {
        xinput = Input.GetAxisRaw("Horizontal");
        animator.SetFloat("speed", Mathf.Abs(xinput));
        // The second check reads the updated velocity, so any result at or above speedmax is set
        // to exactly xinput × speedmax and also kicks up dust.
        if (Mathf.Abs(body.velocity.x) < speedmax)
        {
            body.velocity = new Vector2(xinput * speed, body.velocity.y);
        }
        if (Mathf.Abs(body.velocity.x) >= speedmax)
        {
            body.velocity = new Vector2(xinput * speedmax, body.velocity.y);
            Dust();
        }
    }
    bool Onground()
    {
        bool ground;
        // The box is cast downward from the pivot over castdistance against groundlayer only;
        // OnDrawGizmos draws the box where the cast ends.
        RaycastHit2D hit = Physics2D.BoxCast(transform.position, boxsize, 0, -transform.up, castdistance, groundlayer);
        if (hit)
        {
            ground = true;
            animator.SetBool("isjumping", false);
            // Every grounded call runs Landed, so the timers refill each frame on the ground and
            // only deplete while airborne.
            Landed();
        }
        else
        {
            ground = false;
            animator.SetBool("isjumping", true);
            // Each airborne call subtracts another Time.deltaTime, and Onground can run several
            // times per frame (InputMaster, BoosterInput, Jumpinput, Dust), so coyote time drains
            // more than once per frame.
            coyotejump -= Time.deltaTime;
        }
        return ground;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Random.Range with int arguments excludes 4, so rand is 0 to 3 and exactly one branch
        // plays a clip; justplayed is cleared first, so it never blocks the matching branch.
        int rand = Random.Range(0, 4);
        AudioSource soundfxobject = Instantiate(SoundObject, transform.position, Quaternion.identity);
        justplayed = false;
        if (collision.collider && !justplayed && rand == 0)
        {
            soundfxobject.clip = Landingnoise0;
            soundfxobject.Play();
            justplayed= true;

            Destroy(soundfxobject.gameObject, Landingnoise0.length);

        }
        if (collision.collider && !justplayed && rand == 1)
        {
            soundfxobject.clip = Landingnoise1;
            soundfxobject.Play();
            justplayed = true;

            Destroy(soundfxobject.gameObject, Landingnoise1.length);

        }
        if (collision.collider && !justplayed && rand == 2)
        {
            soundfxobject.clip = Landingnoise2;
            soundfxobject.Play();
            justplayed = true;

            Destroy(soundfxobject.gameObject, Landingnoise2.length);

        }
        if (collision.collider && !justplayed && rand == 3)
        {
            soundfxobject.clip = Landingnoise3;
            soundfxobject.Play();
            justplayed = true;

            Destroy(soundfxobject.gameObject, Landingnoise3.length);

        }
    }

    void Landed()
    {
        int rand = Random.Range(0, 2);
        // Footstep clips are picked at random and start only when there is horizontal input and
        // that clip is not already playing.
        if (Walkingsfx0.isPlaying == false && xinput != 0 && rand == 0)
        {
            Walkingsfx0.Play();
        }
        if (Walkingsfx1.isPlaying == false && xinput != 0 && rand == 1)
        {
            Walkingsfx1.Play();
        }
        // Gravity is 2 on the ground; Gravity then switches it to 1.5 while rising and to 3.2 when
        // falling after coyote time has run out.
        body.gravityScale = 2;
        jumptime = jumpstarttime;
        coyotejump = coyotejumptime;
        boostertime = boostertimeamount;
        justplayed = true;
        boosting = false;

    }

    void Gravity()
    {
        if (body.velocity.y < -0.5f && coyotejump <= 0)
        {
            body.gravityScale = 3.2f;
        }
        else if (body.velocity.y > 0)
        {
            body.gravityScale = 1.5f;
        }
        // The fall speed is capped at 16 units per second.
        if (body.velocity.y <= -16)
        {
            body.velocity = new Vector2(body.velocity.x, -16);
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawWireCube(transform.position - transform.up * castdistance, boxsize);
    }

    void Dust()
    {
        if (Onground())
        {
            dustparticles.Play();
        }
    }

    /// <summary>
    /// InputMaster calls this after BoosterInput, so the booster reads the vertical flags from the
    /// previous frame.
    /// </summary>
    void Yinput()
    {
        yinput = Input.GetAxisRaw("Vertical");
        if (yinput > 0)
        {
            holdingup = true;
            holdingdown = false;
        }
        else if (yinput < 0)
        {
            holdingup = false;
            holdingdown = true;
        }
        else
        {
            holdingup = false;
            holdingdown = false;
        }
    }

    void BoosterInput()
    {
        // Boosting is allowed only in the air with booster time left.
        if (Input.GetButton("Fire1") && Onground() == false && boostertime > 0)
        {
            
                // A horizontal direction clears holdingup and holdingdown, so the vertical
                // branches below fire only when xinput is 0, and with no input at all the boost
                // goes up.
                if (xinput > 0)
                {
                    boosting = true;
                    boostingright = true;
                    boostingleft = false;
                    boostdown = false;
                    boostup = false;
                    holdingup = false;
                    holdingdown = false;
                }
            
                if (xinput < 0)
                {
                    boosting = true;
                    boostingleft = true;
                    boostingright = false;
                    boostdown = false;
                    boostup = false;
                    holdingup = false;
                    holdingdown = false;
                }
            
                if (holdingup)
                {
                    boosting = true;
                    boostup = true;
                    boostingright = false;
                    boostdown = false;
                }
            
                if (holdingdown)
                {
                    boosting = true;
                    boostdown = true;
                    boostingright = false;
                    boostup = false;
                }

                if (xinput == 0 && yinput == 0)
                {
                    boosting = true;
                    boostup = true;
                }
                
        }
        else if (Input.GetButtonUp("Fire1") || boostertime <= 0)
        {
            // Flags are cleared on release or once the allowance runs out; Landed also clears
            // boosting when the character touches ground.
            boosting = false;
            boostingleft = false;
            boostingright = false;
            boostdown = false;
            boostup = false;
        }
    }
    void Booster()
    {
        if (boosting)
        {
            Boosternoise();
            // The allowance drains once per Update frame, independently of the physics step.
            boostertime -= Time.deltaTime;
        }
        
    }

    void BoosterParticlesFixed()
    {
        if (boosting)
        {
            boostparticles.Play();
        }
    }

    void FixedBooster()
    {
        if (boosting)
        {
           
            
            // If several flags remain set, the later checks win, so up or down overrides a
            // leftover horizontal flag; each boost also zeroes the other velocity component.
            if (boostingright)
            {
                body.velocity = new Vector2(boostforce*4, 0);
            }
            if (boostingleft)
            {
                body.velocity = new Vector2(boostforce * (-4), 0);
            }
            if (boostup)
            {
                body.velocity = new Vector2(0, boostforce * 4);
            }
            if (boostdown)
            {
                body.velocity = new Vector2(0,  boostforce * (-4));
            }

        }
    }

    void Boosternoise()
    {
        if (Boostsfx.isPlaying == false)
            Boostsfx.Play();
    }
    void BoosterSounds()
    {
        if (Input.GetButtonUp("Fire1"))
        {
            // Releasing the button stops the booster sound; Boosternoise restarts it only when it
            // is not already playing.
            Boostsfx.Stop();
        }
    }
    void InputMaster()
    {
        // Onground runs first so that Landed can refill the timers before the booster and jump
        // logic read them this frame.
        Onground();
        SpeedMax();
        BoosterInput();
        Yinput();
        Booster();
        BoosterSounds();
        Jumpinput();
        Gravity();
        Flip();
    }
}
