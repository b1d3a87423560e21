/*
 * Keeps a fixed set of effect objects taken from the children of one object. Awake stores the
 * component in a static field, tags each child and deactivates it. The static helpers then find a
 * child by exact name, reactivate it, place it and play its first sprite animation. No copies are
 * made, so each name maps to one shared object, and asking for it again takes it from wherever it
 * is in use. Every static call depends on Awake having run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoBehaviour
{
    private List<GameObject> objects;

    private static ObjectPool instance = null;


    public static ObjectPool Instance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;

        objects = new List<GameObject>();

        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject go = transform.GetChild(i).gameObject;
            go.tag = "ObjectPool";
            go.SetActive(false);

            objects.Add(go);
        }
    }

    /// <summary>
    /// Linear search by exact name. With duplicate names the first child wins, and null is returned
    /// when nothing matches. Objects stay active after being handed out, because nothing in this
    /// class deactivates them again.
    /// </summary>
    public static GameObject Load(string name)
    {
        for (int i = 0; i < instance.objects.Count; i++)
        {
            if (instance.objects[i].name == name)
            {
                instance.objects[i].SetActive(true);
                return instance.objects[i];
            }
        }

        return null;
    }

    public static GameObject CreateDust(Vector3 position)
    {
        return CreateDust(null, position);
    }

    /// <summary>
    /// The position is in world space, and PlayAnim(0) starts the first animation on the reused
    /// object.
    /// </summary>
    public static GameObject CreateDust(Transform parent, Vector3 position)
    {
        GameObject dust = Load("Dust");
        dust.transform.position = position;
        dust.GetComponent<PackedSprite>().PlayAnim(0);

        return dust;
    }

    public static GameObject CreatePerfectStars(Vector3 position)
    {
        return CreatePerfectStars(null, position);
    }

    public static GameObject CreatePerfectStars(Transform parent, Vector3 position)
    {
        GameObject stars = Load("Stars");
        stars.transform.position = position;
        stars.GetComponent<PackedSprite>().PlayAnim(0);

        return stars;
    }

    public static GameObject CreateExplosion(Vector3 position)
    {
        return CreateExplosion(null, position);
    }

    public static GameObject CreateExplosion(Transform parent, Vector3 position)
    {
        GameObject explosion = Load("Explosion");
        explosion.transform.position = position;
        explosion.GetComponent<PackedSprite>().PlayAnim(0);

        return explosion;
    }

    public static GameObject CreateExplosion2(Vector3 position)
    {
        return CreateExplosion2(null, position);
    }

    public static GameObject CreateExplosion2(Transform parent, Vector3 position)
    {
        GameObject explosion = Load("Explosion2");
        explosion.transform.position = position;
        explosion.GetComponent<PackedSprite>().PlayAnim(0);

        return explosion;
    }    
}
