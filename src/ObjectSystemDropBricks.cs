/*
 * Drops a carried brick when the player is inside the trigger area with hasBrick set and holds E,
 * clearing the shared flag so the next brick can be picked up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectSystemDropBricks : MonoBehaviour
{
    public Transform triggerRightUp;
    public Transform triggerLeftDown;
    public SpriteRenderer spriteRenderer;
    public PlayerMovement playerMove;
    public Animator take;
    public bool isTriggering;
    IEnumerator UnlockPlayerAfterDropingBricks()
    {
        if (BricksManager.hasBrick)
        {
            // Cleared before the wait, so later fixed steps fail the hasBrick check and cannot
            // start a second drop.
            BricksManager.hasBrick = false;
            take.SetBool("Take", true);
            playerMove.LockMovement();

            yield return new WaitForSeconds(0.8f);

            take.SetBool("Take", false);
            playerMove.UnlockMovement();
        }
    }

    private void FixedUpdate()
    {
        isTriggering = Physics2D.OverlapArea(triggerRightUp.position, triggerLeftDown.position);
        if (isTriggering && BricksManager.hasBrick)
        {
            if (!take.GetBool("Take") && Input.GetKey(KeyCode.E))
            {
                StartCoroutine(UnlockPlayerAfterDropingBricks());
                Debug.Log("dropping brick");
            }
        }
    }
}
