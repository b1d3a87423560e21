/*
 * Clears static state held by the piece, collision, floor, height and construction classes in one
 * call, so values from a previous round are not carried into the next.
 */
using UnityEngine;

public class ResetStaticsValues : MonoBehaviour
{
    public static void Resets()
    {
        BasePiece.ResetStaticValue();
        BasePiece2.ResetStaticValues();
        Colisao.ResetStaticValues();
        ColisaoTrigger.ResetStaticValue();
        FinalPeca.ResetStaticValues();
        FirstFloor.ResetStaticValues();
        PecasAlpha.ResetStaticValues();
        HeightManager.ResetStaticValues();
		ConstructionManager.ResetStaticValues();
    }
}
