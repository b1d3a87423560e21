/*
 * A falling bomb piece that is settled by its first qualifying collision. Landing on the ground or
 * an invisible block removes it at once. Landing on a slot piece with a fit of 0.55 or more, where
 * ConstructionManager.CanDestroyWithBomb returns true, spends a chance, resets the shared
 * multiplier and streak, and spawns an explosion. Any other slot-piece landing starts the
 * lost-piece lift and a delayed removal. Update plays that lift and keeps the bomb upright under
 * swinging parents, and colidiu makes only the first collision count.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A falling bomb. Landing on the ground or an invisible block just removes it; hitting a placed
/// piece that may be destroyed, with a fit of 0.55 or more, costs a chance and explodes.
/// </summary>
public class Bomba : BasePiece2
{
    #region Private Attributes
    private List<Floor> floor = new List<Floor>();
    #endregion

    #region Unity Area
    void Start()
    {
        // The sound started here is stopped in each landing branch of OnCollisionEnter.
        SoundManager.PlayBGM("RelogioBomba01", false, true);
        colidiu = false;

        Object[] allFloors = GameObject.FindObjectsOfType(typeof(Floor));
        for (int i = 0; i < allFloors.Length; i++) {
            floor.Add((Floor)allFloors[i]);
        }

        if (this.gameObject.GetComponent<Rigidbody>() == null)
        {
            this.gameObject.AddComponent<Rigidbody>();
        }
        rigidbody.constraints = (RigidbodyConstraints.FreezePositionZ |
                                        RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY);
        rigidbody.isKinematic = true;
    }

    protected override void Update()
    {
        if (lostPiece == true)
        {
            elapcedLostPieceTime += Time.deltaTime;
            // The lift runs at 100 units per second for 0.8 seconds, about 80 units, and also
            // moves 0.5 along Z every frame regardless of frame time.
            if (elapcedLostPieceTime > 0.8f)
            {
                lostPiece = false;
            }
            else
            {
                transform.Translate(0, 100 * Time.deltaTime, -0.5f);
            }
        }
        float parentRotation = 0;
        Transform temp = transform;
        while (temp.parent != null)
        {
            temp = temp.parent;
            parentRotation += temp.localEulerAngles.z;
        }
        // Cancels the summed Z rotation of all parents. Example: parents at 20 and 30 degrees give
        // a local Z of 310.
        transform.localEulerAngles = new Vector3(0, 0, 360 - parentRotation);
    }
    #endregion

    #region Private Area
    private void PerdePeca()
    {
        if (this.collider != null)
        {
            this.collider.enabled = false;
        }
        lostPiece = true;
        // Waits 3 seconds so the lost-piece lift animation can play first.
        Destroy(this.gameObject, 3);
    }

    private void Explosion()
    {
        ExplosionArea.CreateNew(transform);
    }

    /// <summary>
    /// Same fit as the piece version, not clamped, so it can exceed 1.
    /// </summary>
    private float VerificaPrecisao(ColisaoTrigger other)
    {
        // Example: a bottom from 0 to 10 on a top from 6 to 20 gives rightOk, an inside of 4 and a
        // fit of 0.4, below the 0.55 needed to explode.
        bool leftOk = botton2.left >= other.top2.left && botton2.left <= other.top2.right;
        bool rightOk = botton2.right >= other.top2.left && botton2.right <= other.top2.right;
        if (leftOk || rightOk)
        {
            float total = botton2.right - botton2.left;
            float dentro = leftOk ? (other.top2.right - botton2.left) : (botton2.right - other.top2.left);
            return dentro / total;
        }

        return 0;
    }
    #endregion

    void OnCollisionEnter(Collision other) {
        Floor hitFloor = other.gameObject.GetComponent<Floor>();
        ColisaoTrigger colisaoTrigger = other.gameObject.GetComponent<ColisaoTrigger>();
        InvisibleBlock invisivelBlock = other.gameObject.GetComponent<InvisibleBlock>();

        if (colidiu) {
            return;
        }

        // The ground and invisible blocks cost no chance; the bomb is simply removed.
        if (hitFloor != null || invisivelBlock != null) {
            colidiu = true;
            PerdePeca();
            SoundManager.StopBGM("RelogioBomba01");
            Destroy(this.gameObject);
            return;
        }

        if (colisaoTrigger != null) {
            float percent = VerificaPrecisao(colisaoTrigger);
            bool canDestroy = ConstructionManager.CanDestroyWithBomb(colisaoTrigger);

            // Both tests must pass. A weaker fit, or a piece the bomb may not destroy, takes the
            // else branch and loses no chance.
            if (canDestroy && percent >= 0.55f) {
                rigidbody.isKinematic = true;
                rigidbody.useGravity = false;
                SoundManager.PlaySFX("PerdeChance01");
                Points.Instance().duplicator = 1;
                Points.Instance().chances--;
                Points.Instance().ItweenUpdatePoints();
                duplicator = 1;
                successes = 0;
                colidiuTrigger = true;
                // Re-arms the extra chance that slot pieces grant on completing a line at
                // multiplier 4.
                canUpChance = true;
                colidiu = true;
                ConstructionManager.explosion = true;
                Explosion();
                // Removes only this component; the bomb's object is left to the explosion.
                Destroy(this);
                SoundManager.StopBGM("RelogioBomba01");
            }
            else {
                // The bomb alone is lost: it lifts for 0.8 seconds and is destroyed after 3.
                lostPiece = true;
                colidiu = true;
                PerdePeca();
                SoundManager.StopBGM("RelogioBomba01");
                return;
            }
        }
    }
}
