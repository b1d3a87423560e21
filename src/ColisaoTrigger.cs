/*
 * Handles a piece in the slot-building mode, which must come to rest in a free ColliderTrigger
 * slot of its own type on ConstructionManager's visible line. OnTriggerStay judges the first slot
 * the piece touches, snapping and scoring a good fit or losing the piece through PerdePeca2.
 * OnCollisionEnter gives a 0.095 s grace period after the piece touches the floor, another piece
 * or an InvisibleBlock, and an accepted slot cancels it. Completing a line raises alturaMaxima and
 * may step the shared multiplier.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColisaoTrigger : BasePiece2
{
    #region Constants	
    #endregion

    #region Public Attributes
    /// <summary>
    /// Accepted placements across all pieces; ResetStaticValue clears it.
    /// </summary>
    public static int numberOfFloors = 0;
    public int line;
    public int typeOfFloor;
    public int numberInhHierarchy;
    public int pontosGanhosNoAcerto;
    public List<ColliderTrigger> cotr = new List<ColliderTrigger>();
    #endregion

    #region Private Attributes
    private Floor floor;
    private float lostPieceIncrease = 200;
    private RopeCreator2 ropeCreator;
    #endregion

    #region Unity Area
    /// <summary>
    /// Caches the rope creator, the character's floor clone and every slot, then records this
    /// piece's type in ConstructionManager.typeOfPeca, which ColliderTrigger.DisableCollider
    /// compares against.
    /// </summary>
    void Start()
    {
        if (this.gameObject.GetComponent<Rigidbody>() == null)
        {
            this.gameObject.AddComponent<Rigidbody>();
        }
        rigidbody.constraints = (RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY |
                                        RigidbodyConstraints.FreezeRotationZ);
        rigidbody.isKinematic = true;

        ropeCreator = GameObject.Find("RopeCreator").GetComponent<RopeCreator2>();

        floor = GameObject.Find("floor_" + (int)LevelManager.Instance().personagem[0] + "(Clone)").GetComponent<Floor>();


        Object[] allColliderTriggers = GameObject.FindObjectsOfType(typeof(ColliderTrigger));
        for (int i = 0; i < allColliderTriggers.Length; i++) {
            cotr.Add((ColliderTrigger)allColliderTriggers[i]);
        }

        ConstructionManager.typeOfPeca = typeOfFloor;
        ConstructionManager.DisableCollider(1);
    }

    protected override void Update()
    {
        base.Update();

        // A lost piece floats upward for 0.4 s with gravity off, moving 0.5 along negative z each
        // frame, then falls.
        if (lostPiece == true)
        {
            elapcedLostPieceTime += Time.deltaTime;
            if (elapcedLostPieceTime > 0.4f)
            {
                if (this.gameObject.GetComponent<Rigidbody>() != null)
                {
                    rigidbody.useGravity = true;
                }
                lostPiece = false;
            }
            else
            {
                if (this.gameObject.GetComponent<Rigidbody>() != null)
                {
                    rigidbody.useGravity = false;
                }
                // The lift speed drops by 300 a second (10 a frame at 30 fps), so it stays above
                // zero over the 0.4 s lift at any frame rate.
                transform.Translate(0 * lostPieceIncrease * Time.deltaTime, lostPieceIncrease * Time.deltaTime, -0.5f);
                lostPieceIncrease -= 300 * Time.deltaTime;
            }
        }
        // Counter-rotates against the summed z angles of all ancestors so the piece stays upright
        // in the world.
        float parentRotation = 0;
        Transform temp = transform;
        while (temp.parent != null)
        {
            temp = temp.parent;
            parentRotation += temp.localEulerAngles.z;
        }
        transform.localEulerAngles = new Vector3(0, 0, 360 - parentRotation);
    }
    #endregion

    #region Static Area
    public static void ResetStaticValue()
    {
        numberOfFloors = 0;
    }
    #endregion

    #region Private Area
    /// <summary>
    /// Loses the piece without penalty: removes it from ConstructionManager's list, disables its
    /// collider against further contacts, refreshes the visible line, destroys it and checks for
    /// the end of the game.
    /// </summary>
    private void PerdePeca()
    {
        ConstructionManager.RemoveFromList(this, 0);

        if (this.collider != null)
        {
            this.collider.enabled = false;
        }
        ConstructionManager.UpdateVisibleLine(0);

		DestroyMeAfterError();


        LevelManager.Instance().CheckEndGame();
    }

    /// <summary>
    /// Penalised loss: one chance and 50 points off, multiplier and successes reset, and
    /// canUpChance re-armed. colidiuTrigger blocks any later slot check before the shared removal
    /// steps run.
    /// </summary>
    private void PerdePeca2()
    {
        canUpChance = true;
        colidiuTrigger = true;
        SoundManager.PlaySFX("PerdeChance01");
        Points.Instance().chances--;
        Points.Instance().duplicator = 1;
        Points.Instance().points = -50;
        Points.Instance().ItweenUpdatePoints();
        duplicator = 1;
        BasePiece2.successes = 0;
        Invoke("LostSound", 0.7f);

        ConstructionManager.RemoveFromList(this, 0);
        

        if (this.collider != null)
        {
            this.collider.enabled = false;
        }
        ConstructionManager.UpdateVisibleLine(0);
        DestroyMeAfterError();

        LevelManager.Instance().CheckEndGame();
    }

    /// <summary>
    /// Knocks the piece sideways with gravity on and removes the last entry of floor.parents,
    /// undoing the Add made on placement, so the list must not be empty. It then has the rope
    /// creator run RegressLines and loses the piece without penalty.
    /// </summary>
    private void ExplosionCollapse()
    {
        transform.parent = null;
        if (this.gameObject.GetComponent<Rigidbody>() == null)
        {
            this.gameObject.AddComponent<Rigidbody>();
        }
        rigidbody.constraints = (RigidbodyConstraints.FreezePositionZ |
                                                        RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY);

        rigidbody.useGravity = true;
        rigidbody.AddForce(Vector3.right * 1000);

        floor.parents.RemoveAt(floor.parents.Count - 1);

        ropeCreator.Invoke("RegressLines", 0);

        PerdePeca();

    }

    private void PerfectSound() {
        SoundManager.PlaySFX("EncaixePerfeito" + LevelManager.Instance().numberOfPersonagem);

    }

    private void EncaixeSound() {
        int numberOfSound = UnityEngine.Random.Range(1, 5);
        SoundManager.PlaySFX("Encaixe" + LevelManager.Instance().numberOfPersonagem + numberOfSound);
    }

    private void LostSound() {
        SoundManager.PlaySFX("PerdePeca01");
    }
    /// <summary>
    /// Tests whether at least half this piece's width lies inside the slot. dentro is measured from
    /// the slot's right edge when that lies left of this piece's right edge, otherwise from the
    /// slot's left edge. For example, piece 0..10 with slot 3..13 gives 7/10 and is accepted, while
    /// slot 6..16 gives 4/10 and is rejected.
    /// </summary>
    bool VerificaPrecisao(ColliderTrigger other) {

        bool rightOk = (other.rightX - leftX) > 0 ? true : false;
        bool leftOk = (other.leftX - rightX) > 0 ? true : false;
        bool percentMaior = false;

        if (rightOk || leftOk) {

            float dentro = 0;
            if (other.rightX < rightX) {
                dentro = other.rightX - leftX;
            } else {
                dentro = (rightX - other.leftX);
            }

            float total = rightX - leftX;
            float percent = dentro / total;

            if (percent >= 0.5f) {
                percentMaior = true;
            }

        }


        return percentMaior;
    }
    #endregion

    /// <summary>
    /// Contacts from disabled pieces, and any contact after colidiu is set, are ignored.
    /// </summary>
    void OnCollisionEnter(Collision other) {
        Floor hitFloor = other.gameObject.GetComponent<Floor>();
        ColisaoTrigger colisaoTrigger = other.gameObject.GetComponent<ColisaoTrigger>();
        InvisibleBlock invisivelBlock = other.gameObject.GetComponent<InvisibleBlock>();

        if (colisaoTrigger != null) {
            if (!colisaoTrigger.enabled) {
                return;
            }
        }

        if (colidiu) {
            return;
        }
        // Touching the floor while ConstructionManager.numberOfFloors is at most 2, or touching
        // another piece or an InvisibleBlock, schedules PerdePeca2 in 0.095 s and clears
        // colidiuTrigger. OnTriggerStay can then still accept a slot in that window and cancel the
        // loss. Higher up, the floor loses the piece at once.
        if (hitFloor != null) {
            if (ConstructionManager.numberOfFloors <= 2) {
                EncaixeSound();
                transform.localEulerAngles = Vector3.zero;
                Invoke("PerdePeca2", 0.095f);
                colidiuTrigger = false;
                colidiu = true;
            } else {
                PerdePeca2();
                return;
            }
        }

        if (colisaoTrigger != null || invisivelBlock != null) {
            EncaixeSound();
            transform.localEulerAngles = Vector3.zero;
            Invoke("PerdePeca2", 0.095f);
            colidiuTrigger = false;
            colidiu = true;
        }

    }

    /// <summary>
    /// Both flags are set first so that only the first slot touched is judged; a rejection loses
    /// the piece immediately.
    /// </summary>
    void OnTriggerStay(Collider other) {
        if (colidiuTrigger) {
            return;
        }
        ColliderTrigger cT = other.gameObject.GetComponent<ColliderTrigger>();

        if (cT != null && collider != null) {

            colidiu = true;
            colidiuTrigger = true;
            bool goodFit = VerificaPrecisao(cT);
            float x = cT.gameObject.transform.position.x;
            float y = cT.gameObject.transform.position.y;



            // Accepted only with at least half overlap, a matching type, a slot on the visible
            // line and a slot not yet taken.
            if (goodFit && cT.typeOfCollider == typeOfFloor && cT.line == ConstructionManager.visibleLine && cT.colidiu == false) {

                line = cT.line;

                // Cancels the grace-period loss scheduled by OnCollisionEnter, and DelayDestroy.
                CancelInvoke("PerdePeca2");
                CancelInvoke("DelayDestroy");
                ropeCreator.typeOfFloor = 0;
                floor.parents.Add(this.gameObject);
                transform.position = new Vector3(x, y, transform.position.z);
                // A flat 100 points times the multiplier, for example 300 at 3.
                pontosGanhosNoAcerto = 100 * duplicator;
                Points.Instance().points = pontosGanhosNoAcerto;
                Points.Instance().ItweenUpdatePoints();
                numberOfFloors++;
                cT.colidiu = true;
                successes++;

                ConstructionManager.FillPosition(cT, this);
                ObjectPool.CreateDust(transform, dustPosition.transform.position);
                ropeCreator.limiteToCreateBomb++;

                // When the line is complete, alturaMaxima moves to 100 above the piece top and the
                // rope creator is repositioned.
                if (ConstructionManager.TotalInLine(cT.line) == ConstructionManager.GetColums(cT.line)) {

                    alturaMaxima = topY + 100;
                    RopeCreator2.Instance<RopeCreator2>().SetNewPosition(0);

                    // If successes has reached a full line's column count, the multiplier steps up
                    // to a cap of 4 and successes restarts; otherwise both reset. A chance is
                    // granted only when a full count arrives with the multiplier already at 4,
                    // since stepping up zeroes successes, and canUpChance then blocks further
                    // chances until PerdePeca2.
                    if (successes >= Constructions.Instance().numberOfColumns && duplicator < 4) {

                        Points.Instance().duplicator++;

                        duplicator++;
                        successes = 0;

                        if (duplicator < 3) {
                            SoundManager.PlaySFX("EncaixePerfeito01");
                        }
                        else if (duplicator == 3) {
                            PerfectSound();
                        }

                    }
                    else if (successes < Constructions.Instance().numberOfColumns) {
                        successes = 0;
                        duplicator = 1;
                        Points.Instance().duplicator = 1;
                    }
                    if (successes >= Constructions.Instance().numberOfColumns && duplicator == 4 && canUpChance) {
                        SoundManager.PlaySFX("GanharVida01");

                        Points.Instance().chances ++;
                        canUpChance = false;

                    }
                    // Records this type again and calls DisableCollider(1) once per collected
                    // slot.
                    ConstructionManager.typeOfPeca = typeOfFloor;
                    for (int i = 0; i < cotr.Count; i++) {
                        ConstructionManager.DisableCollider(1);
                    }

                }


                LevelManager.Instance().CheckEndGame();


            }
            else {
                CancelInvoke("PerdePeca2");
                PerdePeca2();
                return;
            }
            // Reached only on acceptance; removing the Rigidbody stops physics on the placed
            // piece.
            Destroy(rigidbody);
        }
    }



}
