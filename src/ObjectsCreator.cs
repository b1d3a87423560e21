/*
 * Builds a level scene from settings on the LevelManager singleton. Awake keeps one rope creator
 * and one camera mover: for level type 2 it keeps RopeCreator2 and MoveCameraNew, otherwise
 * RopeCreator and MoveCamera. It registers each kept component as the base singleton and destroys
 * the other. Construction levels also start with the rope object inactive and MoveCameraNew
 * disabled. Start plays the music, spawns the backgrounds and floor, sets up one or two first
 * floors by construction type and creates the first rope. For construction levels,
 * CreateConstruction re-enables what Awake switched off.
 */
using UnityEngine;

public class ObjectsCreator : MonoBehaviour
{
    public int typeOfFloor;
    public int construction = 1;
    public bool towerOneOk;
    public bool towerTwoOk;
    public Transform cameratermometro;
    public GameObject btnSim;
    public GameObject btnNao;
    public GameObject limite1;
    public GameObject limite2;
    public GameObject moveCamera;
    public GameObject ropeCreator;
    public GameObject backgroundCamera;
    private GameObject menuConfirmation;
    private FirstFloor firstFloor;
    private FirstFloor firstFloor2;
    private static ObjectsCreator instance = null;

    public static ObjectsCreator Instance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        int gameType = 1;

        // Only tipo 2 selects the second component set; any other value is treated as type 1.
        if (LevelManager.Instance().tipo == 2)
        {
            gameType = 2;
        }

        PauseManager pause = PauseManager.Instance();

        BaseRopeCreator towerRopeCreator = ropeCreator.GetComponent<RopeCreator>();
        BaseRopeCreator constructionRopeCreator = ropeCreator.GetComponent<RopeCreator2>();

        BaseMoveCamera moveCameraCreator = moveCamera.GetComponent<MoveCamera>();
        BaseMoveCamera moveCameraCreatorNew = moveCamera.GetComponent<MoveCameraNew>();

        MonoBehaviour temp;

        // Type 1 destroys RopeCreator2 and keeps RopeCreator; type 2 does the reverse.
        temp = gameType == 1 ? constructionRopeCreator : towerRopeCreator;
        BaseRopeCreator.SetSingleton(gameType != 1 ? constructionRopeCreator : towerRopeCreator);
        Destroy(temp);

        if (LevelManager.Instance().constructionType == CONSTRUCTION_TYPE.CONSTRUCTION)
        {
            ropeCreator.SetActive(false);            
        }

        // Type 1 destroys MoveCameraNew and keeps MoveCamera; type 2 does the reverse.
        temp = gameType == 1 ? moveCameraCreatorNew : moveCameraCreator;
        BaseMoveCamera.SetSingleton(gameType != 1 ? moveCameraCreatorNew : moveCameraCreator);
        Destroy(temp);


        if (LevelManager.Instance().constructionType == CONSTRUCTION_TYPE.CONSTRUCTION)
        {
            moveCamera.GetComponent<MoveCameraNew>().enabled = false;
        }        
    }

    void Start()
    {
        PlayBackground();

        GameObject background = Instantiate(Resources.Load(LevelManager.Instance().bgToLoad)) as GameObject;
        background.transform.position = new Vector3(-0.1f, 257.5f, 10f);

        GameObject backLoop = Instantiate(Resources.Load(LevelManager.Instance().bgLoopToLoad)) as GameObject;
        backLoop.transform.position = new Vector3(0, 50617, 10);

        PersonaTalk.Instance().enabled = true;

        if (LevelManager.Instance().isSurvival)
        {
            PersonaTalk.Instance().ActiveObjects();
        }

        GameObject floor = Instantiate(Resources.Load(LevelManager.Instance().floorToLoad)) as GameObject;
        floor.transform.position = new Vector3(0f, -106f, 0f);
        // Cleared before the first floors register in slots 0 and 1 below.
        FirstFloor.ResetMultiton();

        if (LevelManager.Instance().constructionType == CONSTRUCTION_TYPE.LINE)
        {
            GameObject actualFloor = Instantiate(Resources.Load(LevelManager.Instance().firstFloorToLoad)) as GameObject;
            actualFloor.transform.position = new Vector3(0f, -65.5f, -12f);
            firstFloor = actualFloor.GetComponent<FirstFloor>();
            firstFloor.numberOfTower = 1;
            FirstFloor.SetInstance(firstFloor, 0);
            // The rope is created only after the floor has been registered as tower 1 in slot 0.
            BaseRopeCreator.Instance().CreateNewRope();
        }
        else if (LevelManager.Instance().constructionType == CONSTRUCTION_TYPE.LINE_DUAL)
        {
            // Tower 2 is placed at x -25 in slot 1, and tower 1 at x 25 in slot 0, before the rope
            // is created.
            GameObject actualFloor = Instantiate(Resources.Load(LevelManager.Instance().firstFloorToLoad)) as GameObject;
            actualFloor.transform.position = this.transform.position;
            actualFloor.transform.position = new Vector3(-25f, -65.5f, -12f);
            firstFloor2 = actualFloor.GetComponent<FirstFloor>();
            firstFloor2.numberOfTower = 2;
            FirstFloor.SetInstance(firstFloor2, 1);

            //Torre 1
            actualFloor = Instantiate(Resources.Load(LevelManager.Instance().firstFloorToLoad)) as GameObject;
            actualFloor.transform.position = this.transform.position;
            actualFloor.transform.position = new Vector3(25f, -65.5f, -12f);
            firstFloor = actualFloor.GetComponent<FirstFloor>();
            firstFloor.numberOfTower = 1;
            FirstFloor.SetInstance(firstFloor, 0);
            BaseRopeCreator.Instance().CreateNewRope();
        }
        else if (LevelManager.Instance().constructionType == CONSTRUCTION_TYPE.CONSTRUCTION)
        {
            // PersonaTalk was enabled earlier in this Start, so this builds now only if it has
            // been disabled since. Otherwise the construction waits for a later CreateConstruction
            // call.
            if(!PersonaTalk.Instance().enabled)
                CreateConstruction();
        }
    }

    public void CreateConstruction()
    {
        ropeCreator.SetActive(true);
        moveCamera.GetComponent<MoveCameraNew>().enabled = true;
        // The resource path combines the first character cast to int with the construction id. For
        // example, 3 and 7 give constructions/construction_3_7.
        GameObject actualFloor = Instantiate(Resources.Load("constructions/construction_" + (int)LevelManager.Instance().personagem[0] + "_" + LevelManager.Instance().idconstrucao)) as GameObject;
        actualFloor.transform.position = new Vector3(0f, -3.5f, 10f);

        // Both limit objects are removed once the construction exists.
        Destroy(limite1);
        Destroy(limite2);
    }

    private void PlayBackground()
    {
        // Survival plays backgroundFase and stores that same value as the current BGM. Other
        // levels play "<nome>Theme" but store numberOfPersonagem + 1.
        if (LevelManager.Instance().isSurvival)
        { 
            SoundManager.PlayBGM(LevelManager.Instance().backgroundFase, true, true);
            SoundManager.Instance().bgmAtual = LevelManager.Instance().backgroundFase;
        }
        else
        {
            SoundManager.PlayBGM((LevelManager.Instance().nome + "Theme"), true, true);
            SoundManager.Instance().bgmAtual = LevelManager.Instance().numberOfPersonagem + 1;
        }
    }
}
