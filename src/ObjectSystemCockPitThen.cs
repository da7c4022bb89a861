/*
 * Places the carried cockpit. SceneSystem calls TriggerIsOn on each fixed step while the player is
 * in its area on level 3. Once TakeCockPit has been called, holding E shows the object, runs the
 * 0.8-second take animation and then starts the scene load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectSystemCockPitThen : MonoBehaviour
{
    public GameObject objectItself;
    public Animator take;
    public SpriteRenderer spriteRenderer;
    public PlayerMovement playerMove;
    public SceneSystem scene;
    private bool hasTakenCockPit = false;
    public void TriggerIsOn()
    {
        if (hasTakenCockPit && !take.GetBool("Take"))
        {
            if (Input.GetKey(KeyCode.E))
            {
                objectItself.SetActive(true);
                StartCoroutine(TakeAction());
            }
            
        }
    }

    public void TakeCockPit()
    {
        hasTakenCockPit = true;
    }

    public IEnumerator TakeAction()
    {
        take.SetBool("Take", true);
        playerMove.LockMovement();

        yield return new WaitForSeconds(0.8f);

        take.SetBool("Take", false);
        playerMove.UnlockMovement();
        StartCoroutine(scene.LoadNextScene());
    }
}
