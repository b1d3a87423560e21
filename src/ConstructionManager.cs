/*
 * Tracks which construction slots are filled by pairing each ColliderTrigger slot with the
 * ColisaoTrigger placed in it, and answers questions about that grid by line. Init must run first,
 * because it builds the parallel slot lists that every other method indexes. FillPosition and
 * RemoveFromList change which slots are filled and then recompute the visible line, which also
 * moves the rope when the explosion flag is set. GetNextPiece matches empty slots to candidate
 * pieces by the last two characters of their names.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConstructionManager
{
    /// <summary>
    /// Parallel to construcaoPecas by index: null marks an empty slot, otherwise it holds the piece
    /// placed there.
    /// </summary>
    private static List<ColisaoTrigger> pecasPosicionadas;
    private static List<ColisaoTrigger> pecasPosiveis;
    private static List<ColliderTrigger> construcaoPecas;
    private static List<PecasAlpha> pecasAlpha;

    /// <summary>
    /// Read and cleared by UpdateVisibleLine, which moves the rope by the given line count only
    /// while this is set.
    /// </summary>
    public static bool explosion = false;

    public static int typeOfPeca;

    private static int _visibleLine = 1;
    public static int visibleLine {
       get {
            return _visibleLine;
       }
    }

    private static ConstructionManager instance;

    public static ConstructionManager Instance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Restores only the visible line; the lists keep their contents until Init runs again.
    /// </summary>
    public static void ResetStaticValues()
    {
        _visibleLine = 1;
    }

    /// <summary>
    /// The delay goes to Unity's Invoke, so each slot's DisableCollider method is called by name
    /// after that many seconds.
    /// </summary>
    public static void DisableCollider(float time)
    {
        for (int i = 0; i < construcaoPecas.Count; i++)
        {
            construcaoPecas[i].Invoke("DisableCollider", time);
        }
    }

    public static void Init(List<GameObject> _construcaoPecas, List<GameObject> _pecasPosiveis, List<PecasAlpha> _pecasAlpha)
    {
        pecasAlpha = new List<PecasAlpha>();
        pecasPosicionadas = new List<ColisaoTrigger>();
        construcaoPecas = new List<ColliderTrigger>();
        pecasPosiveis = new List<ColisaoTrigger>();

        for (int i = 0; i < _pecasAlpha.Count; i++)
        {
            pecasAlpha.Add(_pecasAlpha[i]);

        }

        // One null occupant per slot keeps pecasPosicionadas the same length and order as
        // construcaoPecas.
        for (int i = 0; i < _construcaoPecas.Count; i++)
        {
            pecasPosicionadas.Add(null);
            construcaoPecas.Add(_construcaoPecas[i].GetComponent<ColliderTrigger>());

        }

        for (int i = 0; i < _pecasPosiveis.Count; i++)
        {
            pecasPosiveis.Add(_pecasPosiveis[i].GetComponent<ColisaoTrigger>());

        }

    }

    public static bool CanDestroyWithBomb(ColisaoTrigger colisaoTriger)
    {
        int highLine = 0;
        for (int i = 0; i < pecasPosicionadas.Count; i++)
        {
            if (pecasPosicionadas[i] != null)
            {
                if (pecasPosicionadas[i].line > highLine)
                    highLine = pecasPosicionadas[i].line;
            }

        }

        return colisaoTriger.line > (highLine - 2);
    }



    public static void RemoveFromList(ColisaoTrigger colisaoTriger, int _linhas)
    {
        
        // A piece not found in any slot skips the reset but still triggers the refresh below.
        int index = pecasPosicionadas.IndexOf(colisaoTriger);
        if (index > -1)
        {
            construcaoPecas[index].colidiu = false;
            pecasPosicionadas[index] = null;
            

        }
        UpdateVisibleLine(_linhas);
        Blink();
        DisableCollider(0);

    }


    public static void FillPosition(ColliderTrigger fundo, ColisaoTrigger frente)
    {
        // numberInhHierarchy is 1-based, so a slot numbered 3 fills index 2.
        int index = fundo.numberInhHierarchy - 1;
        pecasPosicionadas[index] = frente;
        UpdateVisibleLine(0);

    }

    /// <summary>
    /// Returns the last two characters, e.g. "Peca07" gives "07"; names shorter than two characters
    /// come back whole.
    /// </summary>
    private static string GetSufix(string name)
    {
        if (name.Length >= 2)
        {
            return name.Substring(name.Length - 2, 2);
        }
        else
            return name;
    }

    /// <summary>
    /// Scans empty slots in order and returns the first candidate whose suffix matches; if no
    /// candidate fits one empty slot the search moves to the next, and null means none matched.
    /// </summary>
    static public GameObject GetNextPiece()
    {

        for (int i = 0; i < pecasPosicionadas.Count; i++)
        {
            if (pecasPosicionadas[i] == null)
            {
                string sufixConstructionPiece = GetSufix(construcaoPecas[i].name);


                for (int j = 0; j < pecasPosiveis.Count; j++)
                {
                    string sufixPecaMove = GetSufix(pecasPosiveis[j].name);
                    if (sufixPecaMove == sufixConstructionPiece)
                    {
                        return pecasPosiveis[j].gameObject;

                    }
                }

            }

        }
        return null;
    }

    public static void Blink()
    {
        for (int i = 0; i < pecasAlpha.Count; i++)
        {
            pecasAlpha[i].CorrectBlinks();

        }
    }

    public static void UpdateVisibleLine(int linhas)
    {
        int menorLine = 1;
        int lastUsedLine = 1;

        bool radarEmPosicao = false;
        for (int i = 0; i < construcaoPecas.Count; i++)
        {

            ColliderTrigger collider = construcaoPecas[i].GetComponent<ColliderTrigger>();


            if (!radarEmPosicao)
            {
                if (pecasPosicionadas[i] != null)
                {
                    menorLine = collider.line;
                    lastUsedLine = menorLine;

                }
                else
                    radarEmPosicao = true;
            }

            if (radarEmPosicao)
            {
                if (collider.line != lastUsedLine)
                {
                    menorLine = collider.line;
                    break;
                }
                else
                    break;
            }
        }

        if (explosion)
        {


            BaseRopeCreator.Instance<RopeCreator2>().SetNewPosition(linhas);

            explosion = false;
        }
        _visibleLine = menorLine;
    }

    /// <summary>
    /// Counts filled slots, not distinct lines.
    /// </summary>
    public static int numberOfFloors
    {
        get
        {
            int count = 0;

            for (int i = 0; i < pecasPosicionadas.Count; i++)
            {
                if (pecasPosicionadas[i] != null)
                {
                    count++;
                }
            }
            return count;
        }
    }

    /// <summary>
    /// Number of slots on a line, filled or not; TotalInLine counts only the filled ones.
    /// </summary>
    static public int GetColums(int line)
    {
        int counter = 0;
        for (int i = 0; i < construcaoPecas.Count; i++)
        {

            ColliderTrigger collider = construcaoPecas[i].GetComponent<ColliderTrigger>();

            if (collider.line == line)
            {
                counter++;
            }

        }
        return counter;
    }

    static public int TotalInLine(int line)
    {
        int counter = 0;
        for (int i = 0; i < construcaoPecas.Count; i++)
        {

            ColliderTrigger collider = construcaoPecas[i].GetComponent<ColliderTrigger>();

            if (collider.line == line && pecasPosicionadas[i] != null)
            {
                counter++;
            }

        }
        return counter;
    }
}
