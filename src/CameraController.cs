/*
 * Each frame, after all updates have run, sets the camera's y to the player's height plus the
 * vertical gap measured at Start, leaving x and z untouched.
 */
using UnityEngine;

public class CameraController : Base
{
    public GameObject player;
    private Vector3 offset;
    public CameraController()
    {

    }

    void Start()
    {
        offset = transform.position - player.transform.position;
    }
    private void LateUpdate()
    {
        gameObject.Position ( GameObjectExtensions.Degree.Y, player.transform.position.y + offset.y);
    }
}
