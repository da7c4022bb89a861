/*
 * At Awake, marks every listed object so it survives later scene loads.
 */
using UnityEngine;

public class DontLoadOnSceneLoad : MonoBehaviour
{
    public GameObject[] objects;

    private void Awake()
    {
        foreach (GameObject current in objects)
        {
            DontDestroyOnLoad(current);
        }
    }
}
