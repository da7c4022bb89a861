/*
 * Lets the player pick up three bricks one at a time. When all three are taken and the last one is
 * dropped, it swaps the tower objects and enables the return trigger. A pickup needs the player
 * inside the trigger area, facing left, holding E, with no take animation running and nothing
 * carried. BricksManager.hasBrick is the shared carrying flag, and the drop script clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class BricksManager
{
    /// <summary>
    /// Set by brick pickups and by tree felling, and cleared by ObjectSystemDropBricks.
    /// </summary>
    public static bool hasBrick = false;
}

public class ObjectSystemBricks : MonoBehaviour
{
    public Transform triggerRightUp;
    public Transform triggerLeftDown;
    public SpriteRenderer spriteRenderer;
    public PlayerMovement playerMove;
    public Animator take;
    public bool isTriggering;
    public GameObject bricks0;
    public GameObject bricks1;
    public GameObject bricks2;

    public GameObject towerBefore;
    public GameObject towerAfter;
    public SceneSystemAlternative scene;
    private int actualBrick = 0;
    IEnumerator UnlockPlayerAfterTakkingBricks()
    {
        // Set before the wait, so later fixed steps fail the hasBrick check and cannot start a
        // second pickup during the animation.
        BricksManager.hasBrick = true;
        take.SetBool("Take", true);
        playerMove.LockMovement();

        yield return new WaitForSeconds(0.8f);

        take.SetBool("Take", false);
        playerMove.UnlockMovement();
        switch (actualBrick)
        {
            case 0:
                bricks0.SetActive(false);
                break;
            case 1:
                bricks1.SetActive(false);
                break;
            case 2:
                bricks2.SetActive(false);
                break;
        }
        actualBrick++;
    }

    private void FixedUpdate()
    {
        if (actualBrick < 3)
        {
            isTriggering = Physics2D.OverlapArea(triggerRightUp.position, triggerLeftDown.position);
            if (isTriggering && !BricksManager.hasBrick)
            {
                if (!take.GetBool("Take") && spriteRenderer.flipX && Input.GetKey(KeyCode.E))
                {
                    StartCoroutine(UnlockPlayerAfterTakkingBricks());
                }
            }
        }
        else
        {
            // Runs on every fixed step once three pickups are done and the last brick has been
            // dropped.
            if (!BricksManager.hasBrick)
            {
                scene.canTriggerMain = true;
                towerBefore.SetActive(false);
                towerAfter.SetActive(true);
            }
        }

    }
}
