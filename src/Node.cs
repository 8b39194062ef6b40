using UnityEngine;

/// <summary>
/// Base of the grid and its nodes: keeps the SpriteRenderer and the screen's corners in world space,
/// and wraps the transform in short position, rotation and scale helpers.
/// </summary>
public class Node : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;

    protected Vector3 screenMin;
    protected Vector3 screenMax;

    protected virtual void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        screenMin = Camera.main.ScreenToWorldPoint(Vector3.zero);
        screenMax = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
    }

    public Vector3 Position()
    {
        return transform.position;
    }

    public void Position(Vector3 position)
    {
        transform.position = position;
    }

    public Vector3 LocalePosition()
    {
        return transform.localPosition;
    }

    public void LocalePosition(Vector3 position)
    {
        transform.localPosition = position;
    }

    // Euler angles, in degrees
    public Vector3 Rotation()
    {
        return transform.rotation.eulerAngles;
    }

    public void setRotation(float z)
    {
        transform.rotation = Quaternion.Euler(Rotation().WithZ(z));
    }

    public Vector3 LocaleScale()
    {
        return transform.localScale;
    }

    public Vector3 GetMouseWorldPosition()
    {
        return Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    public virtual bool HitTestWithWorldPos(Vector2 pos)
    {
        return false;
    }

    public virtual void SetVisible(bool visible)
    {
        spriteRenderer.enabled = visible;
    }
}
