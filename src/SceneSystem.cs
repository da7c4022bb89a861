/*
 * Runs one main scene across levels. Start reads the shared level from LevelsSelector, moves the
 * player to that level's spawn point, toggles its objects and fades the music in. On each fixed
 * step it checks the trigger area for the current level. On levels 0 to 2, entering it fades the
 * screen and music and loads build index level + 1. On level 3 the area instead passes control to
 * ObjectSystemCockPitThen, whose placement also ends in LoadNextScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneSystem : MonoBehaviour
{
    public bool isTriggeringAlternativeScene;
    public Animator fadeSystem;
    public PlayerMovement player;
    public Transform alternativeTriggerDown0;
    public Transform alternativeTriggerUp0;
    public Transform alternativeTriggerDown1;
    public Transform alternativeTriggerUp1;
    public Transform alternativeTriggerDown2;
    public Transform alternativeTriggerUp2;
    public Transform cockPitThenTriggerDown;
    public Transform cockPitThenTriggerUp;
    public ObjectSystemCockPitThen cockPitThen;
    public Transform playerTransform;
    public int level;
    public GameObject addByDescendant0;
    public GameObject addByDescendant1;
    public GameObject removeByDescendant1;
    public GameObject addByDescendant2;
    public GameObject removeByDescendant2;
    public GameObject removeByDescendantLeaf2;
    public AudioSource musique;
    public FadeAudioSource fadeSystemAudio;
    private bool onLoadingScene;


    private void Start()
    {
        level = LevelsSelector.GetLevel();
        // Level 0 has no case, so it keeps the scene's own player position and objects.
        switch (level)
        {
            case 1:
                playerTransform.position = new Vector3(19.01f, 4);
                addByDescendant0.SetActive(true);
                break;

            case 2:
                playerTransform.position = new Vector3(72.53f, 7.5f);
                addByDescendant1.SetActive(true);
                removeByDescendant1.SetActive(false);
                break;
            case 3:
                playerTransform.position = new Vector3(103.5f, 9.5f);
                addByDescendant2.SetActive(true);
                removeByDescendant2.SetActive(false);
                removeByDescendantLeaf2.SetActive(false);
                break;


        }

        // A three-second fade to 0.7, which starts after the coroutine's own two-second pause.
        StartCoroutine(fadeSystemAudio.StartFadeIn(musique, 3, 0.7f));
    }

    private void FixedUpdate()
    {
        switch (level)
        {
            case 0:
                isTriggeringAlternativeScene = Physics2D.OverlapArea(alternativeTriggerDown0.position, alternativeTriggerUp0.position);
                break;
            case 1:
                isTriggeringAlternativeScene = Physics2D.OverlapArea(alternativeTriggerDown1.position, alternativeTriggerUp1.position);
                break;
            case 2:
                isTriggeringAlternativeScene = Physics2D.OverlapArea(alternativeTriggerDown2.position, alternativeTriggerUp2.position);
                break;
            // Level 3 never sets the alternative-scene flag, so the check below never loads for
            // it.
            case 3:
                bool isTriggeringCockPitThen = Physics2D.OverlapArea(cockPitThenTriggerDown.position, cockPitThenTriggerUp.position);
                if(isTriggeringCockPitThen)
                {
                    cockPitThen.TriggerIsOn();
                }
                break;
        }

        // onLoadingScene makes the load and fade-out start only once, even though the trigger
        // stays overlapped.
        if (isTriggeringAlternativeScene && !onLoadingScene)
        {
            onLoadingScene = true;
            StartCoroutine(LoadNextScene());
            StartCoroutine(fadeSystemAudio.StartFadeOut(musique, 1.8f));
        }
    }

    public IEnumerator LoadNextScene()
    {
        fadeSystem.SetTrigger("FadeIn");
        player.LockMovement();
        yield return new WaitForSeconds(2f);
        // Loads by build index, so level 1 loads index 2. The wait after it runs only if this
        // object outlives the scene change.
        SceneManager.LoadScene(level+1);
        yield return new WaitForSeconds(3f);
        player.UnlockMovement();


    }
}
