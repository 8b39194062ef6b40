/*
 * Extension methods on GameObject that read or write one property of its transform, Text, Image or
 * SpriteRenderer, plus a scene-wide layer search, a screen-point raycast and sprite-to-screen
 * scaling. The component accessors fetch the component on every call and quietly do nothing, or
 * return a fallback, when it is absent. Transform setters rebuild a whole vector from the current
 * one with a single axis changed, chosen by Degree and, for positions, combined with the new value
 * by Operation; the two-argument forms pass Operation.None and so assign directly. Local-position
 * setters reuse the With helpers on Vector3.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public static class GameObjectExtensions
{
    /// <summary>
    /// Scans every object FindObjectsOfType returns, which covers only active loaded objects, and
    /// compares layer as a number from 0 to 31, not a mask; the receiver only anchors the call.
    /// Returns null, not an empty array, when nothing matches, so callers must test for null before
    /// reading Length.
    /// </summary>
    public static GameObject[] FindGameObjectsWithLayer(this GameObject gameobject, int layer)
    {
        var goArray = UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[];
        var goList = new List<GameObject>();
        for (var i = 0; i < goArray.Length; i++)
        {
            if (goArray[i].layer == layer)
            {
                goList.Add(goArray[i]);
            }
        }
        // Matches are collected in a list first because their count is unknown until the scan
        // ends.
        if (goList.Count == 0)
        {
            return null;
        }
        return goList.ToArray();
    }

    /// <summary>
    /// Does nothing when no Text component is attached; each accessor below looks the component up
    /// again on every call rather than caching it.
    /// </summary>
    public static void Text(this GameObject gameObject, string text)
    {
        if (null != gameObject.GetComponent<Text>())
        {
            gameObject.GetComponent<Text>().text = text;
        }
    }
    public static string Text(this GameObject gameObject)
    {
        // Relies on Unity's bool conversion of the component, so a missing or destroyed Text
        // yields an empty string.
        return gameObject.GetComponent<Text>() ? gameObject.GetComponent<Text>().text : string.Empty;
    }

    public static void TextColor(this GameObject gameObject, Color color)
    {
        if (null != gameObject.GetComponent<Text>())
        {
            gameObject.GetComponent<Text>().color = color;
        }
    }
    public static Color TextColor(this GameObject gameObject)
    {
        if (null != gameObject.GetComponent<Text>())
        {
            return gameObject.GetComponent<Text>().color;
        }
        // Without a Text, returns default(Color), with every component zero, i.e. transparent
        // black, which cannot be told apart from real text of that colour.
        return default(Color);
    }

    public static void SpriteColor(this GameObject gameObject, Color color)
    {
        if (null != gameObject.GetComponent<SpriteRenderer>())
        {
            gameObject.GetComponent<SpriteRenderer>().color = color;
        }
    }
    public static Color SpriteColor(this GameObject gameObject)
    {
        if (null != gameObject.GetComponent<SpriteRenderer>())
        {
            return gameObject.GetComponent<SpriteRenderer>().color;
        }
        // Same fallback as TextColor: an all-zero colour when no SpriteRenderer is attached.
        return default(Color);
    }

    /// <summary>
    /// Toggles only the renderer's enabled flag; the GameObject stays active, so its scripts and
    /// colliders keep running.
    /// </summary>
    public static void SpriteVisibility(this GameObject gameObject, bool visible)
    {
        if (null != gameObject.GetComponent<SpriteRenderer>())
        {
            gameObject.GetComponent<SpriteRenderer>().enabled = visible;
        }
    }

    public static bool SpriteVisibility(this GameObject gameObject)
    {
        if (null != gameObject.GetComponent<SpriteRenderer>())
        {
            return gameObject.GetComponent<SpriteRenderer>().enabled;
        }
        // False both when the renderer is disabled and when there is none, so the result alone
        // does not prove a renderer exists.
        return false;
    }

    public static void TextVisibility(this GameObject gameObject, bool visible)
    {
        if (null != gameObject.GetComponent<Text>())
        {
            gameObject.GetComponent<Text>().enabled = visible;
        }
    }

    public static bool TextVisibility(this GameObject gameObject)
    {
        if (null != gameObject.GetComponent<Text>())
        {
            return gameObject.GetComponent<Text>().enabled;
        }
        return false;
    }

    /// <summary>
    /// Like SpriteVisibility, this hides only the UI Image through its enabled flag, not the
    /// object.
    /// </summary>
    public static void ImageVisibility(this GameObject gameObject, bool visible)
    {
        if (null != gameObject.GetComponent<Image>())
        {
            gameObject.GetComponent<Image>().enabled = visible;
        }
    }

    public static bool ImageVisibility(this GameObject gameObject)
    {
        if (null != gameObject.GetComponent<Image>())
        {
            return gameObject.GetComponent<Image>().enabled;
        }
        return false;
    }


    public static void SetFontSize(this GameObject gameObject, int fontSize)
    {
        if (null != gameObject.GetComponent<Text>())
        {
            gameObject.GetComponent<Text>().fontSize = fontSize;
        }
    }
    public static int GetFontSize(this GameObject gameObject)
    {
        // -1 marks a missing Text component; the setter above does nothing in that case.
        return gameObject.GetComponent<Text>() ? gameObject.GetComponent<Text>().fontSize : -1;
    }

    /// <summary>
    /// Finds the camera by the name "Main Camera" on each call. The receiver is never used. Only
    /// colliders on layer 10 are hit: Physics.Raycast takes a mask of bits, not a layer number.
    /// </summary>
    public static bool IsIn(this GameObject gameObject, Vector3 pos)
    {
        // Depends on the object's name, not the MainCamera tag that Camera.main uses.
        Ray ray = GameObject.Find("Main Camera").GetComponent<Camera>().ScreenPointToRay(pos);
        RaycastHit hit;
        // The hit details are discarded; only whether any collider under the screen point was
        // struck is returned. pos is in screen pixels, and only 3D colliders are tested since this
        // is Physics, not Physics2D.
        return Physics.Raycast(ray, out hit, float.PositiveInfinity, 1 << 10);
    }

    /// <summary>
    /// Resolves through the Type-based GetComponent and an as cast, so a missing component compares
    /// equal to null.
    /// </summary>
    public static T GetComponent<T>(this GameObject gameObject) where T : Component
    {
        return gameObject.GetComponent(typeof(T)) as T;
    }

    /// <summary>
    /// Scales the object so that its sprite covers the camera's view: in width when fitToScreenWidth
    /// is not 0, in height when fitToScreenHeight is not 0.
    /// </summary>
    public static void ResizeSpriteToScreen(this GameObject gameObject, Camera camera, int fitToScreenWidth, int fitToScreenHeight)
    {
        SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        // Returns without change when there is no renderer or no sprite, so the size below is
        // never read from a missing sprite.
        if (null == spriteRenderer || null == spriteRenderer.sprite) return;

        // orthographicSize is half the view height in world units, so a camera of size 5 sees 10
        // units vertically; the width follows from the screen aspect, e.g. 10 * 1920 / 1080 ≈
        // 17.78. Only an orthographic camera makes these numbers meaningful.
        float worldScreenHeight = camera.orthographicSize * 2;
        float worldScreenWidth = worldScreenHeight * Screen.width / Screen.height;
        Vector3 size = spriteRenderer.sprite.bounds.size;
        Vector3 scale = gameObject.transform.localScale;
        // Scale is the view span divided by the sprite's own unscaled bounds, e.g. 17.78 / 4 ≈
        // 4.44 for a sprite 4 units wide; the other axis and z keep their current local scale, and
        // a parent's scale is not accounted for.
        if (fitToScreenWidth != 0) scale.x = worldScreenWidth / size.x;
        if (fitToScreenHeight != 0) scale.y = worldScreenHeight / size.y;
        gameObject.transform.localScale = scale;
    }

    #region ROTATION
    /// <summary>
    /// Reads the rotation as Euler angles in degrees, as the setter below writes them.
    /// </summary>
    public static Vector3 Rotation(this GameObject _gameObject)
    {
        return _gameObject.transform.rotation.eulerAngles;
    }

    /// <summary>
    /// Selects the single axis a rotation or position setter changes; the other two are copied
    /// unchanged.
    /// </summary>
    public enum Degree { X, Y, Z }
    public static void Rotation(this GameObject _gameObject, Degree degree, float value)
    {
        // eulerAngles are read back from the quaternion in the 0–360 range, so a previously set
        // -30 comes back as 330, and the untouched axes may not equal the values once written.
        Vector3 tempRotation = _gameObject.transform.rotation.eulerAngles;

        switch (degree)
        {
            case Degree.X: tempRotation.x = value; break;
            case Degree.Y: tempRotation.y = value; break;
            case Degree.Z: tempRotation.z = value; break;
        }

        // Sets world rotation, not localRotation, so under a rotated parent the local angles
        // differ from the value passed.
        _gameObject.transform.rotation = Quaternion.Euler(tempRotation);
    }
    #endregion ROTATION

    #region POSITION
    /// <summary>
    /// X
    /// </summary>
    public static float X(this GameObject _gameObject)
    {
        // World-space coordinate; XLocal below reads the same axis relative to the parent.
        return _gameObject.transform.position.x;
    }

    /// <summary>
    /// Y
    /// </summary>
    public static float Y(this GameObject _gameObject)
    {
        return _gameObject.transform.position.y;
    }

    /// <summary>
    /// Z
    /// </summary>
    public static float Z(this GameObject _gameObject)
    {
        return _gameObject.transform.position.z;
    }

    /// <summary>
    /// XLocal
    /// </summary>
    public static float XLocal(this GameObject _gameObject)
    {
        // Relative to the parent; it equals the world value only when there is no parent or the
        // parent sits at the origin with no rotation and unit scale.
        return _gameObject.transform.localPosition.x;
    }

    /// <summary>
    /// YLocal
    /// </summary>
    public static float YLocal(this GameObject _gameObject)
    {
        return _gameObject.transform.localPosition.y;
    }

    /// <summary>
    /// ZLocal
    /// </summary>
    public static float ZLocal(this GameObject _gameObject)
    {
        return _gameObject.transform.localPosition.z;
    }

    /// <summary>
    /// These scale accessors act on localScale, so the world size also depends on every parent's
    /// scale.
    /// </summary>
    public static Vector3 LocaleScale(this GameObject _gameObject)
    {
        return _gameObject.transform.localScale;
    }
    public static void LocaleScale(this GameObject _gameObject, Vector3 scale)
    {
        _gameObject.transform.localScale = scale;
    }

    public static float LocaleScaleY(this GameObject _gameObject)
    {
        return _gameObject.transform.localScale.y;
    }

    public static float LocaleScaleX(this GameObject _gameObject)
    {
        return _gameObject.transform.localScale.x;
    }

    public static float LocaleScaleZ(this GameObject _gameObject)
    {
        return _gameObject.transform.localScale.z;
    }

    public static void LocaleScaleY(this GameObject _gameObject, float scale)
    {
        // Vector3 is a struct returned by value, so the whole vector is rebuilt with x and z
        // copied and only y replaced.
        _gameObject.transform.localScale = new Vector3(_gameObject.transform.localScale.x, scale, _gameObject.transform.localScale.z);
    }
    public static void LocaleScaleX(this GameObject _gameObject, float scale)
    {
        _gameObject.transform.localScale = new Vector3(scale, _gameObject.transform.localScale.y, _gameObject.transform.localScale.z);
    }

    public static void LocaleScaleZ(this GameObject _gameObject, float scale)
    {
        _gameObject.transform.localScale = new Vector3(_gameObject.transform.localScale.x, _gameObject.transform.localScale.y, scale);
    }
    #endregion POSITION

    #region POSITION
    /// <summary>
    /// World-space position; the Vector3 setter below replaces all three axes at once.
    /// </summary>
    public static Vector3 Position(this GameObject _gameObject)
    {
        return _gameObject.transform.position;
    }

    public static void Position(this GameObject _gameObject, Vector3 pos)
    {
        _gameObject.transform.position = pos;
    }

    /// <summary>
    /// How value combines with the current coordinate: None replaces it, Add and Sub offset it,
    /// Multiply and Divide scale it.
    /// </summary>
    public enum Operation { Multiply, Divide, Add, Sub, None }


    public static void Position(this GameObject _gameObject, Degree degree, float value)
    {
        // Delegates with Operation.None, so the axis is set outright: from (2, 4, 0), Degree.Y
        // with 7 gives (2, 7, 0).
        Position(_gameObject, Operation.None, degree, value);
    }

    /// <summary>
    /// Applies the operation to one world-space axis and writes back a new vector with the other
    /// two unchanged. From (2, 4, 0): Sub on X by 1 gives (1, 4, 0); Multiply on Y by 0.5 gives (2,
    /// 2, 0). Divide by 0 follows float rules and yields an infinite or NaN coordinate.
    /// </summary>
    public static void Position(this GameObject _gameObject, Operation operation, Degree degree, float value)
    {
        switch (operation)
        {
            case Operation.Sub:
                switch (degree)
                {
                    case Degree.X: _gameObject.transform.position = new Vector3(_gameObject.transform.position.x - value, _gameObject.transform.position.y, _gameObject.transform.position.z); break;
                    case Degree.Y: _gameObject.transform.position = new Vector3(_gameObject.transform.position.x, _gameObject.transform.position.y - value, _gameObject.transform.position.z); break;
                    case Degree.Z: _gameObject.transform.position = new Vector3(_gameObject.transform.position.x, _gameObject.transform.position.y, _gameObject.transform.position.z - value); break;
                }
                break;
            case Operation.None:
                switch (degree)
                {
                    case Degree.X: _gameObject.transform.position = new Vector3(value, _gameObject.transform.position.y, _gameObject.transform.position.z); break;
                    case Degree.Y: _gameObject.transform.position = new Vector3(_gameObject.transform.position.x, value, _gameObject.transform.position.z); break;
                    case Degree.Z: _gameObject.transform.position = new Vector3(_gameObject.transform.position.x, _gameObject.transform.position.y, value); break;
                }
                break;
            case Operation.Multiply:
                switch (degree)
                {
                    case Degree.X: _gameObject.transform.position = new Vector3(_gameObject.transform.position.x * value, _gameObject.transform.position.y, _gameObject.transform.position.z); break;
                    case Degree.Y: _gameObject.transform.position = new Vector3(_gameObject.transform.position.x, _gameObject.transform.position.y * value, _gameObject.transform.position.z); break;
                    case Degree.Z: _gameObject.transform.position = new Vector3(_gameObject.transform.position.x, _gameObject.transform.position.y, _gameObject.transform.position.z * value); break;
                }
                break;
            case Operation.Divide:
                switch (degree)
                {
                    case Degree.X: _gameObject.transform.position = new Vector3(_gameObject.transform.position.x / value, _gameObject.transform.position.y, _gameObject.transform.position.z); break;
                    case Degree.Y: _gameObject.transform.position = new Vector3(_gameObject.transform.position.x, _gameObject.transform.position.y / value, _gameObject.transform.position.z); break;
                    case Degree.Z: _gameObject.transform.position = new Vector3(_gameObject.transform.position.x, _gameObject.transform.position.y, _gameObject.transform.position.z / value); break;
                }
                break;
            case Operation.Add:
                switch (degree)
                {
                    case Degree.X: _gameObject.transform.position = new Vector3(_gameObject.transform.position.x + value, _gameObject.transform.position.y, _gameObject.transform.position.z); break;
                    case Degree.Y: _gameObject.transform.position = new Vector3(_gameObject.transform.position.x, _gameObject.transform.position.y + value, _gameObject.transform.position.z); break;
                    case Degree.Z: _gameObject.transform.position = new Vector3(_gameObject.transform.position.x, _gameObject.transform.position.y, _gameObject.transform.position.z + value); break;
                }
                break;
        }
    }

    #endregion POSITION

    #region LOCALPOSIION
    /// <summary>
    /// Local counterparts of the position helpers, relative to the parent, with the same Degree and
    /// Operation rules.
    /// </summary>
    public static Vector3 Localeposition(this GameObject _gameObject)
    {
        return _gameObject.transform.localPosition;
    }

    public static void Localeposition(this GameObject _gameObject, Vector3 pos)
    {
        _gameObject.transform.localPosition = pos;
    }


    public static void Localeposition(this GameObject _gameObject, Degree degree, float value)
    {
        Localeposition(_gameObject, Operation.None, degree, value);
    }

    /// <summary>
    /// Same switch as Position but on localPosition, so the change happens in the parent's space:
    /// under an unrotated parent scaled by 2, Add on X by 1 moves the object 2 world units.
    /// </summary>
    public static void Localeposition(this GameObject _gameObject, Operation operation, Degree degree, float value)
    {
        switch (operation)
        {
            case Operation.Sub:
                switch (degree)
                {
                    case Degree.X: _gameObject.transform.localPosition = new Vector3(_gameObject.transform.localPosition.x - value, _gameObject.transform.localPosition.y, _gameObject.transform.localPosition.z); break;
                    case Degree.Y: _gameObject.transform.localPosition = new Vector3(_gameObject.transform.localPosition.x, _gameObject.transform.localPosition.y - value, _gameObject.transform.localPosition.z); break;
                    case Degree.Z: _gameObject.transform.localPosition = new Vector3(_gameObject.transform.localPosition.x, _gameObject.transform.localPosition.y, _gameObject.transform.localPosition.z - value); break;
                }
                break;
            case Operation.None:
                switch (degree)
                {
                    case Degree.X: _gameObject.transform.localPosition = new Vector3(value, _gameObject.transform.localPosition.y, _gameObject.transform.localPosition.z); break;
                    case Degree.Y: _gameObject.transform.localPosition = new Vector3(_gameObject.transform.localPosition.x, value, _gameObject.transform.localPosition.z); break;
                    case Degree.Z: _gameObject.transform.localPosition = new Vector3(_gameObject.transform.localPosition.x, _gameObject.transform.localPosition.y, value); break;
                }
                break;
            case Operation.Multiply:
                switch (degree)
                {
                    case Degree.X: _gameObject.transform.localPosition = new Vector3(_gameObject.transform.localPosition.x * value, _gameObject.transform.localPosition.y, _gameObject.transform.localPosition.z); break;
                    case Degree.Y: _gameObject.transform.localPosition = new Vector3(_gameObject.transform.localPosition.x, _gameObject.transform.localPosition.y * value, _gameObject.transform.localPosition.z); break;
                    case Degree.Z: _gameObject.transform.localPosition = new Vector3(_gameObject.transform.localPosition.x, _gameObject.transform.localPosition.y, _gameObject.transform.localPosition.z * value); break;
                }
                break;
            case Operation.Divide:
                switch (degree)
                {
                    case Degree.X: _gameObject.transform.localPosition = new Vector3(_gameObject.transform.localPosition.x / value, _gameObject.transform.localPosition.y, _gameObject.transform.localPosition.z); break;
                    case Degree.Y: _gameObject.transform.localPosition = new Vector3(_gameObject.transform.localPosition.x, _gameObject.transform.localPosition.y / value, _gameObject.transform.localPosition.z); break;
                    case Degree.Z: _gameObject.transform.localPosition = new Vector3(_gameObject.transform.localPosition.x, _gameObject.transform.localPosition.y, _gameObject.transform.localPosition.z / value); break;
                }
                break;
            case Operation.Add:
                switch (degree)
                {
                    case Degree.X: _gameObject.transform.localPosition = new Vector3(_gameObject.transform.localPosition.x + value, _gameObject.transform.localPosition.y, _gameObject.transform.localPosition.z); break;
                    case Degree.Y: _gameObject.transform.localPosition = new Vector3(_gameObject.transform.localPosition.x, _gameObject.transform.localPosition.y + value, _gameObject.transform.localPosition.z); break;
                    case Degree.Z: _gameObject.transform.localPosition = new Vector3(_gameObject.transform.localPosition.x, _gameObject.transform.localPosition.y, _gameObject.transform.localPosition.z + value); break;
                }
                break;
        }
    }

    public static float LocalepositionX(this GameObject _gameObject)
    {
        return _gameObject.transform.localPosition.x;
    }

    public static float LocalepositionY(this GameObject _gameObject)
    {
        return _gameObject.transform.localPosition.y;
    }

    public static float LocalepositionZ(this GameObject _gameObject)
    {
        return _gameObject.transform.localPosition.z;
    }

    public static void LocalepositionX(this GameObject _gameObject, float x)
    {
        // WithX returns a copy of the local position with x replaced, and that whole copy is
        // assigned back because localPosition is returned by value.
        _gameObject.transform.localPosition = _gameObject.transform.localPosition.WithX(x);
    }

    public static void LocalepositionY(this GameObject _gameObject, float y)
    {
        _gameObject.transform.localPosition = _gameObject.transform.localPosition.WithY(y);
    }

    public static void LocalepositionZ(this GameObject _gameObject, float z)
    {
        _gameObject.transform.localPosition = _gameObject.transform.localPosition.WithZ(z);
    }
    #endregion LOCALPOSIION

}
