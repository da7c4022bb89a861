/*
 * Hides the locked object once addKey has been called and the player holds E at the trigger point
 * that matches their facing: the right point when facing right, the left point when facing left.
 */
using UnityEngine;

public class ObjectSystemLocker : MonoBehaviour
{
    public GameObject objectItself;
    public Transform triggerRight;
    public Transform triggerLeft;
    /// <summary>
    /// Set only by addKey, which ObjectSystemKey's pickup calls, and never cleared.
    /// </summary>
    private bool hasKey = false;
    public SpriteRenderer spriteRenderer;
    public bool isTriggeringRight;
    public bool isTriggeringLeft;

    public void addKey()
    {
        hasKey = true;
    }

    private void FixedUpdate()
    {
        isTriggeringRight = Physics2D.OverlapPoint(triggerRight.position);
        isTriggeringLeft = Physics2D.OverlapPoint(triggerLeft.position);
        if (isTriggeringRight && !spriteRenderer.flipX && Input.GetKey(KeyCode.E) && hasKey)
        {
            objectItself.SetActive(false);
            return;
        }


        if (isTriggeringLeft && spriteRenderer.flipX && Input.GetKey(KeyCode.E) && hasKey)
        {
            objectItself.SetActive(false);
        }
    }
}
