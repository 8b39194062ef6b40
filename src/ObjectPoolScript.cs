/*
 * Keeps a reusable set of copies of one template object, where an inactive copy counts as free.
 * Awake publishes the instance through the static current and fills the pool, so it must run
 * before any caller uses current. GetPooledObject and GetPooledType hand out the first free copy
 * already activated, growing the pool when willGrow allows, and ReturnObject or Recycle deactivate
 * copies to free them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
public class ObjectPoolScript : Base
{
    public static ObjectPoolScript current;
    public GameObject pooledObject;
    public int pooledAmount = 29;
    public bool willGrow = true;

    List<GameObject> pooledObjects;

    Action<GameObject> onReturn;

    public ObjectPoolScript()
    {

    }

    void Awake()
    {
        current = this;
        // With the template inactive, every Instantiate copy, including ones added later when the
        // pool grows, starts inactive.
        pooledObject.SetActive(false);
        pooledObjects = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject obj = Instantiate(pooledObject);
            obj.SetActive(false);
            pooledObjects.Add(obj);
        }
    }

    public void SetOnReturn(Action<GameObject> act)
    {
        onReturn = act;
    }

    public void ReturnObject(GameObject obj)
    {
        if(onReturn != null)
        {
            onReturn(obj);
        }
        obj.SetActive(false);
    }

    public void Recycle()
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (pooledObjects[i].activeInHierarchy)
            {
                pooledObjects[i].SetActive(false);
            }
        }
    }

    public GameObject GetPooledObject()
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            // activeInHierarchy is also false when a parent is inactive, so such a copy is treated
            // as free.
            if (!pooledObjects[i].activeInHierarchy)
            {
                pooledObjects[i].SetActive(true);
                return pooledObjects[i];
            }
        }

        if (willGrow)
        {
            GameObject obj = Instantiate(pooledObject);
            pooledObjects.Add(obj);
            obj.SetActive(true);
            return obj;
        }

        return null;
    }

    public T GetPooledType<T>() where T : class
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (!pooledObjects[i].activeInHierarchy)
            {
                pooledObjects[i].SetActive(true);
                // The copy is activated before the lookup, so a copy without a T stays taken while
                // null is returned.
                return pooledObjects[i].GetComponent<T>();
            }
        }

        if (willGrow)
        {
            GameObject obj = Instantiate(pooledObject);
            pooledObjects.Add(obj);
            obj.SetActive(true);
            return obj.GetComponent<T>();
        }

        return null;
    }
}
