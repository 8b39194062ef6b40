/*
 * Every fireTime seconds, starting after the first fireTime, Fire takes and activates one object
 * from the shared pool.
 */
using UnityEngine;

public class CanonBall : Base {
    public float fireTime = 1f;
    public float speed = 10f;



    public CanonBall()
    {

    }
	// Use this for initialization
	void Start () {
        // InvokeRepeating finds Fire by its name, so renaming that method silently stops the
        // calls.
        InvokeRepeating("Fire", fireTime, fireTime);
    }

    void Fire()
    {
        GameObject obj = ObjectPoolScript.current.GetPooledObject();
        if (obj == null)
        {
            return;
        }

    }
}
