/*
 * Swings a rope holder and hangs totem pieces from it. Each frame the holder oscillates in angle
 * and height around realPos, shifted by smoothed wind and device tilt. While the game runs, a
 * swing clip plays every 1.5 s and the wind is redrawn every 20 s. CreateNewRope attaches a new
 * rope prefab as a child, hangs a random character's part, a bomb or the end piece on it, and
 * slides it down. CutTheRope releases it, rolls whether the next piece is a bomb and schedules the
 * next rope 2.7 s later, unless a FinalPeca was on the rope. SetNewPosition tweens realPos to keep
 * the holder above the tower.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// gerencia a corda que balança e as peças de totens que ela carrega.
/// </summary>
public class RopeCreator : BaseRopeCreator
{
    /// <summary>
    /// Starting anchor height: Start copies it into realPos and inicialPos, and SetNewPosition
    /// never targets below it.
    /// </summary>
    public const int lastDistance = 110;
    /// <summary>
    /// Centre of the swing: RopeSwing adds the vertical bob to it each frame, and OnUpdateRealPos
    /// rewrites it while a height tween runs.
    /// </summary>
    public Vector3 realPos;
    public Vector3 inicialPos;
    public Transform limite1;
    public Transform limite2;
    public Transform cameraM;
    public bool createbomb;

    private CordaInGame corda;
    private float accelerationPower;
    private float wantedWindPower;
    private float windPower;
    private float timeRope;
    private float windTime;
    private float timeSin;
    private float timeCos;
    private int numberOfSound;
    /// <summary>
    /// When set, the next normal piece becomes a bomb. CreateBomb clears it on the following cut,
    /// so a bomb never comes twice in a row.
    /// </summary>
    private bool _createBomb;
    public bool canCreate = true;
    /// <summary>
    /// Holds the last three part numbers. RandomNumber appends, then drops the oldest at four, so a
    /// part can't repeat within three draws.
    /// </summary>
    private List<int> usedNumbers = new List<int>();
    private List<FirstFloor> firstFloor = new List<FirstFloor>();
    /// <summary>
    /// Turns the device's x acceleration into the tilt angle, in degrees, that the rope leans
    /// toward.
    /// </summary>
    private float vel = 30.0f;

    /// <summary>
    /// encontra os primeiros andares e inicializa o vento e a posição da corda.
    /// </summary>
    void Start()
    {
        Object[] floors = FindObjectsOfType(typeof(FirstFloor));
        for (int i = 0; i < floors.Length; i++)
            firstFloor.Add((FirstFloor)floors[i]);

        windTime = 0;
        // ChangeWind draws the first wind even in levels without winds, and it also zeroes
        // windTime.
        ChangeWind();
        realPos = new Vector3(0, lastDistance, 0);
        inicialPos = realPos;
    }

    /// <summary>
    /// Metodo que faz a rotação da corda e controla o som e o vento.
    /// </summary>
    public void Update()
    {
        // The swing runs every frame, whatever the game state; only the pause check inside
        // RopeSwing stops it.
        RopeSwing();
        if (!PauseManager.Instance().isPaused && LevelManager.Instance().gameState == GAME_STATE.RUNNING)
        {
            timeRope += Time.deltaTime;
            if (timeRope >= 1.5f)
            {
                RopeSwingSound();
                timeRope = 0;
            }

            // Levels without winds return here, so windTime never advances and the wind drawn in
            // Start stays for the whole level.
            if (!LevelManager.Instance().canCreateWinds)
                return;

            windTime += Time.deltaTime;

            if (windTime >= 20f)
            {
                ChangeWind();
            }

            // Each test compares windTime before and after this frame's delta, so it fires once
            // per crossing. E.g. 4.98 becoming 5.01 fires at 5, and the next frame doesn't.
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
            // The int overload of Range excludes its maximum, so the clip number is 1 to 5.
            numberOfSound = UnityEngine.Random.Range(1, 6);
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

        timeSin += Time.deltaTime;
        timeCos += Time.deltaTime;

        // Each frame closes 2.5% of the gap to the wanted wind and to the tilt target, so changes
        // ramp in instead of snapping.
        windPower = Mathf.LerpAngle(windPower, wantedWindPower, 0.025f);
        accelerationPower = Mathf.LerpAngle(accelerationPower, Input.acceleration.x * vel, 0.025f);

        // 0.7 rad converted to degrees is about 40°, so the base swing is ±40° at 1.7 rad/s, with
        // wind and tilt added as offsets.
        float zRot = Mathf.Sin(timeSin * 1.7f) * (180 / Mathf.PI) * 0.7f + windPower + accelerationPower;
        // A cosine of the same ±40 amplitude; divided by 4 below, it bobs the holder about ±10
        // units around realPos.
        float currDistance = Mathf.Cos(timeCos * 1.5f) * (180 / Mathf.PI) * 0.7f;

        transform.localEulerAngles = new Vector3(0, 0, zRot);
        transform.position = realPos + new Vector3(0, currDistance / 4, 0);
    }

    /// <summary>
    /// Muda o vento na fase.
    /// </summary>
    void ChangeWind()
    {
        // A roll below 70 gives a 70% chance of wind between -15 and 15 degrees; otherwise the air
        // is calm.
        int rand = UnityEngine.Random.Range(0, 100);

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
        if (_createBomb)
        {
            _createBomb = false;
            return;
        }

        // Bombs are rolled only once the tower has at least two pieces. Values 76–99 of 0–99 give
        // a 24% chance when the level allows bombs.
        if (HeightManager.numPiecesHighTower >= 2)
        {
            int randBomb = UnityEngine.Random.Range(0, 100);
            _createBomb = randBomb > 75 && LevelManager.Instance().canCreateBombs;
        }
    }

    /// <summary>
    /// sorteia um dos personagens da fase.
    /// </summary>
    int RandomCharacter()
    {
        List<int> characters = new List<int>();
        for (int i = 0; i < LevelManager.Instance().personagem.Count; i++)
            characters.Add((int)LevelManager.Instance().personagem[i]);

        // Needs at least one entry in personagem; with exactly one, the random draw is skipped.
        int character = (int)LevelManager.Instance().personagem[0];
        if (LevelManager.Instance().personagem.Count > 1)
            character = characters[RandomManager.Rnd(0, characters.Count)];

        return character;
    }

    /// <summary>
    /// sorteia um numero que não saiu nas ultimas vezes.
    /// </summary>
    int RandomNumber(int from, int to)
    {
        bool alreadyUsed;
        int number;
        do
        {
            System.Random random = new System.Random(System.DateTime.Now.Millisecond);
            // The upper bound of Next is exclusive, hence to + 1, so RandomNumber(1, 6) yields 1
            // to 6.
            number = random.Next(from, to + 1);
            alreadyUsed = usedNumbers.Contains(number);
        }
        while (alreadyUsed);

        usedNumbers.Add(number);
        if (usedNumbers.Count == 4)
            usedNumbers.RemoveAt(0);

        return number;
    }

    /// <summary>
    /// metodo que cria a nova corda e a peça referente a ela.
    /// </summary>
    public override void CreateNewRope()
    {
        // No rope is created while the first floor's canCollapse is set.
        if (FirstFloor.Instance(0).canCollapse)
            return;

        int part = RandomNumber(1, 6);
        int character = RandomCharacter();
        // E.g. character 2 and part 4 load totens/char_2/part4 and, for the top,
        // totens/char_2/end.
        string piecePath = "totens/char_" + character + "/part" + part;
        string endPath = "totens/char_" + character + "/end";

        // While PersonaTalk is enabled, the swing clip and its timer are left alone.
        if (!PersonaTalk.Instance().enabled)
        {
            RopeSwingSound();
            timeRope = 0;
        }

        corda = ((GameObject)Instantiate(Resources.Load("CordaInGame"))).GetComponent<CordaInGame>();

        int maxFloors = LevelManager.Instance().maxNumberOfFloors;
        BasePiece piece = null;
        if (LevelManager.Instance().constructionType == CONSTRUCTION_TYPE.LINE_SINGLE)
        {
            // maxFloors -1 means no limit. E.g. with 10: towers of 0–9 pieces get a normal piece,
            // exactly 10 get the end piece, and above 10 piece stays null.
            if (maxFloors == -1 || HeightManager.numPiecesHighTower < maxFloors)
                piece = CreateNormalPiece(piecePath);
            else if (HeightManager.numPiecesHighTower == maxFloors)
                piece = CreateFinalPiece(endPath);
        }
        else if (LevelManager.Instance().constructionType == CONSTRUCTION_TYPE.LINE_DUAL)
        {
            // In two-line towers, the end piece comes only once both lines reach maxFloors.
            if (HeightManager.numOfPieces[0] >= maxFloors && HeightManager.numOfPieces[1] >= maxFloors)
                piece = CreateFinalPiece(endPath);
            else
                piece = CreateNormalPiece(piecePath);
        }
        // CutTheRope reads this to skip the next rope after a FinalPeca; it is null when no piece
        // was created.
        HeightManager.objectOnRope = piece;

        corda.transform.parent = transform;
        corda.transform.localEulerAngles = Vector3.zero;
        // The rope starts 4 units up, then slides down over 3 s until its scaled top clamp meets
        // the holder's origin.
        corda.transform.localPosition = new Vector3(0, 4.0f, 0);

        Hashtable hash = new Hashtable();
        hash["position"] = new Vector3(0, -1 * corda.prendedorCima.localPosition.y * corda.transform.localScale.y, 0);
        hash["islocal"] = true;
        hash["time"] = 3.0f;
        hash["ignoretimescale"] = false;
        hash["easetype"] = iTween.EaseType.linear;
        iTween.MoveTo(corda.gameObject, hash);
    }

    /// <summary>
    /// cria a peça do topo da torre.
    /// </summary>
    BasePiece CreateFinalPiece(string pathToLoadTop)
    {
        GameObject top = (GameObject)Instantiate(Resources.Load(pathToLoadTop));
        corda.AttachObject(top);
        return top.GetComponent<BasePiece>();
    }

    /// <summary>
    /// cria uma peça normal ou uma bomba.
    /// </summary>
    BasePiece CreateNormalPiece(string pathToLoad)
    {
        if (!_createBomb)
        {
            GameObject normal = (GameObject)Instantiate(Resources.Load(pathToLoad));
            corda.AttachObject(normal);
            return normal.GetComponent<BasePiece>();
        }

        GameObject bomb = (GameObject)Instantiate(Resources.Load("Bomba"));
        corda.AttachObject(bomb);
        createbomb = false;
        return bomb.GetComponent<BasePiece>();
    }

    /// <summary>
    /// Metodo que seta a nova posição da corda.
    /// </summary>
    public void SetNewPosition()
    {
        float target = inicialPos.y;
        // Keeps the holder 180 above the tower top, floored at the start height. E.g. a top at 300
        // gives 480, and a top at -100 gives inicialPos.y.
        if (HeightManager.numPiecesHighTower >= 1)
            target = Mathf.Clamp(HeightManager.GetTopHigh() + 180f, inicialPos.y, int.MaxValue);

        // Stops any running tween on this object, so two height tweens don't both write realPos.
        iTween.Stop(gameObject);

        Hashtable hash = new Hashtable();
        hash["from"] = realPos.y;
        hash["to"] = target;
        hash["time"] = 1.5f;
        // iTween calls OnUpdateRealPos by name with each interpolated height.
        hash["onupdate"] = "OnUpdateRealPos";
        hash["onupdatetarget"] = gameObject;
        iTween.ValueTo(gameObject, hash);
    }

    /// <summary>
    /// Metodo que atualiza a posição da corda.
    /// </summary>
    void OnUpdateRealPos(float val)
    {
        realPos = new Vector3(0, val, 0);
    }

    /// <summary>
    /// cria outra peça se a fase ainda estiver rodando.
    /// </summary>
    void VerificaCriacaoOutraPeca()
    {
        if (LevelManager.Instance().gameState == GAME_STATE.RUNNING)
            CreateNewRope();
    }

    /// <summary>
    /// Metodo que corta a corda.
    /// </summary>
    public override void CutTheRope(GameObject ropeCollision)
    {
        if (LevelManager.Instance().gameState == GAME_STATE.RUNNING)
        {
            // Ignores a cut when no rope is hanging or this rope was already cut.
            if (corda == null)
                return;

            if (corda.cortou)
                return;

            corda.cortou = true;
            corda.DeattachFromParent(ropeCollision);
            iTween.Stop(corda.gameObject);
            corda = null;
            // Stops the clip most recently chosen by RopeSwingSound.
            SoundManager.StopSFX("BalancaCorda0" + numberOfSound);
        }

        // This also runs when the game isn't RUNNING; VerificaCriacaoOutraPeca checks the state
        // again before creating a rope.
        CreateBomb();
        if (HeightManager.objectOnRope == null || HeightManager.objectOnRope.GetType() != typeof(FinalPeca))
        {
            // The next rope comes after 2.7 s; no rope follows a FinalPeca.
            Invoke("VerificaCriacaoOutraPeca", 2.7f);
        }
    }
}
