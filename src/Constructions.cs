/*
 * Registers the most recently awoken instance as a static singleton and returns the transforms
 * beneath its GameObject.
 */
using UnityEngine;

public class Constructions: MonoBehaviour {

    private static Constructions instance = null;
    public int numberOfColumns = 0, totalOfLines = 0;
    public Transform highPiece;
    public int numberMaxOfFloors = 15;

    public static Constructions Instance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }



    public Transform[] GetAllChilds()
    {

        return GetAllChilds(false);

    }
    /// <summary>
    /// GetComponentsInChildren includes this object's own transform, so the array is one shorter
    /// when it is excluded; sensor is the next free index in toReturn.
    /// </summary>
    public Transform[] GetAllChilds(bool includeMySelf)
    {
        Transform[] allChilds = GetComponentsInChildren<Transform>();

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
