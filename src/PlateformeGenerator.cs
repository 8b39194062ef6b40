/*
 * Spawns pooled objects at random on-screen spots after random delays, and tracks added platforms
 * in a list. Init, run from Start, creates that list and draws the first delay, so it must precede
 * SpawnRandom and AddPlateform.
 */
using System.Collections.Generic;
using UnityEngine;
public class PlateformeGenerator : Base
{
    private float timer, nextTime;
    public float minSpawnTime = 3, maxSpawnTime = 5;
    private List<GameObject> plateformsOnScreen;
    public PlateformeGenerator()
    {

    }
	// Use this for initialization
	void Start () {
        Init();
	}

    // Update is called once per frame
    void Update() {
    }

    void SpawnRandom()
    {
        // Accumulates frame time; with nextTime 4 and 0.016 s frames a spawn happens after about
        // 250 frames, and resetting to 0 drops any overshoot.
        timer += Time.deltaTime;
        if (timer > nextTime)
        {
            // Viewport coordinates run from 0 to 1 across the camera view, so (0.5, 0.5) maps to
            // the view's centre.
            Vector2 tempV2 = new Vector2(Random.value, Random.value);
            tempV2 = Camera.main.ViewportToWorldPoint(tempV2);
            GameObject obj = ObjectPoolScript.current.GetPooledObject();
            obj.SetActive(true);
            obj.transform.position = new Vector3(tempV2.x, tempV2.y, 0);
            Debug.Log("Object created (" + obj.transform.position + ")");
            timer = 0;
            nextTime = Random.Range(minSpawnTime, maxSpawnTime);
        }
    }

    void Init()
    {
        nextTime = Random.Range(minSpawnTime, maxSpawnTime);
        plateformsOnScreen = new List<GameObject>();
    }

    void AddPlateform()
    {
        GameObject obj = ObjectPoolScript.current.GetPooledObject();
        obj.SetActive(true);
        obj.transform.position = GetNewPosition(obj);
        plateformsOnScreen.Add(obj);
    }

    Vector3 GetNewPosition(GameObject obj)
    {
        return Vector3.zero;
    }
}
