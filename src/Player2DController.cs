/*
 * Controls the player from the side. FixedUpdate pushes the Rigidbody2D with the horizontal axis,
 * clamps horizontal speed, flips the sprite to face the movement and passes the speed to the
 * Animator; Update handles jumping. A new jump is allowed only after a collision with a
 * "Ground"-tagged object resets isOnGround and isJumping.
 */
using UnityEngine;

public class Player2DController : MonoBehaviour
 {
  public float speed = 1000;
  public float jumpSpeed = 1000;
  public float minVelocity = -8;
  public float maxVelocity = 8;

  public Texture2D buttonLeft;
  public Texture2D buttonRight;
  public Texture2D buttonUp;

  private bool isFacingRight;

  protected Animator animator;
  private bool isOnGround = true;
  private bool isJumping;


  void Start()
  {
   animator = GetComponent<Animator>();
   GetComponent<GUITexture>().texture = buttonLeft;
  }


  // The press is read every frame, where it lasts, not only on physics steps.
  void Update()
  {
   if (Input.GetButtonDown ("Jump") && !isJumping) 
   {
    Jump();
   }
  }

  void FixedUpdate()
  {
   float moveDirection = Input.GetAxis("Horizontal");
   // The force per step is axis times speed times the fixed timestep; full input with speed 1000
   // and a 0.02 s step gives 20.
   moveDirection *= speed * Time.deltaTime;   
   Vector3 moveForce = new Vector3(moveDirection, 0, 0);
   GetComponent<Rigidbody2D>().AddForce(moveForce);
   
   // Clamping after the force caps horizontal speed to -8..8 by default and leaves vertical speed
   // untouched.
   var targetVelocity = Mathf.Clamp(GetComponent<Rigidbody2D>().velocity.x, minVelocity, maxVelocity);
   Vector2 velocityVector = new Vector2(targetVelocity, GetComponent<Rigidbody2D>().velocity.y);
   GetComponent<Rigidbody2D>().velocity = velocityVector;
   
   
   if (moveDirection > 0 && !isFacingRight)
   {
    Flip();
   }
   else if (moveDirection < 0 && isFacingRight)
   { 
    Flip();
   }
   
   if (animator) 
   {  
    float speed = Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x);
    animator.SetFloat("speed", speed);
   }
  }
  
 void Flip()
 {
  isFacingRight = !isFacingRight;
  Vector3 localScale = transform.localScale;
  // Negating the X scale mirrors the sprite along with its children.
  localScale.x *= -1;
  transform.localScale = localScale;
 }

  void Jump()
 {   
  if (isOnGround)
  {
   animator.SetTrigger("jump");
   Vector2 jumpForce = new Vector2(0, jumpSpeed);   
   GetComponent<Rigidbody2D>().AddForce(jumpForce);
   isJumping = true;
   isOnGround = false;
  } 
 }
 
 void OnCollisionEnter2D(Collision2D coll)
 {
  if(coll.gameObject.tag == "Ground")
  {
   animator.SetTrigger("groundContact");
   isOnGround = true;
   isJumping = false;
  }
 }

 }
