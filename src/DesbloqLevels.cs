/*
 * On Awake, applies two GameConfig switches. Unlocking gives every level of characters 0 to 4 2000
 * points, three stars and completion, and resetting then calls ResetAll, so a reset always runs
 * after the unlock.
 */
using UnityEngine;

public class DesbloqLevels : MonoBehaviour
{

    void Awake()
    {
        if (GameConfig.DESBLOQUEIA_FASES)
            Desbloq();

        if (GameConfig.RESETA_FASES)
            Reset();
    }

    private void Desbloq()
    {
        ECharacters character;
        for (int i = 0; i < 5; i++)
        {
            character = (ECharacters)i;
            for (int j = 0; j < GameConfig.totalLevels[i]; j++)
            {
                // Save uses 1-based level numbers, so loop index j is level j + 1.
                Save.Instance().SetPontos(character, j + 1, 2000);
                Save.Instance().SetNumStars(character, j + 1, 3);
                Save.Instance().SetCompleteLevel(character, j + 1);
            }
        }
    }

    private void Reset()
    {
        Save.Instance().ResetAll();
    }
}
