/*
 * Controls a side scene. Music fades in at start. Once canTriggerMain is set (ObjectSystemBricks
 * does this), entering the main trigger area fades the screen and music, advances LevelsSelector's
 * level and loads MainScene by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneSystemAlternative : MonoBehaviour
{
    public bool isTriggeringMainScene;
    public Animator fadeSystem;
    public Transform mainTriggerDown;
    public Transform mainTriggerUp;
    public PlayerMovement player;
    public AudioSource musique;
    public bool canTriggerMain = false;
    private bool onLoadingScene;
    public FadeAudioSource fadeSystemAudio;


    private void Start()
    {
        StartCoroutine(fadeSystemAudio.StartFadeIn(musique, 3, 0.7f));
    }


    private void FixedUpdate()
    {
        if (canTriggerMain)
        {
            isTriggeringMainScene = Physics2D.OverlapArea(mainTriggerDown.position, mainTriggerUp.position);


            if (isTriggeringMainScene)
            { if (!onLoadingScene)
                {
                    onLoadingScene = true;
                    StartCoroutine(LoadNextScene());
                    StartCoroutine(fadeSystemAudio.StartFadeOut(musique, 1.8f));
                }
                
            }
        }
    }

    public IEnumerator LoadNextScene()
    {
        fadeSystem.SetTrigger("FadeIn");
        player.LockMovement();
        yield return new WaitForSeconds(2f);
        // Incremented just before the load, so the main scene's Start reads the next level and
        // spawns the player accordingly.
        LevelsSelector.IncrementLevel();
        SceneManager.LoadScene("MainScene");
        // Runs right after LoadScene is requested, before the scene actually changes.
        player.UnlockMovement();

    }
}
