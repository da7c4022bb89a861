using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectSystemKey : MonoBehaviour
{
    public GameObject objectItself;
    public Transform triggerRight;
    public Transform triggerLeft;
    public Animator take;
    public SpriteRenderer spriteRenderer;
    public PlayerMovement playerMove;
    public ObjectSystemLocker door;
    public bool isTriggeringRight;
    public bool isTriggeringLeft;

    private void FixedUpdate()
    {
        // Right point with the sprite facing right, or left point facing left, starts the pickup
        // while the key is still there; the return keeps one fixed step from starting two.
        isTriggeringRight = Physics2D.OverlapPoint(triggerRight.position);
        isTriggeringLeft = Physics2D.OverlapPoint(triggerLeft.position);
        if (!take.GetBool("Take") && objectItself.activeSelf && isTriggeringRight && !spriteRenderer.flipX && Input.GetKey(KeyCode.E))
        {
            StartCoroutine(TakeAction());
            return;
        }
        if (!take.GetBool("Take") && objectItself.activeSelf && isTriggeringLeft && spriteRenderer.flipX && Input.GetKey(KeyCode.E))
        {
            StartCoroutine(TakeAction());
            return;
        }
    }

    public IEnumerator TakeAction()
    {
        // Gives the key to the door before the animation, so the door can open during it.
        door.addKey();
        take.SetBool("Take", true);
        playerMove.LockMovement();

        yield return new WaitForSeconds(0.8f);

        take.SetBool("Take", false);
        playerMove.UnlockMovement();

        // Hides the key only after the animation.
        objectItself.SetActive(false);
    }
}
