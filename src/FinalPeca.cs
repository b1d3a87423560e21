/*
 * Top piece dropped from the rope to finish a tower. On collision it checks whether the tower has
 * reached its floor limit and how much of its bottom edge lies on the target's top. It then either
 * attaches, scores and updates the multiplier, or is lost, in most cases costing a chance, and a
 * new rope is requested. While loose it counter-rotates against its parents to stay level; once
 * lost it rises briefly and is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class FinalPeca : BasePiece
{
    private RopeCreator ropeCreator;
    private float dentro, total;
    private List<FirstFloor> firstFloor = new List<FirstFloor>();

    /// <summary>
    /// Used in LINE_DUAL mode: true until the first final piece is accepted, so the second accepted
    /// one ends the build.
    /// </summary>
    private static bool createanother = true;

    public static void ResetStaticValues()
    {
        createanother = true;

    }

    void Start()
    {

        if (gameObject.GetComponent<Rigidbody>() == null) {
            gameObject.AddComponent<Rigidbody>();
        }

        rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
        rigidbody.isKinematic = true;
        
        ropeCreator = GameObject.Find("RopeCreator").GetComponent<RopeCreator>();

        Object[] allChilds = GameObject.FindObjectsOfType(typeof(FirstFloor));

        for (int i = 0; i < allChilds.Length; i++)
        {
            firstFloor.Add((FirstFloor)allChilds[i]);
        }

        duplicator = Points.Instance().duplicator;

    }

    

    public override void Update()
    {
        base.Update();

        // A lost piece moves up 150 units a second for 0.8 seconds, then stops; PerdePeca destroys
        // it after 3 seconds.
        if (lostPiece)
        {
			elapcedLostPieceTime += Time.deltaTime;

            if (elapcedLostPieceTime > 0.800000f)
            {
                lostPiece = false;

            }
            else
            {
                transform.Translate(0, 150 * Time.deltaTime, 0);
            }

        }
                
        if (colidiu)
        {
            return;
        }

        // Sums the ancestors' z angles and sets the opposite, so parents at 10 and 20 degrees give
        // a local 330 and the piece stays level.
        float parentRotation = 0;

        Transform parent = transform;
        while (parent.parent != null)
        {
            parent = parent.parent;
            parentRotation += parent.localEulerAngles.z;
        }

        transform.localEulerAngles = new Vector3(0, 0, 360 - parentRotation);
    }

     




    void PerdePeca()
    {
        if (collider != null)            collider.enabled = false;


        lostPiece = true;

        Destroy(gameObject, 3);
    }

    void PerfectSound()
    {
        SoundManager.PlaySFX("EncaixePerfeito" + LevelManager.Instance().numberOfPersonagem);
    }
    void EncaixeSound()
    { 
        // Integer Random.Range excludes the upper bound, picking a clip numbered 1 to 4.
        int numberOfSound = UnityEngine.Random.Range(1, 5);
        SoundManager.PlaySFX("Encaixe" + LevelManager.Instance().numberOfPersonagem + numberOfSound);
    }

    void LostSound()
    {
        SoundManager.PlaySFX("PerdePeca01");
    }


    /// <summary>
    /// Share of the bottom width that lies over the target's top. A bottom of 0..10 on a top of
    /// 4..20 has only its right edge inside, so 10-4 over 10 gives 0.6. With both edges inside the
    /// left branch is used and the ratio can exceed 1; with neither inside it returns 0.
    /// </summary>
    float VerificaPrecisao(Colisao other)
    {
        leftOk = botton.left >= other.top.left && botton.left <= other.top.right;
        rightOk = botton.right >= other.top.left && botton.right <= other.top.right;

        if (leftOk || rightOk)
        {
            total = botton.right - botton.left;
            dentro = leftOk ? other.top.right - botton.left : botton.right - other.top.left;
            return dentro / total;
        }
        return 0;
    }

    void OnCollisionEnter(Collision other)
    {
        FinalPeca finalPeca = other.gameObject.GetComponent<FinalPeca>();
        Colisao colisao = other.gameObject.GetComponent<Colisao>();
        Floor floor = other.gameObject.GetComponent<Floor>();

        // A piece that has already landed ignores further contacts.
        if (colidiu)
            return;

        if (colisao != null)
        {
            float precisao = VerificaPrecisao(colisao);

            if (LevelManager.Instance().constructionType == CONSTRUCTION_TYPE.LINE)
            {
                // A maxNumberOfFloors of -1 makes every landing here a loss; otherwise the final
                // piece is lost without costing a chance until the tower reaches the limit.
                if (LevelManager.Instance().maxNumberOfFloors == -1 || (HeightManager.numPiecesHighTower < LevelManager.Instance().maxNumberOfFloors))
                {
                    ropeCreator.Invoke("CreateNewRope", 1.0f);
                    Invoke("LostSound", 0.7f);
                    PerdePeca();
                    LevelManager.Instance().CheckEndGame();
                    return;
                }
            }
            else
            {
                int maxFloors = LevelManager.Instance().maxNumberOfFloors;
                int tower1 = HeightManager.numOfPieces[0];
                int tower2 = HeightManager.numOfPieces[1];

                // Lost while either tower is below the limit and the other is not above it; with
                // both at the limit the piece goes on to the precision check.
                if ((tower1 < maxFloors && tower2 < maxFloors) ||
                    (tower1 == maxFloors && tower2 < maxFloors) ||
                    (tower1 < maxFloors && tower2 == maxFloors))
                {
                    ropeCreator.Invoke("CreateNewRope", 1.0f);
                    Invoke("LostSound", 0.7f);
                    PerdePeca();
                    LevelManager.Instance().CheckEndGame();
                    return;
                }
            }
                
        
            // Below 45% overlap, or landing on a target already taken, the piece is lost, costs a
            // chance and resets the multiplier.
            if (precisao < 0.45f || (precisao >= 0.45f && colisao.colidido))
            {


                ropeCreator.Invoke("CreateNewRope", 1.0f);
                Points.Instance().chances--;


                duplicator = 1;
                Points.Instance().duplicator = duplicator;

                Invoke("LostSound", 0.7f);
                PerdePeca();
                LevelManager.Instance().CheckEndGame();
                return;

            }
            else if (precisao >= 0.45f && !colisao.colidido)
            {
                numberOfTower = colisao.numberOfTower;

                // Assigns rather than adds: the award is 100 times the current multiplier.
                Points.Instance().points = 100 * duplicator;
                Points.Instance().ItweenUpdatePoints();

                transform.parent = other.transform;
                transform.localEulerAngles = Vector3.zero;


                // A fit between 45% and 85% counts as an ordinary one and drops the multiplier
                // back to 1.
                if (precisao < 0.85f)
                {
                    EncaixeSound();

                    if (duplicator > 1)
                    {
                        duplicator = 1;
                        Points.Instance().duplicator = duplicator;
                    }
                    ObjectPool.CreateDust(transform, starDustPosition.transform.position);
                }



                if (LevelManager.Instance().constructionType == CONSTRUCTION_TYPE.LINE_DUAL)
                {
                    if (createanother)
                    {
                        createanother = false;
                        // numberOfTower is 1-based, so tower 1 is counted in numOfPieces[0].
                        HeightManager.numOfPieces[numberOfTower - 1]++;
                        ropeCreator.Invoke("CreateNewRope", 2f);
                    }
                    else
                    {
                        HeightManager.finished = true;
                        HeightManager.numOfPieces[numberOfTower - 1]++;
                        LevelManager.Instance().OnAddFinalPeca();
                    }
                }
                else
                {
                    HeightManager.finished = true;
                    HeightManager.numOfPieces[numberOfTower - 1]++;
                    LevelManager.Instance().OnAddFinalPeca();
                }


            }

            // Raises the multiplier by one up to 4; at 4 it only plays the sound. The 4 check
            // comes before the 3 check, so one landing adds at most one.
            if (precisao >= 0.85f)
            {
                ObjectPool.CreatePerfectStars(transform, starDustPosition.position);
                if (duplicator >= 1)
                {
                    if (duplicator == 4)
                    {
                        PerfectSound();
                    }
                    if (duplicator == 3)
                    {
                        PerfectSound();
                        duplicator++;
                        Points.Instance().duplicator = duplicator;
                        ItweenDuplicator.Instance().PulseDuplicator();
                    }
                    if (duplicator < 3)
                    {
                        duplicator++;
                        Points.Instance().duplicator = duplicator;
                        ItweenDuplicator.Instance().PulseDuplicator();
                        SoundManager.PlaySFX("EncaixePerfeito01");
                    }
                }
            }

            colidiu = true;

            // The piece is then held by its new parent, and its height is set from the target's
            // top plus a share of its own height.
            Destroy(rigidbody);


            PolygonObject colider = other.collider.gameObject.GetComponent<PolygonObject>();
            transform.position = new Vector3(transform.position.x, colider.topY + (topY - bottonY) / 3.7f, transform.position.z);
        }


        if (floor != null)
        {
            // Charges a chance only if the branch above did not already accept this collision.
            if (!colidiu)
            {
                colidiu = true;
                Points.Instance().chances--;


                duplicator = 1;
                Points.Instance().duplicator = duplicator;
            }
            ropeCreator.Invoke("CreateNewRope", 1.0f);
            LostSound();
            PerdePeca();
            LevelManager.Instance().CheckEndGame();
           
            return;
        }

        // Landing on another final piece is always a loss with a chance spent.
        if (finalPeca != null)
        {
            colidiu = true;
            Points.Instance().chances--;


            duplicator = 1;
            Points.Instance().duplicator = duplicator;
            ropeCreator.Invoke("CreateNewRope", 1.0f);
            LostSound();
            PerdePeca();
            LevelManager.Instance().CheckEndGame();
           return;
        }

       
    }
}
