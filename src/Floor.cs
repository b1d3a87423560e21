/*
 * Floor trigger that can list the transforms beneath it, leaving out its own unless asked; Star
 * adds the object itself to a public parents list.
 */
using UnityEngine;

using System.Collections.Generic;

public class Floor : PolygonObjectTrigger
{


    public List<GameObject> parents = new List<GameObject>();
    void Star()
    {
        parents.Add(gameObject);
    }

    public Transform[] GetAllChilds()
    {

        return GetAllChilds(false);

    }
    public Transform[] GetAllChilds(bool includeMySelf)
    {
        Transform[] allChilds = GetComponentsInChildren<Transform>();

        // GetComponentsInChildren returns this transform too, so leaving it out needs one slot
        // fewer.
        Transform[] toReturn = includeMySelf ? new Transform[allChilds.Length] : new Transform[allChilds.Length - 1];

        int sensor = 0;
        for (int i = 0; i < allChilds.Length; i++)
        {
            if (includeMySelf || allChilds[i] != transform)
            {
                toReturn[sensor] = allChilds[i];
                sensor++;
            }

        }
        return toReturn;
    }
}
