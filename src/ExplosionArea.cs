/*
 * Expanding blast: each frame the sphere grows by 2 and marks newly touched ColisaoTrigger pieces
 * for destruction, tagging each with how many distinct lines have been reached so far. Once three
 * or more pieces are collected it destroys itself. CreateNew spawns it at a target's position and
 * removes the target.
 */
using System.Collections.Generic;
using UnityEngine;
public class ExplosionArea : MonoBehaviour
{
    private int numberOfLines = 0;
    private float  radius = 5;
    private int line1 = 50000, line2 = 50000;
    private List<ColisaoTrigger> colisoes = new List<ColisaoTrigger>();
    void Update()
    {
        if (colisoes.Count < 3)
        {

            radius += 2;

            Collider[] hitColliders = Physics.OverlapSphere(transform.position, radius);
            for (int i = 0; i < hitColliders.Length; i++)
            {
                ColisaoTrigger col = hitColliders[i].gameObject.GetComponent<ColisaoTrigger>();
                if (col != null && !colisoes.Contains(col))
                {
                    // line1 and line2 hold the two most recent distinct lines; a line matching
                    // neither shifts them and counts as new.
                    if (line1 != col.line && line2 != col.line)
                    {
                        line2 = line1;
                        line1 = col.line;
                        numberOfLines++;
                        

                    }
                    colisoes.Add(col);
                    col.DestroyMeAfterAttach(true, numberOfLines);
                }
            }
        }
        else { Destroy(gameObject); }
    }

    public static void CreateNew(Transform target)
    {
        GameObject go = new GameObject("SphereColider");
        go.transform.position = target.position;
        go.AddComponent<ExplosionArea>();
        Destroy(target.gameObject);

    }
}
