/*
 * Static events pass score and coin gains from any caller to subscribers such as
 * GameSocleController; raising an event with no subscribers does nothing.
 */
using UnityEngine;

public class EventManager : MonoBehaviour
{
    public delegate void AddIntValueAction(int value);

    public static event AddIntValueAction OnAddScore;
    public static event AddIntValueAction OnAddCoin;

    public static void AddScore(int value)
    {
        if (OnAddScore != null)
            OnAddScore(value);
    }

    public static void AddCoin(int value)
    {
        if (OnAddCoin != null)
            OnAddCoin(value);
    }
}
