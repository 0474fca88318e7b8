/*
 * Awake stores the main camera's orthographic half-height and half-width in world units; size 5 at
 * 1920×1080 gives (8.89, 5).
 */
using UnityEngine;
public class Resolution : MonoBehaviour
{
    public static Vector2 screenInWorldPoint;
    private void Awake()
    {
        var cam = Camera.main;
        float height = cam.orthographicSize;
        float width = height * (Screen.width) / (Screen.height);
        screenInWorldPoint = new Vector2(width, height);
    }
}
