/*
 * Swings a rope holder as RopeCreator does, but takes its pieces from ConstructionManager. Start
 * picks a Resources folder from the character index. One second later SetPecas loads that folder's
 * prefabs, orders the scene's ColliderTrigger slots, passes both lists and the PecasAlpha objects
 * to ConstructionManager.Init, and hangs the first rope. Each CreateNewRope hangs
 * ConstructionManager's next piece or a Bomba2. Each CutTheRope rolls the bomb and schedules
 * another rope after 4.5 s while floors remain. SetNewPosition tweens realPos up with the tallest
 * piece, or down after an explosion.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TORVORO;

/// <summary>
/// rope creator é o script que gerencia as cordas e as das partes que são geradas.
/// </summary>
public class RopeCreator2 : BaseRopeCreator
{
    /// <summary>
    /// variaveis referentes ao balanço das cordas
    /// </summary>
    #region corda balanço
    public Vector3 realPos;
    private Quaternion tiltAroundZ;
    public Vector3 inicialPos;
    /// <summary>
    /// The periodic swing clip plays only while this is set; CreateNewRope still plays one clip on
    /// each new rope.
    /// </summary>
    public bool canSound;
    public bool acontecendo;
    public int lines = 1;
    public int countline = 1;
    public int typeOfFloor = 1;
    public int floorsInLine = -1;
    /// <summary>
    /// Ropes are created only while this is at most Constructions.Instance().numberMaxOfFloors; for
    /// ints, the &lt; max + 1 and &lt;= max checks agree.
    /// </summary>
    public int numberOfFloors;
    public int limiteToCreateBomb;
    /// <summary>
    /// Height of one row and the starting anchor height; valueYCalculator steps down in multiples
    /// of it.
    /// </summary>
    public const int lastDistance = 110;

    private float accelerationPower;
    private float wantedWindPower;
    private float windPower;
    private float timeRope;
    private float windTime;
    private float timeSin;
    private float timeCos;
    public string typeOfConstruction ="Forte";

    #endregion

    private List<GameObject> colliderR = new List<GameObject>();
    private List<GameObject> colliderS = new List<GameObject>();
    private List<PecasAlpha> pecasAlphas = new List<PecasAlpha>();
    private CordaInGame corda;
    private bool createBomb;
    private float vel = 30.0f;
    /// <summary>
    /// Set by FindPath for character indexes 0–4; any other index leaves it empty.
    /// </summary>
    private string path = string.Empty;

    /// <summary>
    /// metodo que inicializa a posição da corda no inicio da fase.
    /// </summary>
    void Start()
    {
        FindPath();
        realPos = new Vector3(0, lastDistance, 0);
        inicialPos = realPos;
        // Delays SetPecas, and with it the first rope, by one second; the scene search for slots
        // and PecasAlpha objects happens then.
        Invoke("SetPecas", 1);
    }

    /// <summary>
    /// metedo que configura o caminho para o personagem.
    /// </summary>
    void FindPath()
    {
        int _character = LevelManager.Instance().numberOfPersonagem;

        if (_character == 0)
        {
            path = "Forte";
        }
        else if (_character == 1)
        {
            path = "Piramide";
        }
        else if (_character == 2)
        {
            path = "EvilTower";
        }
        else if (_character == 3)
        {
            path = "Foguete";
        }
        else if (_character == 4)
        {
            path = "Burj";
        }
    }

    /// <summary>
    /// Metodo que faz a rotação da corda e da o tempo da mesma.
    /// </summary>
    void Update()
    {
        RopeSwing();
        if (!PauseManager.Instance().isPaused && LevelManager.Instance().gameState == GAME_STATE.RUNNING)
        {
            // Without canSound the timer holds, so no periodic clip plays.
            if (canSound)
                timeRope += Time.deltaTime;
            if (timeRope >= 1.5f)
            {
                RopeSwingSound();
                timeRope = 0;
            }

            // In levels without winds, windTime stays put and wantedWindPower stays at its initial
            // value.
            if (!LevelManager.Instance().canCreateWinds)
                return;


            windTime += Time.deltaTime;

            if (windTime >= 20f)
            {
                ChangeWind();
            }

            // Gusts are shown at 5, 10 and 15 s, on the frame whose accumulated time passes each.
            if ((windTime >= 5 && windTime - Time.deltaTime < 5) ||
                (windTime >= 10 && windTime - Time.deltaTime < 10) ||
                (windTime >= 15 && windTime - Time.deltaTime < 15))
            {
                if (wantedWindPower != 0)
                    VisualWindManager.Instance().CreateWinds(wantedWindPower);
            }
        }
    }

    /// <summary>
    /// Metodo com os sons da corda.
    /// </summary>
    void RopeSwingSound()
    {
        if (LevelManager.Instance().gameState == GAME_STATE.RUNNING)
        {
            int numberOfSound = UnityEngine.Random.Range(1, 6);
            SoundManager.PlaySFX("BalancaCorda0" + numberOfSound);
        }
    }

    /// <summary>
    /// Metodo do balanço.
    /// </summary>
    void RopeSwing()
    {
        if (PauseManager.Instance()._isPaused)
            return;

        timeSin += UnityEngine.Time.deltaTime;
        timeCos += UnityEngine.Time.deltaTime;

        // Each frame closes 2.5% of the gap to the wanted wind and to the tilt angle, which is x
        // acceleration times 30.
        windPower = Mathf.LerpAngle(windPower, wantedWindPower, 0.025f);
        accelerationPower = Mathf.LerpAngle(accelerationPower, UnityEngine.Input.acceleration.x * vel, 0.025f);

        // The base swing is 0.7 rad in degrees, about ±40°, at 1.7 rad/s, with wind and tilt
        // offsets added.
        float zRot = Mathf.Sin(timeSin * 1.7f) * (180 / Mathf.PI) * 0.7f + windPower + accelerationPower;
        float currDistance = Mathf.Cos(timeCos * 1.5f) * (180 / Mathf.PI) * 0.7f;

        transform.localEulerAngles = new Vector3(0, 0, zRot);
        // The bob is the ±40 cosine divided by 4, about ±10 units around realPos.
        transform.position = realPos + new Vector3(0, currDistance / 4, 0);
    }

    /// <summary>
    /// metodo que encontra todas as peças no inicio da fase.
    /// </summary>
    void SetPecas()
    {
        // colliderS holds the scene's slots, and colliderR holds the prefabs loaded from the
        // character folder.
        Object[] colliderTriggerObjects = FindObjectsOfType(typeof(ColliderTrigger));
        Object[] auxs = Resources.LoadAll(path);

        for (int i = 0; i < auxs.Length; i++)
            colliderR.Add((GameObject)auxs[i]);

        for (int i = 0; i < colliderTriggerObjects.Length; i++)
        {
            colliderS.Add(((ColliderTrigger)colliderTriggerObjects[i]).gameObject);
        }
        // Sorts colliderS by ascending numberInhHierarchy. Each pass swaps the first out-of-order
        // pair and restarts, until a pass makes no swap. E.g. 3,1,2 becomes 1,3,2, then 1,2,3.
        bool aux = false;
        do
        {
            aux = false;
            for (int i = 0; i < colliderS.Count - 1; i++)
            {
                if (colliderS[i + 1].GetComponent<ColliderTrigger>().numberInhHierarchy < colliderS[i].GetComponent<ColliderTrigger>().numberInhHierarchy)
                {

                    ColliderTrigger t = colliderS[i + 1].GetComponent<ColliderTrigger>();
                    colliderS[i + 1] = colliderS[i];
                    colliderS[i] = t.gameObject;
                    aux = true;
                    break;
                }
            }
        }
        while (aux);

        pecasAlphas = new List<PecasAlpha>();
        Object[] pecasAlphasObjects = FindObjectsOfType(typeof(PecasAlpha));
        for (int i = 0; i < pecasAlphasObjects.Length; i++)
        {
            pecasAlphas.Add((PecasAlpha)pecasAlphasObjects[i]);
        }

        // Init must come before CreateNewRope, because the rope's piece comes from
        // ConstructionManager.GetNextPiece.
        ConstructionManager.Init(colliderS, colliderR, pecasAlphas);
        CreateNewRope();
    }

    /// <summary>
    /// Muda o vento na fase.
    /// </summary>
    void ChangeWind()
    {
        int rand = UnityEngine.Random.Range(0, 100);

        // A roll below 70 gives a 70% chance of wind between -15 and 15 degrees; otherwise none,
        // and windTime restarts either way.
        if (rand < 70)
        {
            wantedWindPower = UnityEngine.Random.Range(-15f, 15f);
            if (LevelManager.Instance().canCreateWinds)
                for (int i = 0; i < 3; i++)
                    VisualWindManager.Instance().CreateWind(i * 0.6f, wantedWindPower);
        }
        else
        {
            wantedWindPower = 0;
        }

        windTime = 0;
    }

    /// <summary>
    /// cria a bomba caso necessario.
    /// </summary>
    void CreateBomb()
    {
        // A pending bomb is cleared on the next cut. Otherwise bombs are rolled only once
        // visibleLine exceeds 2, at a 24% chance (76–99 of 0–99) when allowed.
        if (createBomb)
        {
            createBomb = false;
        }
        else
        {
            if (ConstructionManager.visibleLine > 2)
            {
                int randBomb = UnityEngine.Random.Range(0, 100);

                if (randBomb > 75 && LevelManager.Instance().canCreateBombs) createBomb = true;
                else createBomb = false;
            }
        }
    }


    /// <summary>
    /// metodo que cria a nova corda e a peça referente a ela.
    /// </summary>
    public override void CreateNewRope()
    {
        // The delayed Invoke also reaches this method, so ropes stop once the level is no longer
        // running.
        if (LevelManager.Instance().gameState != GAME_STATE.RUNNING)
            return;

        if (numberOfFloors < Constructions.Instance().numberMaxOfFloors + 1)
        {
            RopeSwingSound();

            timeRope = 0;
            corda = ((GameObject)Instantiate(Resources.Load("CordaInGame"))).GetComponent<CordaInGame>();

            if (createBomb == false)
            {
                GameObject baseObject = (GameObject)Instantiate(ConstructionManager.GetNextPiece());
                corda.AttachObject(baseObject);

                // The prefab must carry a ColisaoTrigger, or reading typeOfFloor throws.
                typeOfFloor = baseObject.GetComponent<ColisaoTrigger>().typeOfFloor;
                ConstructionManager.Blink();

            }
            else
            {
                GameObject bomb = (GameObject)Instantiate(Resources.Load("Bomba2"));
                corda.AttachObject(bomb);
                // The flag is cleared as soon as the bomb hangs, so the next CreateBomb call rolls
                // afresh instead of forcing a normal piece.
                createBomb = false;
            }

            corda.transform.parent = transform;
            corda.transform.localEulerAngles = Vector3.zero;
            corda.transform.localPosition = new Vector3(0, 4.0f, 0);

            Hashtable hash = new Hashtable();
            // The rope slides down over 3 s until its scaled top clamp meets the holder's origin.
            hash["position"] = new Vector3(0, -1 * corda.prendedorCima.localPosition.y * corda.transform.localScale.y, 0);
            hash["islocal"] = true;
            hash["easetype"] = iTween.EaseType.linear;
            hash["time"] = 3.0f;
            iTween.MoveTo(corda.gameObject, hash);
        }


    }

    /// <summary>
    /// Height after dropping the given number of rows, floored at the start height. E.g. realPos.y
    /// 440 and 2 lines: 440 − 220 = 220 &gt; 110, so it returns 440 − 219 = 221; with 4 lines, 0 ≤
    /// 110, so it returns 110.
    /// </summary>
    float valueYCalculator(float lines)
    {
        float returns = 0f;
        if ((realPos.y - (lastDistance * lines)) <= inicialPos.y)
        {
            returns = inicialPos.y;
            return returns;
        }


        returns = realPos.y - ((lastDistance * lines) - 1);
        return returns;
    }

    /// <summary>
    /// Metodo que seta a nova posição da corda.
    /// </summary>
    public void SetNewPosition(float numberOfLines)
    {
        Hashtable hash = new Hashtable();
        hash["from"] = realPos.y;
        // After an explosion the holder drops by numberOfLines rows; otherwise it rises to
        // lastDistance above BasePiece2.alturaMaxima.
        hash["to"] = ConstructionManager.explosion ? valueYCalculator(numberOfLines) : (lastDistance + BasePiece2.alturaMaxima);
        hash["time"] = 1.0f;
        hash["onupdate"] = "OnUpdateRealPos";
        // iTween calls OnUpdateRealPos by name with each interpolated height.
        hash["onupdatetarget"] = this.gameObject;

        iTween.ValueTo(this.gameObject, hash);
    }

    /// <summary>
    /// Metodo que atualiza a posição da corda.
    /// </summary>
    /// <param name="val"></param>
    void OnUpdateRealPos(float val)
    {
        realPos = new Vector3(0, val, 0);
    }

    /// <summary>
    /// Metodo que corta a corda.
    /// </summary>
    /// <param name="ropeCollision"></param>
    public override void CutTheRope(GameObject ropeCollision)
    {
        if (LevelManager.Instance().gameState == GAME_STATE.RUNNING)
        {
            // With no rope hanging during play, the whole call returns, including the bomb roll
            // and the next rope.
            if (corda != null)
            {
                corda.DeattachFromParent(ropeCollision);
                iTween.Stop(corda.gameObject);
                corda = null;
            }
            else
            {
                return;
            }
        }

        CreateBomb();
        // CreateNewRope checks the game state and the floor limit again when it fires 4.5 s later.
        if (numberOfFloors <= Constructions.Instance().numberMaxOfFloors)
        {
            Invoke("CreateNewRope", 4.5f);
        }
    }
}
