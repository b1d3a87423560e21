/*
 * Keeps up to four tower bases in a static array filled through SetInstance, and each base reads
 * its floor count from HeightManager.numOfPieces using its 1-based numberOfTower, so numberOfTower
 * must be 1 or 2. Each physics step plays a creak every 3 s, sways the base by rotating it, and
 * starts a collapse once canCollapse is set. A collapse and top-piece removal both run on the
 * stacked Colisao pieces through delayed Invoke calls. The static parar flag and the array outlive
 * a level until ResetStaticValues and ResetMultiton clear them.
 */
using UnityEngine;


/// <summary>
/// Base of a tower; it sways as the tower grows and can collapse its stacked pieces.
/// </summary>
public class FirstFloor : PolygonObject
{
    public int maxNumberOfFloors;
    public bool canCollapse, collapse;

    public bool _colidiu;

    public int numberOfTower = 1;

    private RopeCreator ropeCreator;
    private float timeToSwing = 0;
    private float currentSin;
    private float timeSin;

    private int NumberOfTowerToExplod;
    private int numberOfFloors;
    private int numberOfSound;
    private bool deatachWithExplosion;
    public float accumulatedPrecision;

    public static bool parar = false;

    /// <summary>
    /// Up to 4 towers, indexed from 0; the array is built lazily on first access.
    /// </summary>
    private static FirstFloor[] _instance;
    private static FirstFloor[] instance
    {
        get
        {
            if (_instance == null)
            {
                int total = 4;
                _instance = new FirstFloor[total];
                for (int i = 0; i < total; i++)
                {
                    _instance[i] = null;
                }
            }
            return _instance;
        }
    }

    public static void ResetMultiton()
    {
        // The next access to instance builds a fresh array of four nulls, so every base must call
        // SetInstance again.
        _instance = null;
    }


    public static FirstFloor SetInstance(FirstFloor floor, int index)
    {
        // Indexes 0 to 3 only; a larger index throws.
        instance[index] = floor;
        return floor;
    }

    public static FirstFloor SetInstance(FirstFloor floor)
    {
        return SetInstance(floor, 0);

    }

    public static FirstFloor Instance(int index)
    {

        return instance[index];
    }

    public static FirstFloor Instance()
    {

        return Instance(0);
    }

    public static void ResetStaticValues()
    {
        parar = false;

    }
    

    void Start()
    {
        ropeCreator = BaseRopeCreator.Instance<RopeCreator>();
        // This is a copy taken once at start, while the sway checks also read the live
        // LevelManager value for the no-limit case.
        maxNumberOfFloors = LevelManager.Instance().maxNumberOfFloors;
    }

    

    void FixedUpdate()
    {



        // numberOfFloors is the value buildingSwing stored on the previous step, so the creak
        // timer lags by one step, and it is 0 on the first step.
        if (numberOfFloors >= 3)
        {

            // Sway and creak only from 3 floors up and below the limit plus 2, or always when the
            // level has no limit.
            if (numberOfFloors < maxNumberOfFloors + 2 || LevelManager.Instance().maxNumberOfFloors < 0)
            {
                timeToSwing += Time.fixedDeltaTime;
                // The timer keeps running during a collapse but no creak plays, and it only resets
                // when a creak plays.
                if (!collapse && timeToSwing >= 3f)
                {
                    BuildingSound();
                    timeToSwing = 0;
                }
            }
        }

        buildingSwing();


        // This runs every step while canCollapse is true, and AutoDestroy's parar check stops the
        // repeats after the first collapse.
        if (canCollapse)
        {
            this.AutoDestroy();
        }
    }

    void BuildingSound()
    {
        if (LevelManager.Instance().gameState == GAME_STATE.RUNNING)
        {




            numberOfSound = UnityEngine.Random.Range(1, 4);
            SoundManager.PlaySFX("BalancaTotem0" + numberOfSound);
        }

    }
    void buildingSwing()
    {


        if (LevelManager.Instance().gameState != GAME_STATE.RUNNING)
        {
            // When the game is not running, the tilt snaps to zero and timeSin stops advancing,
            // but currentSin keeps its value, so the sway resumes from it.
            transform.localEulerAngles = new Vector3(0, 0, 0);
            return;
        }

        numberOfFloors = HeightManager.numOfPieces[numberOfTower - 1];
        if (numberOfFloors >= 3)
        {
            // Example: with a limit of 5, the base sways at 3 to 6 floors and stands straight from
            // 7 floors up.
            if (numberOfFloors < maxNumberOfFloors + 2 || LevelManager.Instance().maxNumberOfFloors < 0)
            {
                // Example: accumulatedPrecision 1 gives an amplitude of 15/π, about 4.8 degrees.
                timeSin += Time.fixedDeltaTime;
                // Sway amplitude grows with accumulatedPrecision, which is divided by π; the
                // period is π seconds.
                float angulo = (Mathf.Sin(timeSin * 2) * (accumulatedPrecision * 15)) / Mathf.PI;
                // Eases towards the target angle so the sway doesn't jump.
                currentSin = Mathf.Lerp(currentSin, angulo, 3 * Time.fixedDeltaTime);



                transform.localEulerAngles = new Vector3(0, 0, currentSin);
            }
            else
                transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        else
            transform.localEulerAngles = new Vector3(0, 0, 0);

    }

    /// <summary>
    /// Searches this base and every descendant and returns the PolygonObject with the highest topY
    /// other than except, or null if none remains; on a tie the first one found is kept.
    /// </summary>
    public PolygonObject GetTopObject(PolygonObject except)
    {
        Transform[] allTransforms = GetAllChilds(true);
        PolygonObject vOut = null;
        float high = float.MinValue;
        for (int i = 0; i < allTransforms.Length; i++)
        {
            PolygonObject po = allTransforms[i].GetComponent<PolygonObject>();
            if (po != null)
            {
                if (po != except)
                {
                    if (po.topY > high)
                    {
                        vOut = po;
                        high = po.topY;
                    }

                }
            }
        }
        return vOut;
    }


    public Transform[] GetAllChilds()
    {

        return GetAllChilds(false);

    }
    public Transform[] GetAllChilds(bool includeMySelf)
    {
        Transform[] allChilds = GetComponentsInChildren<Transform>();

        // GetComponentsInChildren includes this object's own Transform, so the result is one
        // shorter when it is excluded.
        Transform[] toReturn = includeMySelf ? new Transform[allChilds.Length] : new Transform[allChilds.Length - 1];

        int sensor = 0;
        for (int i = 0; i < allChilds.Length; i++)
        {
            if (includeMySelf || allChilds[i] != transform)
            {
                toReturn[sensor] = allChilds[i];
                sensor++;
            }

        }
        return toReturn;
    }

    /// <summary>
    /// parar is static, so the first tower to collapse stops every tower from collapsing again
    /// until reset.
    /// </summary>
    void AutoDestroy()
    {


        if (parar)
            return;


        SoundManager.StopSFX("BalancaTotem0" + numberOfSound);
        SoundManager.PlaySFX("CaiTotem01");
        // Sets canCreate on the rope creator to false before any piece is scheduled to collapse.
        ropeCreator.canCreate = false;
        collapse = true;
        Transform[] filhos = GetComponentsInChildren<Transform>();


        // Example: three Colisao pieces get delays of 0, 0.4 and 0.8 s.
        int collapseIndex = 0;
        // Collapses from the end of the hierarchy, 0.4 s apart per piece.
        for (int i = filhos.Length - 1; i >= 0; i--)
        {
            Colisao colisao = filhos[i].GetComponent<Colisao>();
            if (colisao != null)
            {
                colisao.Invoke("Collapse", 0.4f * collapseIndex);
                collapseIndex++;
            }
        }

        parar = true;
    }

    public void DetachTop(int numberOfT, int numberOfPiecesToDeatach, float delayBetweenThem, bool explosion)
    {
        // These are stored in fields that the delayed calls read, so a second DetachTop before
        // they fire changes the values the pending calls use.
        deatachWithExplosion = explosion;
        NumberOfTowerToExplod = numberOfT;

        // Every call detaches HeightManager.lastAdded at its time, so it relies on lastAdded
        // moving down after each detach.
        for (int i = 0; i < numberOfPiecesToDeatach; i++)
        {
            // Example: 3 pieces with a 0.5 s delay fire at 0, 0.5 and 1.0 s.
            float time = delayBetweenThem * i;
            Invoke("_DeatachTop", time);
        }

    }

    void _DeatachTop()
    {
        // Reads the top of this base's own tower; numberOfT is only passed on to the piece.
        Colisao lastAdded = HeightManager.lastAdded[numberOfTower - 1];
        if (lastAdded != null)
            lastAdded.DestroyMeAfterAttach(NumberOfTowerToExplod, deatachWithExplosion);
    }
}
