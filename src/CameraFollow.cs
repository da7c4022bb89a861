/*
 * Each frame eases this object toward the player's position plus posOffset, taking about
 * timeOffset seconds to catch up.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public GameObject player;
    public float timeOffset;
    public Vector3 posOffset;
    private Vector3 velocity;
    void Update()
    {
        transform.position = Vector3.SmoothDamp(transform.position, (player.transform.position + posOffset), ref velocity, timeOffset);

    }
}
