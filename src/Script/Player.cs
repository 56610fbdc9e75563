/*
 * Reads horizontal input every frame to flip the sprite, and FixedUpdate sets horizontal velocity
 * to input times speed while keeping vertical velocity. A jump sets upward velocity only when a
 * small circle at groundCheck overlaps groundLayer. Releasing the button while rising halves the
 * upward speed. Touching a Pipe-tagged trigger calls GameOver.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    public float speed = 8f;
    public float jumpForce = 16f;
    float inputX;
    bool isFaceRight = true;
    [SerializeField] private SpriteRenderer spriteRenderer;
    [SerializeField] private Rigidbody2D rb;
    [SerializeField] private Transform groundCheck;
    [SerializeField] private LayerMask groundLayer;
    [SerializeField] AudioSource jumpSound;
    [SerializeField] private GameManager gameManager;

    //Estamos pasando de SpriteRenderer a Rgbody a Transform

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        gameManager = FindObjectOfType<GameManager>();
    }

    void Update()
    {
        inputX = Input.GetAxisRaw("Horizontal");
        Flip();

        if(Input.GetButtonDown("Jump") && IsGrounded())
        {
            rb.velocity = new Vector2(rb.velocity.x, jumpForce);
            jumpSound.Play();
        }

        if(Input.GetButtonUp("Jump") && rb.velocity.y > 0)
        {
            // For example, rising at 10 becomes 5 on release, so short presses give lower jumps.
            rb.velocity = new Vector2(rb.velocity.x, rb.velocity.y * 0.5f);
        }
    }

    //Actualizacion de la fisca
    void FixedUpdate()
    {
        rb.velocity = new Vector2(inputX * speed, rb.velocity.y);
    }

    bool IsGrounded()  //Esto es para que solo salte cuando toque el suelo
    {
        return Physics2D.OverlapCircle(groundCheck.position, 0.2f, groundLayer);
    }

    void Flip()
    {
        // && binds tighter than ||, and zero input matches neither case, so facing stays
        // unchanged.
        if(isFaceRight && inputX < 0f || !isFaceRight && inputX > 0)
        {
            isFaceRight = !isFaceRight;
            spriteRenderer.flipX = !spriteRenderer.flipX;
        }
    }
    
    //No sabia que se podia hacer asi
    void OnTriggerEnter2D(Collider2D coll)
    {
        if(coll.CompareTag("Pipe"))
        {
            gameManager.GameOver();
        }
    }
   
}
