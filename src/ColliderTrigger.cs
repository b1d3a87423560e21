/*
 * A building slot whose collider is switched on only while its line is
 * ConstructionManager.visibleLine and its typeOfCollider equals ConstructionManager.typeOfPeca;
 * Start links the child PecasAlpha back to it.
 */
using UnityEngine;

public class ColliderTrigger : PolygonObjectTrigger
{
    #region Constants
    #endregion

    #region Public Attributes
    /// <summary>
    /// Set by ColisaoTrigger when a piece fills the slot; a taken slot rejects later pieces.
    /// </summary>
    public bool colidiu;
    public int numberInhHierarchy;
    public int typeOfCollider;
    public int line;
    PecasAlpha pecaAlpha;
    #endregion

    #region Private Attributes
    
    #endregion

    #region Unity Area
    void Start() {
        pecaAlpha = GetComponentInChildren<PecasAlpha>();
        pecaAlpha.ct = this;

    }
    #endregion

    #region Static Attributes	
    #endregion

    #region Static Area
    #endregion

    #region Private Area
    public void DisableCollider(){

        if (line < ConstructionManager.visibleLine || line > ConstructionManager.visibleLine) {
            if (collider != null) {
                collider.enabled = false;
            }
        } 

        if (line == ConstructionManager.visibleLine) {
            collider.enabled = true;

            if (ConstructionManager.typeOfPeca != typeOfCollider) {
                collider.enabled = false;
            }
        }

     }
    #endregion
}
