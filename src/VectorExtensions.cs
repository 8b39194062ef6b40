/*
 * Returns altered copies of Vector2 and Vector3 values, replacing or offsetting one component,
 * adding or dropping z, or filling all components with one value.
 */
using UnityEngine;
using UnityEngine.UI;

public static class VectorExtensions
{
    #region Vector2 Manipulations

    /// <summary>
    /// Ignores v entirely and returns (val, val); with the default 0 this is the zero vector.
    /// </summary>
    public static Vector2 With(this Vector2 v, float val = 0)
    {
        return new Vector2(val, val);
    }
    public static Vector2 WithX(this Vector2 v, float x = 0)
    {
        return new Vector2(x, v.y);
    }
    public static Vector2 WithY(this Vector2 v, float y = 0)
    {
        return new Vector2(v.x, y);
    }

    public static Vector3 AddZ(this Vector2 v, float z = 0)
    {
        return new Vector3(v.x, v.y, z);
    }

    public static Vector2 AddOnX(this Vector2 v, float x)
    {
        return new Vector2(v.x + x, v.y);
    }
    public static Vector2 AddOnY(this Vector2 v, float y)
    {
        return new Vector2(v.x, v.y + y);
    }
    #endregion Vector2 Manipulations

    #region Vector3 Manipulations
    public static Vector2 xy(this Vector3 v)
    {
        return new Vector2(v.x, v.y);
    }
    public static Vector3 With(this Vector3 v, float val = 0)
    {
        return new Vector3(val, val, val);
    }
    /// <summary>
    /// Replaces only x, e.g. (1, 2, 3).WithX(5) is (5, 2, 3); the default 0 means WithX() zeroes x.
    /// Vectors are structs, so v itself is unchanged.
    /// </summary>
    public static Vector3 WithX(this Vector3 v, float x = 0)
    {
        return new Vector3(x, v.y, v.z);
    }
    public static Vector3 WithY(this Vector3 v, float y = 0)
    {
        return new Vector3(v.x, y, v.z);
    }
    public static Vector3 WithZ(this Vector3 v, float z = 0)
    {
        return new Vector3(v.x, v.y, z);
    }
    #endregion Vector3 Manipulations
}
