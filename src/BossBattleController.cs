/*
 * Runs the boss room: it keeps a pool of launchable objects, has servant cats fire them upward in
 * four lanes, counts collected hearts and changes the boss phase at four and at eight hearts.
 * WakeUp places the room and calls InitBossRoom, which puts every object, wire, effect and counter
 * back to its starting state. StartBossBattle then turns on the lower wire and starts the boss and
 * heroine. Each AddHeart call redraws the hearts and runs BossPhaseCheck, and HappyEnd swaps the
 * heroine for the love cats at the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossBattleController : MonoBehaviour
{
    public GameController gameController;

    public Transform objPool;
    public Transform setArea;

    public Rigidbody2D[] shootObjectsRB2D;

    public GameObject wireUp;
    public GameObject electricWireUp;
    public GameObject electricWireUnder;
    public GameObject dropObsicleRemoveCollider;

    public HeroineCatController heroineCatController;
    public BossController bossController;

    public Animator generatorAni;
    public GameObject generatorWhiteMask;

    public Transform generatorEffect1;
    public Transform generatorEffect2;

    public GameObject generatorBlackSmoke;

    int heartCount;

    /// <summary>
    /// Holds the y of the wake-up position, not an x; servant cats are placed at this height.
    /// </summary>
    float defalutXPosition;

    public GameObject[] heartList = new GameObject[8];

    public GameObject[] serventCats = new GameObject[4];

    /// <summary>
    /// Maps each pooled child's name to its index in shootObjectsRB2D, so an object found by name
    /// can be given a velocity.
    /// </summary>
    Dictionary<string, int> myDic = new Dictionary<string, int>();

    /// <summary>
    /// Four lane x positions, symmetric around zero and 3.7 units apart.
    /// </summary>
    float[] xPositionSet = new float[4];

    bool Phase1Active;
    bool Phase2Active;

    public GameObject heroineCat;

    public GameObject loveCats;

    int obsicleCounter;

    // Start is called before the first frame update
    void Start()
    {
        xPositionSet[0] = -5.55f;
        xPositionSet[1] = -1.85f;
        xPositionSet[2] = 1.85f;
        xPositionSet[3] = 5.55f;

        shootObjectsRB2D = new Rigidbody2D[objPool.childCount];
        for (int i = 0; i < objPool.childCount; i++)
        {
            shootObjectsRB2D[i] = objPool.GetChild(i).GetComponent<Rigidbody2D>();
            // Dictionary.Add throws on a repeated key, so every pool child needs a distinct name.
            // Indexes are taken while all objects are still in the pool, and they stay valid after
            // reparenting because the lookup goes by name.
            myDic.Add(objPool.GetChild(i).name, i);
        }
    }    

    public void WakeUp(Vector3 lastPosition)
    {
        gameObject.transform.position = lastPosition;
        defalutXPosition = lastPosition.y;
        InitBossRoom();
    }

    public void StartBossBattle()
    {
        electricWireUnder.SetActive(true);
        dropObsicleRemoveCollider.SetActive(true);

        bossController.SetMoveAction(true);
        heroineCatController.StartShoot();
    }

    public void StopBossBattle()
    {
        heroineCatController.StopShoot();
        bossController.SetMoveAction(false);
    }

    /// <summary>
    /// Fires on three calls out of every four. Tracing from 0: the counter goes to 1, 2 and 3 with
    /// a shot each time, and the fourth call sees 3 &gt; 2, resets to 0 and does not shoot.
    /// </summary>
    public void CallShootObsicle(int index)
    {
        if (obsicleCounter > 2)
        {
            obsicleCounter = 0;
        }
        else
        {
            obsicleCounter++;
            StartCoroutine(ShootObsicleCorutine(index));
        }
    }

    IEnumerator ShootObsicleCorutine(int positionIndex)
    {
        Vector3 serventCatPoint = Vector3.zero;
        // Random.Range with ints excludes the upper bound, so any of the servant cats may be
        // picked. positionIndex must be 0 to 3 to index xPositionSet.
        int catIndex = UnityEngine.Random.Range(0, serventCats.Length);
        serventCatPoint.x = xPositionSet[positionIndex];
        serventCatPoint.y = defalutXPosition;
        serventCats[catIndex].transform.position = serventCatPoint;
        serventCats[catIndex].SetActive(true);

        // The cat appears a quarter second before its object is launched one unit above it.
        yield return new WaitForSeconds(0.25f);
        IngameSoundController.instance.PlayCatBallOutSE();
        serventCatPoint.y += 1;
        string makeObjectName = ObsicleMake(serventCatPoint);

        if (makeObjectName != string.Empty)
        {
            int index = myDic[makeObjectName];
            // Velocity is cleared first so motion left over from an earlier launch does not add to
            // the upward impulse of 7.
            shootObjectsRB2D[index].velocity = Vector2.zero;
            shootObjectsRB2D[index].AddForce(Vector2.up *7, ForceMode2D.Impulse);
        }
    }

    public void InitBossRoom()
    {
        bossController.ResetBoss();                   

        RemoveObsicle();
        heroineCatController.ResetObsicle();
        wireUp.SetActive(false);
        electricWireUp.SetActive(true);
        electricWireUnder.SetActive(false);
        dropObsicleRemoveCollider.SetActive(false);
        heartCount = 0;
        RefreshHeartImage();
        generatorWhiteMask.SetActive(false);
        generatorBlackSmoke.SetActive(false);
        generatorEffect1.gameObject.SetActive(false);
        generatorEffect2.gameObject.SetActive(false);
        
        Phase1Active = false;
        Phase2Active = false;
        heroineCat.SetActive(true);
        loveCats.SetActive(false);
    }

    /// <summary>
    /// Shows the hearts whose index is below heartCount; with heartCount 3, hearts 0, 1 and 2 are
    /// shown.
    /// </summary>
    public void RefreshHeartImage()
    {
        for (int i = 0; i < heartList.Length; i++)
        {
            heartList[i].SetActive(heartCount > i);
        }
    }

    /// <summary>
    /// Test helpers that set the heart count directly. The second sets Phase1Active first so that
    /// only the phase-two branch can run.
    /// </summary>
    public void PhaseChangeTest1()
    {
        heartCount = 4;
        BossPhaseCheck();
    }
    public void PhaseChangeTest2()
    {
        Phase1Active = true;
        heartCount = 8;
        BossPhaseCheck();
    }

    /// <summary>
    /// Phase two is checked first, so a single call that goes from under four to eight hearts runs
    /// only the phase-two branch. Each flag lets its branch run once until InitBossRoom clears it.
    /// </summary>
    private void BossPhaseCheck()
    {
        if (Phase2Active == false && heartCount >= 8)
        {
            gameController.bossmodeEndflag = true;
            wireUp.SetActive(true);
            electricWireUp.SetActive(false);
            heroineCatController.StopShoot();
            generatorEffect2.gameObject.SetActive(true);
            IngameSoundController.instance.PlayBigBoomSE();
            generatorAni.SetTrigger("Hide");
            bossController.moveAction = false;
            generatorBlackSmoke.SetActive(false);
            Phase2Active = true;
        }
        else if (Phase1Active == false && heartCount >= 4)
        {
            bossController.SetPhaseSecond();
            generatorAni.enabled = false;
            generatorWhiteMask.SetActive(true);
            generatorEffect1.gameObject.SetActive(true);
            IngameSoundController.instance.PlayBoomSE();
            // Invoke finds the method by its string name, so renaming GeneratorOverwork would
            // silently stop the overheating step.
            Invoke("GeneratorOverwork", 0.5f);
            Phase1Active = true;
        }
    }

    /// <summary>
    /// Runs half a second after phase one: it ends the white flash, re-enables the animator so it
    /// can play "Hot", and shows the smoke.
    /// </summary>
    void GeneratorOverwork()
    {
        generatorWhiteMask.SetActive(false);
        generatorAni.enabled = true;
        generatorAni.SetTrigger("Hot");
        generatorBlackSmoke.SetActive(true);
    }

    public void SetThisPosition(Vector3 movedPosition)
    {
        transform.position = movedPosition;
    }

    void ShootHeartBall()
    {
       
    }

    /// <summary>
    /// Takes a random pooled object, moves it to the spawn point and reparents it to setArea so it
    /// can't be picked again. It returns the object's name for the myDic lookup, or string.Empty
    /// when the pool is empty.
    /// </summary>
    public string ObsicleMake(Vector3 sponePoint)
    {
        string returnString = string.Empty;
        if (objPool.childCount > 0)
        {
            Transform makeObject = objPool.GetChild(UnityEngine.Random.Range(0,objPool.childCount));
            makeObject.position = sponePoint;
            makeObject.parent = setArea;
            returnString = makeObject.name;
        }
        return returnString;

    }    

    public void RemoveObsicle()
    {
        // Always takes child 0, because each reparent removes it from setArea and shifts the rest
        // down.
        while (setArea.childCount > 0)
        {
            setArea.GetChild(0).parent = objPool;
        }
    }

    public void AddHeart()
    {
        heartCount++;
        RefreshHeartImage();
        BossPhaseCheck();
    }

    public void CallWireRemove()
    {
        wireUp.SetActive(false);
        electricWireUp.SetActive(false);
        electricWireUnder.SetActive(false);
    }

    public void HappyEnd()
    {
        heroineCat.SetActive(false);
        loveCats.SetActive(true);
    }
}
