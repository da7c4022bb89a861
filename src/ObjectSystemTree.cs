/*
 * Fells a standing tree when the player is inside the trigger area, faces right and holds E. After
 * the 0.8-second take animation, the upright tree and the leaf object are hidden and the fallen
 * tree is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectSystemTree : MonoBehaviour
{
    public Transform triggerRightUp;
    public Transform triggerLeftDown;
    public SpriteRenderer spriteRenderer;
    public PlayerMovement playerMove;
    public Animator take;
    public bool isTriggering;
    public GameObject treeUp;
    public GameObject treeDown;
    public GameObject leafReturned;
    IEnumerator UnlockPlayerAfterFellingTree()
    {
        // Sets the shared carrying flag, so the felled tree counts as a carried brick for
        // ObjectSystemDropBricks and blocks brick pickups until it is dropped.
        BricksManager.hasBrick = true;
        take.SetBool("Take", true);
        playerMove.LockMovement();

        yield return new WaitForSeconds(0.8f);

        take.SetBool("Take", false);
        playerMove.UnlockMovement();
        treeUp.SetActive(false);
        leafReturned.SetActive(false);
        treeDown.SetActive(true);
    }

    private void FixedUpdate()
    {
        isTriggering = Physics2D.OverlapArea(triggerRightUp.position, triggerLeftDown.position);
        if (isTriggering)
        {
            // Only a standing tree can be felled.
            if (!take.GetBool("Take") && treeUp.activeSelf && !spriteRenderer.flipX && Input.GetKey(KeyCode.E))
            {
                StartCoroutine(UnlockPlayerAfterFellingTree());
            }
        }
    }
}
