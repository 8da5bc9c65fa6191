/*
 * Lets the player drag a physics block with the mouse, either by pushing it with a clamped force
 * toward the cursor or by hanging it on a spawned spring joint that follows the cursor.
 * OnMouseOver starts a drag on a left click, and Update calls Draggable each frame to apply the
 * chosen mechanism until the button is released. Space, pressed while the block is hovered or
 * being dragged, asks JoinManager to glue the block; E while hovering asks it to break the block's
 * joint. Start caches the Rigidbody2D and Collider2D that the drag code uses.
 */
using UnityEngine;


[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(Collider2D))]
[RequireComponent(typeof(LineRenderer))]
public class Block : MonoBehaviour
{
    /// <summary>
    /// Strength multiplies the clamped pull, so with MaxDistance 2 the force never goes above 20.
    /// </summary>
    protected float Strength = 10;
    protected float MaxDistance = 2;

    protected bool beingDragged = false;

    protected Rigidbody2D physics;
    protected Collider2D myCollider;

    protected float asthetic = 0;
    protected double maxResistance = 0;
    protected double resistance = 0;
    protected float weight = 0;

    public enum DraggingMechanism { Force, Spring };

    public DraggingMechanism DragMechanism = DraggingMechanism.Force;

    //Spring dragging support.
    public SpringJoint2D spring;
    /// <summary>
    /// Set only while a spring drag is live; StartDragging checks it so a second click does not
    /// spawn another spring.
    /// </summary>
    private SpringJoint2D activeJoint;

    //Force Dragging support.
    private Vector3 DragPoint;

    public virtual void Start()
    {
        physics = GetComponent<Rigidbody2D>();
        myCollider = GetComponent<Collider2D>();
    }

    public virtual void Update()
    {
        Draggable();
    }

    /// <summary>
    /// This function allows us to drag a block using either a spring or a force.
    /// </summary>
    protected void Draggable()
    {
        //The block only has one resistance.
        //So just gluing and breaking needs to be controlled globally.
        if (beingDragged && Input.GetKeyDown(KeyCode.Space))
        {
            Glue();
        }
        
        switch (DragMechanism)
        {
            case DraggingMechanism.Force:
            {
                if (beingDragged)
                {
                    // DragPoint is kept in local space, so converting it back each frame keeps the
                    // pull on the same spot of the block as it turns.
                    Vector3 point = transform.TransformPoint(DragPoint);
                    Vector2 mouseDirection = WorldMousePosition() - point;

                    // A cursor 5 units away still yields a vector of length 2, so far drags do not
                    // give unbounded force.
                    Vector2 appliedForce = Vector2.ClampMagnitude(mouseDirection, MaxDistance);
                    Debug.DrawLine(point, point + new Vector3(appliedForce.x, appliedForce.y));

                    physics.AddForceAtPosition(appliedForce * Strength, point);
                    // Release is checked after the force is applied, so the frame of release still
                    // pushes once.
                    if (Input.GetMouseButton(0) == false)
                    {
                        beingDragged = false;
                    }
                }

                break;
            }
            case DraggingMechanism.Spring:
            {
                DragBySpring();
                break;
            }
        }
    }

    private void DragBySpring()
    {
        if (activeJoint != null)
        {
            Debug.Log("Spring Moving");
            // Only the spring object follows the cursor; its joint then pulls the connected block
            // after it.
            activeJoint.transform.position = WorldMousePosition();

            if (Input.GetMouseButton(0) == false)
            {
                // Destroying the spring object ends the pull, and gravity goes back to 1 from the
                // 0.5 set when the drag began.
                Destroy(activeJoint.gameObject);
                physics.gravityScale = 1;
                beingDragged = false;
            }
        }
    }

    protected static Vector3 WorldMousePosition()
    {
        Vector3 mousePos = Input.mousePosition;
        mousePos.z = 0; // The distance between the camera and object
        return Camera.main.ScreenToWorldPoint(mousePos);
    }

    protected void OnMouseOver()
    {
        if (Input.GetMouseButtonDown(0))
        {
            StartDragging();
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            Glue();
        }

        if (Input.GetKeyDown(KeyCode.E))
        {
            // Breaking a joint only responds while the cursor is over this block.
            JoinManager.BreakJoint(this);
        }
    }

    private void Glue()
    {
        Debug.Log("Gluing!");
        JoinManager.CreateJoin(this);
    }

    protected void StartDragging()
    {
        beingDragged = true;
        switch (DragMechanism)
        {
            case DraggingMechanism.Force:
            {
                // This is the point on the collider's bounds nearest the cursor, in local space
                // and scaled 25% toward the local origin, so the force lands a little inside the
                // edge.
                DragPoint =
                    transform.InverseTransformPoint(myCollider.bounds.ClosestPoint(WorldMousePosition())) * 0.75f;
                break;
            }
            case DraggingMechanism.Spring:
            {
                if (activeJoint == null)
                {
                    //This is going to be slightly broken z is fixed.
                    Vector3 mousePos = WorldMousePosition();
                    mousePos.z = transform.position.z;

                    activeJoint = Instantiate<SpringJoint2D>(spring, mousePos, Quaternion.identity);
                    activeJoint.connectedBody = physics;
                    activeJoint.connectedAnchor = (mousePos - transform.position) * -0.5f;
                    // Gravity is halved while the block is held, and DragBySpring restores it on
                    // release.
                    physics.gravityScale = 0.5f;
                }

                break;
            }
        }
    }

    protected void OnTriggerEnter2D(Collider2D collision)
    {
        // Only beingDragged is cleared, which stops a force drag; DragBySpring goes by activeJoint
        // instead.
        if (collision.gameObject.tag == "Player" && beingDragged)
        {
            beingDragged = false;
        }
    }
}
