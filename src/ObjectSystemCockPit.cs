/*
 * Picks up a cockpit when the player is at the right trigger point, facing right, and holds E, and
 * tells ObjectSystemCockPitThen that it may now be placed. TakeAction locks movement and plays the
 * take animation for 0.8 seconds, then hides the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectSystemCockPit : MonoBehaviour
{
    public GameObject objectItself;
    public Transform triggerRight;
    public Transform triggerLeft;
    public Animator take;
    public SpriteRenderer spriteRenderer;
    public PlayerMovement playerMove;
    public ObjectSystemCockPitThen newPositionCockPit;
    public bool isTriggeringRight;

    private void FixedUpdate()
    {
        isTriggeringRight = Physics2D.OverlapPoint(triggerRight.position);
        // Only the right point, with the sprite facing right, starts the pickup, while the cockpit
        // is still there.
        if(!take.GetBool("Take") && objectItself.activeSelf && isTriggeringRight && !spriteRenderer.flipX && Input.GetKey(KeyCode.E))
        {
            StartCoroutine(TakeAction());
        }
    }

    public IEnumerator TakeAction()
    {
        newPositionCockPit.TakeCockPit();

        take.SetBool("Take", true);
        playerMove.LockMovement();

        yield return new WaitForSeconds(0.8f);

        take.SetBool("Take", false);
        playerMove.UnlockMovement();

        // Hiding the object last also ends further pickups, since FixedUpdate checks activeSelf.
        objectItself.SetActive(false);
    }
}
