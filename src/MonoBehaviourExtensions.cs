/*
 * Collects every active loaded GameObject whose layer equals the given number, found through a
 * scene-wide search; the MonoBehaviour receiver only anchors the call, and the method returns
 * null, not an empty array, when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class MonoBehaviourExtensions
{
    public static GameObject[] FindGameObjectsWithLayer(this MonoBehaviour monoBehaviour, int layer)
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
        if (goList.Count == 0)
        {
            return null;
        }
        return goList.ToArray();
    }



}
