/*
 * Drives the player's Rigidbody2D from keyboard input each frame. W jumps, a and d walk, and
 * trigger contact with tagged surfaces clears the jump flag or, on ladders, sets vertical speed.
 * Setting Stun freezes the body for 0.2 seconds, followed by a short slow window. The
 * LeftCollision and RightCollision flags cancel motion toward a blocked side. The Animator's
 * moving, jump and pushing flags are copied from this script's state at the end of every Update.
 */
using System.Linq;
using UnityEngine;

public class Movement : MonoBehaviour
{
    Rigidbody2D physics;
    SpriteRenderer sprite;
    public bool moving;
    public Animator anim;
    Vector3 translate;
    public Push [] pushDriver;
    public bool pushing;
    

    public float speed;
    bool leftCollision;
    bool rightCollision;
    public float strength;

    public bool jump;
    public float JumpStrength = 0.9f;

    bool stun;
    float stunStart;

    bool slow;
    float slowStart;

    public float Speed
    {
        get
        {
            return speed;
        }

        set
        {
            speed = value;
        }
    }

    public bool LeftCollision
    {
        get
        {
            return leftCollision;
        }

        set
        {
            leftCollision = value;
        }
    }

    public bool RightCollision
    {
        get
        {
            return rightCollision;
        }

        set
        {
            rightCollision = value;
        }
    }

    public float Strength
    {
        get
        {
            return strength;
        }

        set
        {
            strength = value;
        }
    }

    public bool Stun
    {
        set
        {
            stun = value;
            // Any assignment, true or false, restarts the stun clock.
            stunStart = Time.time;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        physics = this.gameObject.GetComponent<Rigidbody2D>();
        sprite = this.gameObject.GetComponent<SpriteRenderer>();
        // Collected once, so Push components added to children later are not checked.
        pushDriver = GetComponentsInChildren<Push>();
        // These overwrite whatever speed and strength were set in the inspector.
        speed = 500;
        strength = 5;
        anim = GetComponent<Animator>();
        
    }

    // Update is called once per frame
    void Update()
    {
        pushing = pushDriver.Any(pd => pd.isPushing == true);

        if (Input.GetKeyDown("w") && !jump)
        {
            // Vertical speed is zeroed before the impulse so the jump height does not depend on
            // how fast the player was falling.
            physics.velocity = new Vector2(physics.velocity.x, 0f);
            physics.AddForce(Vector2.up * JumpStrength, ForceMode2D.Impulse);
            jump = true;
        }

        // For 0.2 s after a stun ends speed drops to 170; HealthText sets it back from health every
        // frame.
        if (Time.time - slowStart < 0.2)
        {
            speed = 170;
        }

        if (stun)
        {
            physics.velocity = new Vector2(0, 0);
            if (Time.time - stunStart > 0.2)
            {
                stun = false;
            }
            slowStart = Time.time;
        }
        else if (Input.GetKey("d"))
        {
            // Speed is in units per minute, so 500 gives about 8.3 units per second at any frame rate.
            physics.velocity = new Vector2(speed / 60, physics.velocity.y);
            sprite.flipX = false;
            moving = true;
        }
        else if (Input.GetKey("a"))
        {
            physics.velocity = new Vector2(-speed / 60, physics.velocity.y);
            sprite.flipX = true;
            moving = true;
        }
        else if (!Input.GetKeyDown("d") && !Input.GetKeyDown("a"))
        {
            // Horizontal motion stops only when neither key is held; vertical speed is kept so
            // falling continues.
            physics.velocity = new Vector2(0, physics.velocity.y);
            moving = false;
        }
        
        if ((leftCollision && physics.velocity.x < 0) || (rightCollision && physics.velocity.x > 0))
        {
            // Both axes are zeroed, so walking into a flagged side also stops any fall or jump for
            // that frame.
            physics.velocity = new Vector2(0, 0);
        }

        

        anim.SetBool("moving", moving);
        anim.SetBool("jump", jump);
        anim.SetBool("pushing", pushing);
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        // Entering any of these tagged triggers counts as landing and allows the next jump.
        if (coll.tag == "Ramp" || coll.tag == "Block" || coll.tag == "floor" || coll.tag == "door" || coll.tag == "Ladder") //being imobile
        {
            jump = false;
        }
    }

    private void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.tag == "Ramp" || coll.tag == "Block" || coll.tag == "floor" || coll.tag == "door" || coll.tag == "Ladder") //being imobile
        {
            jump = false;
        }

        if (coll.tag == "Ladder")
        {
            // On a ladder the vertical speed is held at 0.3 so the player does not fall. Holding w
            // or s replaces the whole velocity with 3 units per second up or down, dropping
            // horizontal motion.
            physics.velocity = new Vector2(physics.velocity.x, 0.3f);

            if (Input.GetKey("w"))
            {
               physics.velocity = Vector3.up * 3;
            }
            else if(Input.GetKey("s"))
            {
                physics.velocity = Vector3.down * 3;
            }
            
        }
    }
}
