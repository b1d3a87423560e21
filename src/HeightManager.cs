/*
 * Stores static per-tower records in two-slot lists that are built on first access: the pieces in
 * each stack, their count, and the topmost piece. SetLastAdded rebuilds one tower's record by
 * walking its piece chain from the FirstFloor base. It then refreshes the score line height, the
 * rope position and the end-of-game check. GetTopHigh and numPiecesHighTower compare the two
 * towers, and GetMediaPrecisao averages hit precision over the recorded pieces. ResetStaticValues
 * drops the counts and tops so they rebuild as zeros.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static state for the stacked towers; index 0 and 1 are towers 1 and 2.
/// </summary>
public class HeightManager
{
    public static BasePiece objectOnRope;
    public static bool finished;

    
    private static List<List<Colisao>> _colisoes = null;
    private static List<List<Colisao>> colisoes
    {
        get
        {
            // Two empty lists, one per tower; only index 0 and 1 exist.
            if (_colisoes == null)
            {
                _colisoes = new List<List<Colisao>>();
                _colisoes.Add(new List<Colisao>());
                _colisoes.Add(new List<Colisao>());

            }
            return _colisoes;
        }
    }

    private static List<Colisao> _lastAdded;
    public static List<Colisao> lastAdded
    {
        get
        {
            if (_lastAdded == null)
            {
                // Null means that tower has no piece on top yet.
                _lastAdded = new List<Colisao>();
                _lastAdded.Add(null);
                _lastAdded.Add(null);

            }
            return _lastAdded;
        }
    }

    private static List<int> _numOfPieces;
    public static List<int> numOfPieces
    {
        get
        {
            if (_numOfPieces == null)
            {
                _numOfPieces = new List<int>();
                _numOfPieces.Add(0);
                _numOfPieces.Add(0);
            }

            return _numOfPieces;
        }
    }

    /// <summary>
    /// Index 1 only in LINE mode when tower 2 is taller; the LINE_DUAL branch sits inside the LINE
    /// check, so its test is always false.
    /// </summary>
    public static int numPiecesHighTower
    {
        get
        {
            // Ties and every non-LINE mode use tower 1.
            int towerIndex = 0;
            if (LevelManager.Instance().constructionType == CONSTRUCTION_TYPE.LINE)
            {
                if (HeightManager.numOfPieces[0] < HeightManager.numOfPieces[1])
                    towerIndex = 1;
                else if (LevelManager.Instance().constructionType == CONSTRUCTION_TYPE.LINE_DUAL)
                {
                    if (HeightManager.numOfPieces[0] > HeightManager.numOfPieces[1])
                        towerIndex = 1;
                }
            }

            return HeightManager.numOfPieces[towerIndex];
        }
    }


    public static void SetLastAdded(int towerIndex)
    {
        // Negative indexes are ignored, while indexes of 4 or more make FirstFloor.Instance throw.
        if (towerIndex < 0)
            return;
        SetLastAdded(FirstFloor.Instance(towerIndex));

    }
    /// <summary>
    /// Rebuilds a tower's record by following the first Colisao child at each level from the base,
    /// so pieces must nest as a parent chain.
    /// </summary>
    public static void SetLastAdded(FirstFloor firstFloor)
    {

        // Once a cap has finished the level, later calls leave every record unchanged.
        if (finished)
            return;

        if (firstFloor == null)
            return;

        // The tower slot comes from the base's numberOfTower, so a base numbered above 2 throws
        // here.
        int index = firstFloor.numberOfTower - 1;
        colisoes[index] = new List<Colisao>();
        numOfPieces[index] = 0;
        Transform nextChild = firstFloor.transform;

        Colisao lastChild = null;
        bool foundChild = true;
        int count = 0;

        // Example: base, then piece A, then piece B, then no Colisao child gives A index 0, B
        // index 1, a count of 2 and B as the top.
        do
        {
            Colisao colisao = GetPieceOnChild(nextChild);

            if (colisao != null)
            {
                foundChild = true;

                nextChild = colisao.transform;
                lastChild = colisao;
                lastChild.indexOnTower = count;
                // numOfPieces ends up as the chain length; 0 if the base has no piece.
                numOfPieces[index] = count + 1;
                colisoes[index].Add(colisao);
            }
            else
                foundChild = false;
            count++;



        } while (foundChild);

        lastAdded[index] = lastChild;
        // The top piece is marked as not hit, and FinalPeca only accepts a cap on a piece whose
        // colidido is false.
        if (lastChild != null) lastChild.colidido = false;


        objectOnRope = null;

        // Both score line fields get the same height, which is the higher of the two tower tops.
        LinhasScore.position = GetTopHigh();

        LinhasScore._position = GetTopHigh();

        BaseRopeCreator.Instance<RopeCreator>().SetNewPosition();

        LevelManager.Instance().CheckEndGame();


    }

    /// <summary>
    /// Gives the higher topY of the two tower tops; on a tie tower 2's value is used, a tower with
    /// no top is skipped, and 0 is returned when neither tower has one.
    /// </summary>
    public static float GetTopHigh()
    {
        float hOut = 0;
        if (lastAdded[0] != null)
        {
            if (lastAdded[1] != null)
            {
            
                if (lastAdded[0].topY > lastAdded[1].topY)
                {
                    hOut = lastAdded[0].topY;
                }
                else
                {
                    hOut = lastAdded[1].topY;
                }
            }
            else
            {
                hOut = lastAdded[0].topY;
            }
        }
        else
        {
            if (lastAdded[1] != null)
            {
                hOut = lastAdded[1].topY;
            }
        }

        return hOut;

    }



    /// <summary>
    /// Returns only the first direct child that has a Colisao, so any other Colisao siblings are
    /// never counted.
    /// </summary>
    static Colisao GetPieceOnChild(Transform t)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            Colisao colisao = child.GetComponent<Colisao>();
            if (colisao != null)
            {
                return colisao;
            }
        }
        return null;
    }

    /// <summary>
    /// _colisoes is not cleared, so precision data stays until the next SetLastAdded for each
    /// tower.
    /// </summary>
    public static void ResetStaticValues()
    {
        // Nulling these makes the next access build fresh zeros and nulls.
        _lastAdded = null;
        _numOfPieces = null;

        objectOnRope = null;
        finished = false;
    }

    public static float GetMediaPrecisao()
    {

        if (LevelManager.Instance().constructionType == CONSTRUCTION_TYPE.LINE)
        {
            return GetMediaPrecisaoByFirstFloor(FirstFloor.Instance(0));
        }
        else
        {
            // Both towers weigh the same whatever their piece counts; for example, 0.8 and 0.6
            // give 0.7. Both base instances must be set.
            return (GetMediaPrecisaoByFirstFloor(FirstFloor.Instance(0)) + GetMediaPrecisaoByFirstFloor(FirstFloor.Instance(1))) / 2f;

        }

    }

  
    private static float GetMediaPrecisaoByFirstFloor(FirstFloor firstFloor)
    {
        // The slot comes from the base's numberOfTower, not from its index in FirstFloor.
        int index = firstFloor.numberOfTower - 1;

        float totalPrecisao = 0;
        int count = colisoes[index].Count;

        for (int i = 0; i < count; i++)
        {
            totalPrecisao += colisoes[index][i].precisaoNoAcerto;

        }

        // An empty tower divides 0 by 0, giving NaN.
        return totalPrecisao / count;
    }
}
