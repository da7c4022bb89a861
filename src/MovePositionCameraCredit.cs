/*
 * Scrolls the camera down at four units per second until it is at or below y 24.8, then loads
 * another scene half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MovePositionCameraCredit : MonoBehaviour
{
    public Transform camTransform;
    public Camera cam;
    /// <summary>
    /// Guards against starting a second load once the camera has stopped.
    /// </summary>
    private bool onLoadingScene;

    private void FixedUpdate()
    {
        if (camTransform.position.y > 24.8)
        {
            // In FixedUpdate, Time.deltaTime returns the fixed timestep, so the speed is per
            // second.
            camTransform.position += new Vector3(0, -4f * Time.deltaTime);
            return;
        }
        if (!onLoadingScene)
        {
            onLoadingScene = true;
            StartCoroutine(LoadNextScene());
        }
    }

    public IEnumerator LoadNextScene()
    {
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene(-1);
    }
}
