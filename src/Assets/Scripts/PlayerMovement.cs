/*
 * Top-down movement. Update reads the input axes and the speed stat and sets the Moving flag.
 * FixedUpdate then turns them into a velocity and passes it to the animator.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    private Player player;
    public PlayerStats stats;

    [SerializeField] private float moveSpeed;
    private float moveHorizontal;
    private float moveVertical;
    private Animator animator;
    private Rigidbody2D rb;


    private void Awake()
    {
        player = GetComponent<Player>();
    }
    private void Start()
    {
        animator = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        // Zero drag and zero gravity keep the velocity exactly as set and stop the body from
        // falling.
        rb.drag = 0;  
        rb.angularDrag = 0; 
        rb.gravityScale = 0;
    
        moveSpeed = stats.speed.Value;

    }

    void Update()
    {
        moveSpeed = stats.speed.Value;
        moveHorizontal = Input.GetAxis("Horizontal");
        moveVertical = Input.GetAxis("Vertical");

        if (moveHorizontal == 0 && moveVertical == 0)
        {
            animator.SetBool("Moving", false);
        }

        else
        {
            animator.SetBool("Moving", true);
        }
    }

    private void FixedUpdate()
    {
        Vector2 movement = new Vector2(moveHorizontal, moveVertical);

        if (movement.magnitude > 1f)
        {
            // Diagonal input (1, 1) has length 1.41 and becomes (0.71, 0.71), so diagonal speed
            // equals straight speed.
            movement = movement.normalized;
        }

        rb.velocity = movement * moveSpeed;

        animator.SetFloat("Horizontal", rb.velocity.x);
        animator.SetFloat("Vertical", rb.velocity.y);
    }
}
