/*
 * Drives a 2D character. Update records jump presses, and FixedUpdate, while unlocked, checks the
 * ground, smooths horizontal velocity toward the input, applies the jump force, flips the sprite
 * and feeds the animator. Other scripts lock and unlock movement around their actions; while
 * locked, horizontal velocity is zeroed but the body still falls. Movement is locked for the first
 * three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{   
    public float moveSpeed;
    public float jumpForce;
    public bool isJumping;
    public bool isGrounded;
    public Transform groundCheckerLeft;
    public Transform groundCheckerRight;
    /// <summary>
    /// A single flag, not a counter: any UnlockMovement call ends every lock, even if several
    /// actions locked it.
    /// </summary>
    private bool _isLocked = false;
    private Vector3 _velocity = Vector3.zero;
    /// <summary>
    /// Jump press read each frame in Update and kept for the next fixed step.
    /// </summary>
    private bool _jumpPressed;
    public Rigidbody2D rb;
    public Animator animator;
    public SpriteRenderer spriteRenderer;

    public void LockMovement()
    {
        _isLocked = true;
    }
    public void UnlockMovement()
    {
        _isLocked = false;
    }

    private void Start()
    {
        StartCoroutine(WaitAtStart());
    }

    public IEnumerator WaitAtStart()
    {
        LockMovement();
        yield return new WaitForSeconds(3);
        UnlockMovement();
    }



    private void FixedUpdate()
    {
        if (!_isLocked)
        {
            isGrounded = Physics2D.OverlapArea(groundCheckerLeft.position, groundCheckerRight.position);
            // Used directly as a velocity, so the target speed scales with the fixed timestep; for
            // example, moveSpeed 400 with a 0.02 step gives 8 units per second.
            float hzMovement = Input.GetAxis("Horizontal") * moveSpeed * Time.deltaTime;

            // The isJumping animator flag, held for 0.2 seconds by Jump, blocks a new jump right
            // after takeoff.
            if (_jumpPressed && isGrounded
                && !animator.GetBool("isJumping"))
            {
                isJumping = true;
                StartCoroutine(Jump());
            }
            MovePlayer(hzMovement);
            Flip(rb.velocity.x);

            animator.SetFloat("Speed", Mathf.Abs(rb.velocity.x));
            animator.SetBool("isGrounded", isGrounded);
            animator.SetBool("isFalling", rb.velocity.y < -0.5);
        }
        else
        {
            rb.velocity = new Vector2(0, rb.velocity.y);
            isGrounded = true;
        }
        // Cleared on every fixed step, locked or not, so a press made during a lock is dropped
        // rather than replayed later.
        _jumpPressed = false;
    }

    private void Update()
    {
        if (Input.GetButtonDown("Jump"))
            _jumpPressed = true;
    }
    public IEnumerator Jump()
    {
        animator.SetBool("isJumping", true);
        yield return new WaitForSeconds(0.2f);
        animator.SetBool("isJumping", false);
        yield break;
    }

    void MovePlayer(float hzMovement)
    {
        Vector3 targetVelocity = new Vector2(hzMovement, rb.velocity.y);
        rb.velocity = Vector3.SmoothDamp(rb.velocity, targetVelocity, ref _velocity, .05f);

        if (isJumping && isGrounded)
        {
            rb.AddForce(new Vector2(0, jumpForce));
            isJumping = false;
        }
    }

    void Flip(float velocity)
    {
        // Between -0.1 and 0.1 neither branch runs, so the sprite keeps its last facing when
        // nearly still.
        if (velocity > 0.1f)
            spriteRenderer.flipX = false;
        if (velocity < -0.1f)
            spriteRenderer.flipX = true;
    }
}
