/*
 * Drives one playable cat: its jumps, wall rides, collisions with tagged objects, invincibility
 * timers and five skill cooldowns, and reports results to GameController for UI, effects and game
 * over. Start caches components and shared effect objects once, guarded by startFlag; CatInit
 * resets every field for a new round and can call Start itself; GameStart sets isGamePlay, which
 * lets Update run timers and sprite changes and lets CallHitWall react. Input arrives through
 * JumpCat, which takes either the wall-jump path or the ground/air-jump path depending on
 * isWallRide. Physics callbacks route by tag into CallHitWall, Landing, LiveCheck,
 * PlayCatFallAnimation or DeadLineCross. The skills are indexed 0 to 4 (super jump, wall grip,
 * resurrection, revive jump, five-fold cat food), each usable only when owned in isSkillActive and
 * fully charged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Members are protected and Start is virtual so that derived cat classes can extend the setup.
/// </summary>
public class CatClass : MonoBehaviour
{
    #region 변수

    //고양이를 초기 위치로 변경
    protected Vector3 defaultPosition = new Vector3(0, -0.21f, 0);

    public GameController gameController;
    protected GameObject beforeGrapObject;
    public FixedJoint2D myFixedJoint2D;
    /// <summary>
    /// Filled with white, yellow and black in Start; InvincibleAction steps through it using
    /// nextColorIndex.
    /// </summary>
    private Color[] invincibleColor = new Color[3];
    private int nextColorIndex = 0; //다음 underColor 인덱스
    /// <summary>
    /// Spawn height used by CatInit; changed through SetDefaultCatPosY.
    /// </summary>
    private float defaultCatPosY = 1.3f;
    /// <summary>
    /// Landing, wall hits, LongCat bounces and portals restore jumpCount to this value; CatInit
    /// sets one more (3) for the opening jump.
    /// </summary>
    private int defaultJumpCount = 2;

    /// <summary>
    /// Multiplies every jump impulse; WaterEffectActive lowers it to 75%, e.g. 30 becomes 22.5.
    /// </summary>
    private float powerMixValue = 30; //이동 파워 값
    private float defaultPowerMixValue = 30; //이동 파워 기본 값
    /// <summary>
    /// Water halves it to 1.5; CatWallRideAnimation may lower it to 0.8 until ResetTallon restores
    /// it.
    /// </summary>
    private float defaultGravity = 3f; //기본 중력 값
    /// <summary>
    /// Index 0 super jump, 1 wall grip, 2 resurrection, 3 revive jump, 4 five-fold cat food. Passed
    /// by ref to RefreshSkillIcon in Start.
    /// </summary>
    protected bool[] isSkillActive = new bool[5]; //스킬 활성 여부
    public Rigidbody2D catRB2D;
    public SpriteRenderer catSR;
    public Animator catAnimator;
    public Collider2D myCollider;
    /// <summary>
    /// Only ResetAddForce writes it, always as (0.3, 1) or (-0.3, 1).
    /// </summary>
    protected Vector2 jumpforce;   //2단 점프시 사용
    /// <summary>
    /// Set to (1, 1) or (-1, 1) in WallJumpCat and scaled by 4 × powerMixValue.
    /// </summary>
    protected Vector2 refrectForce;
    private Sprite jumpUp;   //점프 상승 스프라이트
    private Sprite jumpNormal;   //점프 유지 스프라이트
    private Sprite jumpDown;   //점프 하락 스프라이트
    private Sprite hangOn;   //벽 매달림 스프라이트
    /// <summary>
    /// Remaining jumps before the cat must land or touch a wall again; a jump is allowed only while
    /// it is above 0.
    /// </summary>
    private int jumpCount = 0;   //점프 횟수
    /// <summary>
    /// While true, each air jump flips direction and restores jumpCount, so the cat can zigzag
    /// without landing. CatInit clears it.
    /// </summary>
    private bool airJumpFlag = false;    // 코인 끌어당기기 아이템을 획득했는지 여부

    public GameObject airJumpText; //코인 끌어당기기 아이템 획득시 활성화

    /// <summary>
    /// Counts down in Update; while above 0, LiveCheck treats the cat as alive.
    /// </summary>
    protected float invincibleTime = 0; //무적 시간
    /// <summary>
    /// Set to 1.5 by ReviveJump; while above 0 the sprite blinks, hits are survived and the
    /// DeadLine is ignored.
    /// </summary>
    protected float invincible2Time = 0; //무적2 시간

    // Timer
    protected float maxInvincibleTime = 10f; //무적 시간
    /// <summary>
    /// Each entry charges from 0 up to the matching maxSkillCoolTime entry; a skill is ready only
    /// when the two are equal.
    /// </summary>
    protected float[] skillCoolTime = new float[5]; //스킬 쿨 타임
    protected float[] maxSkillCoolTime = new float[5]; //스킬 최대 쿨 타임

    /// <summary>
    /// Handles kept so Landing, WallJumpCat and ReviveJump can stop the wall-ride timeline before
    /// it sets slip.
    /// </summary>
    private Coroutine catWallGrap = null;
    private Coroutine delayedDisableAnimation = null;

    /// <summary>
    /// When true, the next JumpCat call takes the wall-jump path instead of spending jumpCount.
    /// </summary>
    private bool isWallRide = false; //벽을 타고 있는지 확인. //벽타는 출발지점 고정
    /// <summary>
    /// CallHitWall ignores a second hit on the same wall type closer than 0.8 units to this point,
    /// so sliding along one wall does not restart the ride.
    /// </summary>
    private Vector3 beforeWallHitPosition; // 벽을 타는 출발시 위치
    /// <summary>
    /// Written by OnCollisionEnter2D only after CallHitWall has run, so the comparison inside
    /// CallHitWall sees the previous wall's type.
    /// </summary>
    private int beforeWallHitTagType = 0; //벽을 타는 출발시 벽의 타입
    private int characterIndex; //현재 고양이의 인덱스


    //게임 환경 수정 로직//
    private bool powerJump = false; // 파워점프 조건
    /// <summary>
    /// Encoded as seconds × 100 + hundredths of the current clock second, so it runs from 0 to 5999
    /// and wraps each minute; CheckTouchTime compares against it.
    /// </summary>
    private int beforeJumpTime = 0; //상승 점프 시간 2000 이 2초.
    /// <summary>
    /// Set by SuperJump; widens the apex band in Update from ±0.2 to ±0.5 and is cleared at the
    /// apex or on a wall hit.
    /// </summary>
    private bool isPowerJump = false; // 점프상승시 스케일 증가. 판단용

    private float camMoveDistance = 0f; //카메라 이동 거리
    //게임 환경 수정 로직//

    private bool isGrap = false; //벽타기 시도 체크
    protected bool forcedirection = false; //우선 방향 정하기 랜덤 생성. true=right, false=left
    /// <summary>
    /// Gates Update and CallHitWall; PlayCatFallAnimation clears it.
    /// </summary>
    public bool isGamePlay = false; //가오리를 띄워서 위치 리셋하고 고양이 시작 활성화

    // 히트 이펙트
    private GameObject hitEffect;

    // 슈퍼 고양이 이펙트
    private GameObject superCatEffect1;
    private GameObject superCatEffect2;
    private GameObject superCatEffect3;
    private Animator superCatEffect3Ani;
    private SpriteRenderer superCatEffect3SR;


    //물 이펙트
    private GameObject inWaterBreedEffect; //물에 들어가면 나오는 포말
    private bool inWater;
    private bool slip;
    /// <summary>
    /// True from Landing until the first jump after it; that jump plays the ground jump effect and
    /// cannot become a super jump.
    /// </summary>
    private bool isLanding;

    //획득 이펙트
    private Transform EffectSet;
    private ParticleSystem HeartBallEffect;

    // Hit Check
    private int longCatHitCheck = 0; //세로 벽 히트체크
    /// <summary>
    /// Incremented on every wall hit CallHitWall does not ignore; read and cleared with type 0.
    /// </summary>
    private int sidewallHitCheck = 0; // 가로 벽 히트체크 
    protected float xAddValue_stay = 0f;
    protected float yAddValue_grab = 0f;

    public CatInitSupporter catInitSupporter;
    public JumpCatSpritePicker jumpCatSpritePicker;



    /// <summary>
    /// Selects the jump sprites and the size of superCatEffect3 in Start.
    /// </summary>
    protected int thisIndex; //이 클래스 담당하는 고양이 인덱스
    /// <summary>
    /// Lets CatInit call Start early without the setup running twice.
    /// </summary>
    private bool startFlag = false;


    public ParticleSystem weldingSparkLeft;
    public ParticleSystem weldingSparkRight;
    public ParticleSystem catFoodPop;
    /// <summary>
    /// Frame counter for the post-revive blink; reset each time it reaches 10.
    /// </summary>
    private int blankCount;

    public bool isInfinity;


    #endregion

    #region 시작
    /// <summary>
    /// One-time setup: cooldown limits, component lookups, shared effect objects taken from
    /// CatInitSupporter, and sprites for this cat index.
    /// </summary>
    protected virtual void Start()
    {
        //한 번 실행.
        if (!startFlag)
        {
            skillCoolTime[0] = 0f;
            skillCoolTime[1] = 0f;
            skillCoolTime[2] = 0f;
            skillCoolTime[3] = 0f;
            skillCoolTime[4] = 0f;
            // Limits are seconds, since UpdateSkillCoolTime adds Time.deltaTime each frame; skill
            // 4 needs 300 s.
            maxSkillCoolTime[0] = 10f; //10
            maxSkillCoolTime[1] = 10f; //10
            maxSkillCoolTime[2] = 30f; //30
            maxSkillCoolTime[3] = 30f; //30
            maxSkillCoolTime[4] = 300f; //300
            startFlag = true;
            // Sprite, animator and tilt live on the CatSprite child, so flips and rotations never
            // touch the root's Rigidbody2D and collider.
            catSR = transform.Find("CatSprite").GetComponent<SpriteRenderer>();
            catAnimator = transform.Find("CatSprite").GetComponent<Animator>();
            myCollider = transform.GetComponent<Collider2D>();
            catRB2D = transform.GetComponent<Rigidbody2D>();

            //GameController 스크립트 연결
            gameController = GameObject.Find("GameController").GetComponent<GameController>();
            myFixedJoint2D = transform.GetComponent<FixedJoint2D>();

            // Effect objects belong to a shared EffectSet object; CatInit later reparents its
            // transform under this cat.
            catInitSupporter = GameObject.Find("EffectSet").GetComponent<CatInitSupporter>();

            hitEffect = catInitSupporter.hitEffect;

            // 슈퍼 고양이 이펙트
            superCatEffect1 = catInitSupporter.superCatEffect1;
            superCatEffect2 = catInitSupporter.superCatEffect2;
            superCatEffect3 = catInitSupporter.superCatEffect3;
            superCatEffect3Ani = catInitSupporter.superCatEffect3Ani;
            superCatEffect3SR = catInitSupporter.superCatEffect3SR;

            // Indexes outside 0–9 leave the effect's scale as it was.
            switch (thisIndex)
            {
                case 0: //지
                case 1: //키리
                case 2: //젠
                case 4: //아스카
                case 5: //투오
                case 7: //프레
                case 9: //히나
                    superCatEffect3.transform.localScale = Vector3.one * 0.6f;
                    break;
                case 3: //타마
                case 8: //이즈
                    superCatEffect3.transform.localScale = Vector3.one * 0.7f;
                    break;
                case 6: //팁시
                    superCatEffect3.transform.localScale = Vector3.one * 0.8f;
                    break;
            }

            //물 이펙트
            inWaterBreedEffect = catInitSupporter.inWaterBreedEffect;



            //획득 이펙트


            EffectSet = catInitSupporter.EffectSet;
            HeartBallEffect = catInitSupporter.HeartBallEffect;

            //고양이 이펙트
            weldingSparkLeft = catInitSupporter.weldingSparkLeft;
            weldingSparkRight = catInitSupporter.weldingSparkRight;
            catFoodPop = catInitSupporter.catFoodPop;

            ////점프 스프라이트
            jumpCatSpritePicker = GameObject.Find("Util").GetComponent<JumpCatSpritePicker>();
            // Slots 0 to 3 are the rising, level, falling and wall-hanging sprites.
            jumpUp = jumpCatSpritePicker.GetCatSprite(thisIndex, 0);
            jumpNormal = jumpCatSpritePicker.GetCatSprite(thisIndex, 1);
            jumpDown = jumpCatSpritePicker.GetCatSprite(thisIndex, 2);
            hangOn = jumpCatSpritePicker.GetCatSprite(thisIndex, 3);

            //슈퍼고양이 효과 색상 초기화
            invincibleColor[0] = Color.white;
            invincibleColor[1] = Color.yellow;
            invincibleColor[2] = Color.black;


            gameController.RefreshSkillIcon(ref isSkillActive);
        }
    }
    #endregion

    #region 고양이 초기화
    /// <summary>
    /// Puts the cat back at its spawn point with timers, skills, effects and physics reset, ready
    /// for GameStart.
    /// </summary>
    public void CatInit()
    {
        if (!startFlag)
        {
            Start();
        }

        // Moving EffectSet under this cat makes pickup effects follow it; skipped when it already
        // belongs here.
        if (this.transform != EffectSet.parent)
        {
            EffectSet.parent = this.transform;
            EffectSet.localPosition = Vector3.zero;
        }

        //잡고잇는거랑 방향 판단
        forcedirection = GeneralFunctionSet.instance.RandomBool();
        ResetAddForce(forcedirection);

        //기본 변수
        transform.position = new Vector3(0, defaultCatPosY, 0);
        catRB2D.isKinematic = false;
        isGamePlay = false;
        catRB2D.simulated = true;
        // Clears the tilt JumpRotate may have left on the sprite.
        catSR.transform.rotation = new Quaternion(0, 0, 0, 0);

        catSR.enabled = true;
        beforeJumpTime = 0;
        powerJump = false;
        isPowerJump = false;
        camMoveDistance = 0;

        //무적, 일단 false

        hitEffect.SetActive(false);
        invincibleTime = 0;
        invincible2Time = 0;
        RefreshInvincibleTimeUI();
        SuperModeEffect(false);

        //스킬
        for (int i = 0; i < 5; i++)
        {
            // Skill 4's charge is restored from UnDeadCode, where UpdateSkillCoolTime saves it, so
            // it carries over between rounds; the others start fully charged.
            if (i == 4)
            {
                skillCoolTime[4] = UnDeadCode.instance.GetCatfoodX5CoolTime();
            }
            else
            {
                skillCoolTime[i] = maxSkillCoolTime[i];
            }
            RefreshSkillCoolTimeUI(i);
        }

        CancelInvoke("ReleseStarFlag");
        airJumpFlag = false;
        ShildDisplay();

        // Landing sets isWallRide to false and jumpCount to 2, so the two overrides below must
        // come after it.
        Landing();
        catRB2D.velocity = Vector2.zero;
        // With isWallRide true the first tap goes through WallJumpCat, pushing the cat off in
        // forcedirection.
        isWallRide = true; //처음에는 벽타기 상태여야 점프 방향을 지정
        jumpCount = defaultJumpCount + 1; //2단점프 횟수

        catAnimator.enabled = true;
        catAnimator.SetTrigger("setDefault");
        catAnimator.SetBool("gameStart", true);

        // SendMessage reaches every component on this object with that method name, including
        // BreakConnectJoint here.
        SendMessage("BreakConnectJoint");
        isGrap = false;

        WaterEffectActive(false);
        slip = false;
    }
    #endregion

    #region 게임 시작
    public void GameStart()
    {
        isGamePlay = true;
    }
    #endregion

    #region 업데이트
    /// <summary>
    /// Each frame during play: counts down both invincibility timers, charges skills, and picks the
    /// airborne sprite from the velocity direction.
    /// </summary>
    protected void Update()
    {
        if (isGamePlay)
        {
            //무적 상태일 때간 감소.
            if (invincibleTime > 0)
            {
                invincibleTime -= Time.deltaTime;
                RefreshInvincibleTimeUI();
            }

            // Fires only when the countdown overshoots below zero, e.g. 0.01 s left minus a 0.016
            // s frame gives -0.006, which is clamped and ends the effect.
            if (invincibleTime < 0)
            {
                invincibleTime = 0;
                RefreshInvincibleTimeUI();
                SuperModeEffect(false);
            }

            if (invincible2Time > 0)
            {
                invincible2Time -= Time.deltaTime;
                blankCount += 1;
                // The blink is counted in frames, so at 60 fps the sprite toggles about every 0.17
                // s and slower at lower frame rates.
                if (blankCount == 10)
                {
                    catSR.enabled = !catSR.enabled;
                    blankCount = 0;
                }
            }
            else if (invincible2Time < 0)
            {//부활후 타이머 처리
                invincible2Time = 0;
                if (!catSR.enabled)
                {
                    catSR.enabled = true;
                }
            }


            UpdateSkillCoolTime();

            if (isWallRide)
            {
                //돌리고 있던 회전 초기화. 
                catSR.transform.rotation = new Quaternion(0, 0, 0, 0);
            }
            else
            {
                //속도가 0.2 이하면 정지 스프라이트로 전환.
                bool lowVelocity = false;
                if (isPowerJump)
                {
                    // Uses the normalized velocity, so this tests direction, not speed: velocity
                    // (3, 0.5) gives y ≈ 0.16, inside ±0.2, and shows the level sprite; zero
                    // velocity also counts as level.
                    lowVelocity = (-0.5f < catRB2D.velocity.normalized.y) && (catRB2D.velocity.normalized.y < 0.5f);
                }
                else
                {
                    lowVelocity = (-0.2f < catRB2D.velocity.normalized.y) && (catRB2D.velocity.normalized.y < 0.2f);
                }
                if (lowVelocity)
                {

                    catSR.sprite = jumpNormal;

                    // Reaching the level part of a super jump ends its power-jump state.
                    if (isPowerJump)
                    {
                        isPowerJump = false;
                        camMoveDistance = 0;
                    }
                }
                else if (catRB2D.velocity.y < 0)
                {
                    catSR.sprite = jumpDown;
                }
            }
        }
    }
    #endregion

    #region 캐릭터 교체
    /// <summary>
    /// 고양이 캐릭터 교체
    /// </summary>
    public void ChangeCatCharacter(string characterName)
    {
        //캐릭터 인덱스
        characterIndex = CharacterNameToIndex(characterName);

        //캐릭터 데이터 갱신
        UpdateCharacterData();
    }

    /// <summary>
    /// 고양이 캐릭터명을 캐릭터 인덱스로 변경
    /// </summary>
    protected int CharacterNameToIndex(string characterName)
    {
        //고양이 인덱스
        int index = 0;


        return index;
    }

    /// <summary>
    /// 캐릭터 데이터 갱신
    /// </summary>
    protected void UpdateCharacterData()
    {
    }
    #endregion

    #region 고양이 Y 높이 설정
    /// <summary>
    /// 고양이 Y 높이 설정
    /// </summary>
    public void SetDefaultCatPosY(float value)
    {
        defaultCatPosY = value;
    }
    #endregion

    #region 착지시
    /// <summary>
    /// Ground contact: stops sparks and the wall-ride and animation coroutines, zeroes velocity,
    /// restores two jumps and unblocks touch input.
    /// </summary>
    public void Landing()
    {
        catAnimator.enabled = true;

        if (weldingSparkLeft.isPlaying)
        {
            weldingSparkLeft.Stop();
        }

        if (weldingSparkRight.isPlaying)
        {
            weldingSparkRight.Stop();
        }
        slip = false;
        catAnimator.SetTrigger("setDefault");

        catRB2D.velocity = Vector2.zero;


        // Starting point for the 0.8-unit repeat check in CallHitWall.
        beforeWallHitPosition = transform.position;
        catSR.transform.rotation = new Quaternion(0, 0, 0, 0);

        isLanding = true;
        jumpCount = defaultJumpCount;
        isWallRide = false; //벽 라이드 방향 추출을 위함.

        if (catWallGrap != null)
        {
            StopCoroutine(catWallGrap);
        }


        if (delayedDisableAnimation != null)
        {
            StopCoroutine(delayedDisableAnimation);
        }

        // Undoes the touch block set when a wall slip begins.
        gameController.SetTouchBlock(false);
    }
    #endregion

    #region 점프
    /// <summary>
    /// 고양이 점프 처리
    /// </summary>
    public void JumpCat()
    {
        if (isWallRide)
        {//벽타고 있으면 다른 방향으로 벽점프
            WallJumpCat();
            if (weldingSparkLeft.isPlaying)
            {
                weldingSparkLeft.Stop();
            }
            if (weldingSparkRight.isPlaying)
            {
                weldingSparkRight.Stop();
            }
        }
        else
        {//바닥에 닿아있으면 추가 점프 처리
            if (jumpCount > 0)
            {//초기화
                ResetTallon();

                // Flipping here and restoring jumpCount before the decrement below leaves one jump
                // after this one, e.g. 2 becomes 1.
                if (airJumpFlag)
                {//에어점프 스킬 발동중이면 반대 방향으로 점프 설정
                    forcedirection = !forcedirection;
                    ResetAddForce(forcedirection);
                    jumpCount = defaultJumpCount; //연속 2회 점프 가능.
                }

                // A super jump needs an air jump (not the first from the ground), skill 0 owned
                // and charged, and a tap within 0.2 s of the previous jump's stamp.
                if (!isLanding && isSkillActive[0] && CheckSkillCoolTime(0) && CheckTouchTime())
                {
                    SuperJump(true);
                }
                else
                {
                    IngameSoundController.instance.PlayJumpcatSE();

                    if (isLanding)
                    {
                        gameController.CallJumpFX(true, forcedirection, transform.position);
                        isLanding = false;
                    }

                    //jumpforce를 이용한 캐릭터의 점프
                    jumpCount -= 1;

                    catRB2D.velocity = Vector2.zero;

                    if (catRB2D.isKinematic)
                    {
                        catRB2D.isKinematic = false;
                    }

                    // With jumpforce (0.3, 1) and powerMixValue 30 the impulse is (63, 210); in
                    // water (22.5) it is (47.25, 157.5).
                    catRB2D.AddForce(jumpforce * 7 * powerMixValue, ForceMode2D.Impulse);

                    catSR.sprite = jumpUp;

                    //점프 방향이 오른쪽인 경우 뒤집힌 점프스프라이트 제거
                    catSR.flipX = forcedirection;
                    powerJump = true; //파워점프 
                    // The jump that brings jumpCount to 0 plays the doubleJump animation for 0.3
                    // s; any other jump disables the animator.
                    if (jumpCount == 0)
                    {//두번째 점프 발판용으로 스프라이트 변경
                        if (delayedDisableAnimation != null)
                        {
                            StopCoroutine(delayedDisableAnimation);
                        }
                        catAnimator.enabled = true;
                        catAnimator.SetTrigger("doubleJump");
                        delayedDisableAnimation = StartCoroutine(DelayedDisableAnimation());
                    }
                    else
                    {
                        catAnimator.enabled = false;
                    }
                }

                // Stamped after both jump kinds, so a quick second tap is measured from the
                // previous jump.
                beforeJumpTime = (DateTime.Now.Second * 100) + (int)Mathf.Floor(DateTime.Now.Millisecond * 0.1f);
            }
            // Runs even when no jumps remain, tilting the sprite toward the current horizontal
            // motion.
            JumpRotate();
        }
    }

    /// <summary>
    /// Same impulse, sprite and animation handling as JumpCat's normal jump, but with no sound,
    /// effect, time stamp or jumpCount change.
    /// </summary>
    public void JumpAction()
    {
        catRB2D.velocity = Vector2.zero;

        if (catRB2D.isKinematic)
        {
            catRB2D.isKinematic = false;
        }

        catRB2D.AddForce(jumpforce * 7 * powerMixValue, ForceMode2D.Impulse);

        catSR.sprite = jumpUp;

        //점프 방향이 오른쪽인 경우 뒤집힌 점프스프라이트 제거
        catSR.flipX = forcedirection;
        powerJump = true; //파워점프 
        if (jumpCount == 0)
        {//두번째 점프 발판용으로 스프라이트 변경
            if (delayedDisableAnimation != null)
            {
                StopCoroutine(delayedDisableAnimation);
            }
            catAnimator.enabled = true;
            catAnimator.SetTrigger("doubleJump");
            delayedDisableAnimation = StartCoroutine(DelayedDisableAnimation());
        }
        else
        {
            catAnimator.enabled = false;
        }
    }


    /// <summary>
    /// Tilts the sprite 10° by the sign of the horizontal velocity; zero x counts as rightward.
    /// </summary>
    protected void JumpRotate()
    {
        float rotate;
        if (catRB2D.velocity.x < 0)
        {
            rotate = -10f;
        }
        else
        {
            rotate = 10f;
        }
        Quaternion target = Quaternion.Euler(0, 0, rotate);
        catSR.transform.rotation = target;
    }


    /// <summary>
    /// 점프 방향 초기화
    /// </summary>
    protected void ResetAddForce(bool rightOrLeft)
    {
        // true means right; the 0.3 sideways part against 1 upward gives a steep jump.
        if (rightOrLeft) jumpforce = new Vector2(0.3f, 1);
        else jumpforce = new Vector2(-0.3f, 1);
    }


    /// <summary>
    /// 벽타기 고양이 점프 처리
    /// </summary>
    protected void WallJumpCat()
    {
        if (isGrap)
        {
            SendMessage("BreakConnectJoint");
            Debug.Log("grapBreak");
            isGrap = false;
        }


        // CatWallRideAnimation makes the body kinematic while sticking; a kinematic body ignores
        // AddForce, so it is released first.
        if (catRB2D.isKinematic)
        {
            catRB2D.isKinematic = false;
        }

        catRB2D.velocity = Vector2.zero;

        ResetTallon();

        //레프트 라이트 벽이 무빙은 반대방향 유지
        if (!forcedirection)
        {
            refrectForce = new Vector2(-1, 1);
        }
        else
        {
            refrectForce = new Vector2(1, 1);
        }

        // Clearing this sends the next tap to the air-jump path.
        isWallRide = false; //벽 라이드 방향 추출을 위함.

        catRB2D.AddForce(refrectForce * 4 * powerMixValue, ForceMode2D.Impulse);
        
        catSR.flipX = forcedirection;
        catSR.sprite = jumpUp;
        gameController.CallJumpFX(false, forcedirection, transform.position);

        if (catAnimator.enabled)
        {
            catAnimator.enabled = false;
        }

        beforeWallHitPosition = transform.position;
        IngameSoundController.instance.PlayJumpcatSE();

        // Stopping the wall-ride coroutine keeps it from later setting slip and blocking touch
        // after the cat has left.
        if (catWallGrap != null)
        {
            StopCoroutine(catWallGrap);
        }
    }
    /// <summary>
    /// Lets the doubleJump animation play for 0.3 s, then disables the animator and clears the
    /// handle.
    /// </summary>
    private IEnumerator DelayedDisableAnimation()
    {
        yield return new WaitForSeconds(0.3f);

        catAnimator.enabled = false;
        delayedDisableAnimation = null;
    }
    #endregion


    #region 보호막 이펙트
    protected void ShildDisplay()
    {
    }

    #endregion

    #region 점프업 상승
    /// <summary>
    /// Fixed upward impulse of 100, not scaled by powerMixValue or jumpforce.
    /// </summary>
    public void JumpUp()
    {
        catRB2D.velocity = Vector2.zero;
        catRB2D.AddForce(Vector2.up * 100, ForceMode2D.Impulse);
    }
    #endregion

    #region 스킬 쿨타임 체크
    private bool CheckSkillCoolTime(int skillIndex)
    {
        // True only when the skill has charged to its limit; UpdateSkillCoolTime clamps at that
        // limit, so equality marks ready.
        return (skillCoolTime[skillIndex] >= maxSkillCoolTime[skillIndex]) ? true : false;
    }
    #endregion

    #region 점프 탭 시간 체크
    private bool CheckTouchTime()
    {
        bool checkTime = false;

        // Same encoding as beforeJumpTime; the branch below adds 6000 across a minute boundary,
        // e.g. stamp 5995 and now 10 give 10 + 6000 − 5995 = 15, within the 20 (0.2 s) window.
        int nowTime = (DateTime.Now.Second * 100) + (int)Mathf.Floor(DateTime.Now.Millisecond * 0.1f);

        if (nowTime >= beforeJumpTime)
        {
            checkTime = (nowTime - beforeJumpTime <= 20) ? true : false;
        }
        else
        {
            checkTime = (nowTime + 6000 - beforeJumpTime <= 20) ? true : false;
        }

        return checkTime;
    }
    #endregion

    #region 벽 체크
    /// <summary>
    /// 부딪힌 벽 판단
    /// </summary>
    public void CallHitWall(int type)
    {
        if (isGamePlay)
        {
            // Example: touching the right wall again after sliding 0.5 units is ignored; touching
            // the left wall after the right one is handled at any distance.
            if ((beforeWallHitTagType != type) || (Vector2.Distance(beforeWallHitPosition, transform.position) > 0.8f))
            {
                //0:notHit, 1:rightWall, 2:leftWall, 3:topRoof, 4:moveWall
                sidewallHitCheck += 1;

                bool rightOrLeft = false;

                if (type == 1 || type == 2 || type == 4)
                {//벽고양이 오른쪽 + 벽 || 벽고양이 왼쪽 + 벽 || 벽고양이+무빙 벽
                    catRB2D.velocity = Vector2.zero;
                    isWallRide = true;
                    if (isPowerJump)
                    {
                        isPowerJump = false;
                        camMoveDistance = 0;
                    }
                    // Moving walls only flip direction and show the hang sprite; no wall-ride
                    // timer starts, and the repeat-check point is not updated.
                    if (type == 4)
                    {//무빙 벽일 때
                     //현재 방향 반대로 변경
                        forcedirection = !forcedirection;
                        ResetAddForce(forcedirection);
                        jumpCount = defaultJumpCount;
                        Debug.Log("move wall grap - gameController");
                        isGrap = true;
                        catSR.sprite = hangOn;
                    }
                    else
                    {
                        //1번 벽과 2번 벽 구분 처리
                        if (type == 1)
                        {
                            rightOrLeft = true;
                        }
                        forcedirection = !rightOrLeft;
                        ResetAddForce(forcedirection);
                        jumpCount = defaultJumpCount; //초기화
                        if (delayedDisableAnimation != null)
                        {
                            StopCoroutine(delayedDisableAnimation);
                        }
                        catAnimator.SetTrigger("slip");
                        catAnimator.enabled = true;
                        catWallGrap = StartCoroutine(CatWallRideAnimation());
                        beforeWallHitPosition = transform.position;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 벽에 멈추면 실행하는 코루틴
    /// </summary>
    IEnumerator CatWallRideAnimation() //catWallRide
    {

        //snag 상태가 점프키를 누르면 벽점프
        catRB2D.isKinematic = true; //타고 있는 상태
        yield return new WaitForSeconds(0.6f);
        catRB2D.isKinematic = false;

        if (isSkillActive[1] && CheckSkillCoolTime(1))
        {
            catRB2D.gravityScale = 0.8f;
            yield return new WaitForSeconds(0.8f);
        }
        else
        {
            yield return new WaitForSeconds(0.8f);
        }

        if (isSkillActive[1] && CheckSkillCoolTime(1))
        {
            PowerGrap();
        }
        else
        {
            // slip makes both collision handlers skip all tag cases, and touch stays blocked until
            // Landing or ReviveJump clears it.
            slip = true;
            gameController.SetTouchBlock(true);

            if (isSkillActive[1])
            {
                // Restores normal gravity when skill 1 is owned but not charged.
                ResetTallon();
            }
        }
    }
    #endregion

    #region 캐릭터를 물리 연산의 대상으로 지정
    /// <summary>
    /// 캐릭터를 물리 연산의 대상으로 지정
    /// </summary>
    public void SetCatSimulated(bool Type)
    {
        catRB2D.simulated = Type;
    }
    #endregion

    #region 게임 플레이 여부 설정
    public void SetGamePlayFlag(bool Type)
    {
        isGamePlay = Type;
    }

    #endregion
    /// <summary>
    /// 일반 충돌체 도착시 실행 함수
    /// </summary>
    protected void OnCollisionEnter2D(Collision2D collision)
    {
        if (!slip)
        {
            switch (collision.gameObject.tag)
            {
                case "rightWall":
                    CallHitWall(1); //우측벽
                    beforeWallHitTagType = 1;
                    // Casting to Vector2 and back drops the position's z to 0.
                    transform.position = (Vector2)transform.position;
                    break;

                case "leftWall":
                    CallHitWall(2); //좌측벽
                    beforeWallHitTagType = 2;
                    transform.position = (Vector2)transform.position;
                    break;

                // LongCat bounces the cat the other way at once, using the wall-jump push without
                // a wall ride; type 0 lets the next wall hit of any type be handled.
                case "LongCat":
                    jumpCount = defaultJumpCount; //초기화
                    forcedirection = !forcedirection;
                    ResetAddForce(forcedirection);

                    WallJumpCat(); //벽점프와 같은 계산 
                    beforeWallHitTagType = 0;
                    longCatHitCheck += 1;
                    break;
                case "HairBall":     //고양이 털뭉치에 닿았을 때
                    // LiveCheck may spend invincibility or the resurrection skill; on survival the
                    // hairball's collider is turned off.
                    if (LiveCheck())
                    {
                        IngameSoundController.instance.PlayHitSE();
                        collision.gameObject.SendMessage("InactiveCollider");
                    }
                    else
                    {
                        IngameSoundController.instance.PlayHitSE();
                        PlayCatFallAnimation();
                    }
                    break;

                case "HeartBall":
                    HeartBallEffect.Play();
                    IngameSoundController.instance.PlayFoodEatSE();
                    collision.gameObject.SendMessage("RemoveSelf");
                    gameController.AddHeart();
                    break;

                default:
                    break;
            }
        }

        //땅에 있는 효과음 처리를 위해 건드림.
        if (collision.gameObject.name == "ground")
        {
            // Landing runs only when the contact's relative velocity y is not negative.
            if (collision.relativeVelocity.y >= 0.0f)
            {
                Landing();
            }
        }
    }


    /// <summary>
    /// Handles pickups and hazards that are triggers, while not slipping; the DeadLine check runs
    /// even during a slip.
    /// </summary>
    protected void OnTriggerEnter2D(Collider2D collision)
    {
        if (!slip)
        {
            switch (collision.gameObject.tag)
            {
                case "HeartBall":
                    IngameSoundController.instance.PlayFoodEatSE();
                    collision.gameObject.SendMessage("RemoveSelf");
                    gameController.AddHeart();
                    break;

                case "HeroineCat": //하트뽕 전용아이템 상호작용.
                    gameController.HappyEnd();
                    break;

                case "silvervine": //벽고양이 - 은빛 나무 열매 상호작용
                    SuperMode();
                    collision.gameObject.SendMessage("CallUseAction");
                    IngameSoundController.instance.PlayFoodEatSE();
                    break;

                case "catFood":

                    // With skill 4 ready, one food pickup gives 5 and restarts the 300 s charge.
                    if (isSkillActive[4] && CheckSkillCoolTime(4))
                    {
                        CatfoodRich(1);
                    }
                    else
                    {
                        gameController.AddCatFood(1);
                    }
                    collision.gameObject.SendMessage("CallUseAction");
                    IngameSoundController.instance.PlayFoodEatSE();
                    break;

                case "portalWindow":
                    gameController.UsePortal(collision.transform.position);
                    // Passing a portal restores two jumps; savePortalWindow passes -1 and leaves
                    // jumpCount alone.
                    jumpCount = defaultJumpCount;
                    IngameSoundController.instance.PlayWindowsInsideSE();
                    break;

                case "savePortalWindow":
                    gameController.UsePortal(collision.transform.position, -1);
                    IngameSoundController.instance.PlayWindowsInsideSE();
                    break;

                case "windowDog":
                    // The attack message is sent before LiveCheck, so the dog reacts whether or
                    // not the cat survives.
                    collision.gameObject.SendMessage("CallAttackAction", this);
                    if (LiveCheck())
                    {
                    }
                    else
                    {
                        PlayCatFallAnimation();
                    }
                    break;

                case "Shock":
                    if (LiveCheck())
                    {
                        IngameSoundController.instance.PlayHitSE();
                    }
                    else
                    {
                        IngameSoundController.instance.PlayHitSE();
                        PlayCatFallAnimation();
                    }
                    break;

                case "Cactus":
                    if (LiveCheck())
                    {
                        IngameSoundController.instance.PlayHitSE();
                    }
                    else
                    {
                        IngameSoundController.instance.PlayHitSE();
                        PlayCatFallAnimation();
                    }
                    break;

                case "enemy":
                    if (LiveCheck())
                    {
                        IngameSoundController.instance.PlayHitSE();
                    }
                    else
                    {
                        IngameSoundController.instance.PlayHitSE();
                        PlayCatFallAnimation();
                    }
                    break;

                case "goodFish":
                    if (isSkillActive[4] && CheckSkillCoolTime(4))
                    {
                        CatfoodRich(1);
                    }
                    else
                    {
                        gameController.AddCatFood(1);
                    }
                    collision.gameObject.SendMessage("CallUseAction");
                    IngameSoundController.instance.PlayFoodEatSE();
                    break;

                case "badFish":
                    if (LiveCheck())
                    {
                        IngameSoundController.instance.PlayHitSE();
                    }
                    else
                    {
                        IngameSoundController.instance.PlayHitSE();
                        PlayCatFallAnimation();
                    }
                    break;

                case "BossDrop":
                    if (LiveCheck())
                    {
                        IngameSoundController.instance.PlayHitSE();
                    }
                    else
                    {
                        IngameSoundController.instance.PlayHitSE();
                        PlayCatFallAnimation();
                    }
                    break;

                default:
                    break;
            }
        }

        // Ignored during the 1.5 s after ReviveJump, which places the cat 15.5 units below the
        // camera.
        if (collision.gameObject.name == "DeadLine" && invincible2Time <= 0)
        {
            DeadLineCross();
        }
    }

    private void DeadLineCross()
    {
        // The Player layer check stops a cat already switched to DeadPlayer by
        // PlayCatFallAnimation from reviving; otherwise skill 3, if ready, shakes the camera for 2
        // s and then calls ReviveJump.
        if (this.gameObject.layer == LayerMask.NameToLayer("Player") && isSkillActive[3] && CheckSkillCoolTime(3))
        {
            IngameSoundController.instance.PlayHitSE();
            MainController.instance.CameraShakeCall2(2f, ReviveJump);
        }
        else
        {
            GameOver(false, true);
        }
    }

    protected void CatReady()
    {
        myFixedJoint2D.enabled = false;
        beforeWallHitPosition = transform.position;
    }


    #region Util
    public void BreakConnectJoint()
    {
        // beforeGrapObject is cleared 0.2 s later, not at once, while the joint is detached
        // immediately.
        Invoke("ResetBeforeGrapObject", 0.2f);
        myFixedJoint2D.autoConfigureConnectedAnchor = true;
        myFixedJoint2D.connectedBody = null;
        myFixedJoint2D.enabled = false;
    }

    protected void ResetBeforeGrapObject()
    {
        beforeGrapObject = null;
    }
    #endregion

    protected void ReleseAirJumpFlag()
    {
        // Hides the text only; airJumpFlag itself is cleared in CatInit.
        airJumpText.SetActive(false);
    }


    #region 사용할 함수
    /// <summary>
    /// 고양이 Y 높이 설정
    /// </summary>
    public float GetDefaultCatPosY()
    {
        return defaultCatPosY;
    }
    public void GameOver()
    {
        // Immediate game over with no hit effect.
        GameOver(false, false);
    }
    private void GameOver(bool showEffect, bool isDelay)
    {
        if (showEffect)
        {
            hitEffect.SetActive(true);
        }
        gameController.GameOver(isDelay);  //패배 체크를 통한 게임 오버.
    }
    #endregion

    #region 무적 함수
    private enum HitObject
    {
        /// <summary>
        /// Values 0–4 match the type codes CallHitWall takes.
        /// </summary>
        notHit, rightWall, leftWall, topRoof, moveWall
    }

    /// <summary>
    /// Starts a full 10 s of invincibility and shows the super-cat effects.
    /// </summary>
    public void SuperMode()
    {
        //무적 상태
        invincibleTime = maxInvincibleTime;
        SuperModeEffect(true);
    }

    /// <summary>
    /// Invoked by SuperModeEffect 6.7 s after it runs (10 − 3.3), i.e. 3.3 s before the default
    /// invincibility ends.
    /// </summary>
    private void SetShildBlank()
    {
        superCatEffect3Ani.ResetTrigger("Return");
        superCatEffect3Ani.SetTrigger("StartBlank");
    }

    private void SuperModeEffect(bool active)
    {
        superCatEffect2.SetActive(active);
        superCatEffect3.SetActive(active);
        // Disabling and re-enabling the animator restarts it, then Return resets the shield
        // animation; any pending blink is cancelled and rescheduled.
        superCatEffect3Ani.enabled = false;
        superCatEffect3SR.enabled = true;
        superCatEffect3Ani.enabled = true;
        superCatEffect3Ani.SetTrigger("Return");
        CancelInvoke("SetShildBlank");
        Invoke("SetShildBlank", maxInvincibleTime - 3.3f);
    }
    #endregion

    #region 무적 함수 UI 갱신
    /// <summary>
    /// Sends the remaining fraction, e.g. 2.5 s of 10 gives 0.25.
    /// </summary>
    private void RefreshInvincibleTimeUI()
    {
        //슈퍼 고양이 타이머 처리
        gameController.RefreshSuperCatTimer(invincibleTime / maxInvincibleTime);
    }
    #endregion

    #region 스킬 쿨 타임 UI 갱신
    /// <summary>
    /// Sends the charge fraction, e.g. skill 4 at 150 s of 300 gives 0.5.
    /// </summary>
    private void RefreshSkillCoolTimeUI(int skillIndex)
    {
        //스킬 쿨타임 처리
        gameController.RefreshSkillCoolTimer(skillIndex, skillCoolTime[skillIndex] / maxSkillCoolTime[skillIndex]);
    }
    #endregion

    #region 살아 있는지 체크
    /// <summary>
    /// Returns whether a hit is survived. Invincibility is checked first so the resurrection skill
    /// is spent only when nothing else saves the cat.
    /// </summary>
    private bool LiveCheck()
    {
        bool isAlive = false;

        //무적 상태인지 체크
        if (invincibleTime > 0 || invincible2Time > 0) isAlive = true;

        //부활 스킬을 사용해도 살고
        if (isAlive == false && isSkillActive[2] && CheckSkillCoolTime(2))
        {
            Resurrection();
            isAlive = true;
        }

        return isAlive;
    }
    #endregion

    /// <summary>
    /// 고양이의 위치 얻기
    /// </summary>
    public Vector3 GetCatPosition() { return transform.position; }
    /// <summary>
    /// 고양이의 위치 설정
    /// </summary>
    public void SetCatPosition(Vector3 positionValue) { transform.position = positionValue; }


    /// <summary>
    /// The hit object being to the right (isRight) knocks the cat left and down, (-6, -2);
    /// otherwise (6, -2).
    /// </summary>
    public Vector2 GetDeadDownVector(bool isRight)
    {
        //방향에 따라 튕겨나가는 벡터값 반환
        return new Vector2((isRight) ? -6 : 6, -2);
    }

    public Vector2 GetDeadDownVector(Transform hitObject)
    {
        // Equal x counts as the object being to the right.
        bool isRight = (transform.position.x <= hitObject.position.x) ? true : false;

        //방향에 따라 튕겨나가는 벡터값 반환
        return GetDeadDownVector(isRight);
    }



    /// <summary>
    /// Cycles the sprite color white, yellow, black every 0.1 s, slowing to 0.2 s once 1.6 s or
    /// less of invincibility remains; it loops until stopped.
    /// </summary>
    IEnumerator InvincibleAction()
    {
        while (true)
        {
            catSR.color = invincibleColor[nextColorIndex];

            nextColorIndex += 1;
            if (nextColorIndex >= invincibleColor.Length)
            {
                nextColorIndex -= invincibleColor.Length;
            }

            if (invincibleTime > 1.6f)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.2f);
            }
        }
    }


    #region 물 상호작용
    /// <summary>
    /// 물 이펙트 활성/비활성화
    /// </summary>
    /// <param name="active">활성/비활성화</param>
    public void WaterEffectActive(bool active)
    {
        inWater = active;

        //거품 파티클 활성/비활성화
        inWaterBreedEffect.SetActive(inWater);
        //점프 힘 조절
        if (active)
        {
            powerMixValue = defaultPowerMixValue * 0.75f;
            catRB2D.gravityScale = defaultGravity * 0.5f;
        }
        else
        {
            powerMixValue = defaultPowerMixValue;
            catRB2D.gravityScale = defaultGravity;
        }
    }

    /// <summary>
    /// 공중에 잔상 효과에 의한 중력 조절
    /// </summary>
    public void ResetTallon()
    {
        if (isSkillActive[1])
        {
            if (inWater)
            {
                catRB2D.gravityScale = defaultGravity * 0.5f;
            }
            else
            {
                catRB2D.gravityScale = defaultGravity;
            }

        }
    }

    /// <summary>
    /// 퍼펙트 타임 결과 점프 모드
    /// </summary>
    public void SuperJump(bool useSkill = true)
    {
        if (useSkill)
        {
            skillCoolTime[0] = 0;
        }
        ResetTallon();

        if (catRB2D.isKinematic)
        {
            catRB2D.isKinematic = false;
        }

        catRB2D.velocity = Vector2.zero;
        // The super jump adds 0.1 sideways in the jump's direction and 0.6 up; e.g. to the right,
        // (0.4, 1.6) × 7 × 30 = (84, 336), and to the left (-0.4, 1.6).
        catRB2D.AddForce((jumpforce + new Vector2(jumpforce.x > 0 ? 0.1f : -0.1f, 0.6f)) * 7 * powerMixValue, ForceMode2D.Impulse);

        powerJump = false;
        isPowerJump = true;
        // Uses up every air jump, so only a landing, wall or portal restores them.
        jumpCount = 0;

        catSR.sprite = jumpUp;

        if (delayedDisableAnimation != null)
        {
            StopCoroutine(delayedDisableAnimation);
        }
        catAnimator.enabled = true;
        catAnimator.SetTrigger("doubleJump");
        delayedDisableAnimation = StartCoroutine(DelayedDisableAnimation());
    }

    /// <summary>
    /// 벽에서 멈추면 다시 파워그랩
    /// </summary>
    void PowerGrap()
    {
        skillCoolTime[1] = 0;
    }
    #endregion

    #region 부활
    /// <summary>
    /// 부활 체크
    /// </summary>
    void Resurrection()
    {
        skillCoolTime[2] = 0;
        gameController.CallDeadFx(transform.position);
        IngameSoundController.instance.PlayHitSE();
    }
    #endregion


    /// <summary>
    /// 스킬 - 부활 점프
    /// </summary>
    void ReviveJump()
    {
        skillCoolTime[3] = 0f;
        invincible2Time = 1.5f;

        int index = gameController.GetRoomIndex();

        // x is the room index times -30, e.g. room 2 gives x = -60; y is 15.5 below the camera
        // container.
        transform.position = new Vector3(index * -30, gameController.mainCameraContainer.transform.position.y - 15.5f);
        IngameSoundController.instance.PlayJumpcatSE();
        slip = false;
        if (catWallGrap != null)
        {
            StopCoroutine(catWallGrap);
        }

        gameController.SetTouchBlock(false);

        catSR.flipX = forcedirection;
        SuperJump(false);
        // Set after SuperJump, which zeroes jumpCount, so the revived cat has two jumps again.
        jumpCount = defaultJumpCount;
    }
    #region 간식 부자
    private void CatfoodRich(int catfoodCount)
    {
        // Gives five times the count, e.g. 1 becomes 5, and restarts skill 4's charge.
        gameController.AddCatFood(catfoodCount * 5);
        skillCoolTime[4] = 0f;
        catFoodPop.Play();
    }
    #endregion

    #region 츄르 먹고 화염 폭주
    /// <summary>
    /// Death sequence: the cat pops up at 0.5 × powerMixValue (15 normally), moves to the
    /// DeadPlayer layer, stops play and input, and plays the hit animation.
    /// </summary>
    protected void PlayCatFallAnimation()
    {
        catRB2D.isKinematic = false;
        catRB2D.velocity = Vector2.up * 0.5f * powerMixValue;

        ResetTallon();

        if (delayedDisableAnimation != null)
        {
            StopCoroutine(delayedDisableAnimation);
        }

        gameController.CallDeadFx(transform.position);

        catSR.transform.rotation = new Quaternion(0, 0, 0, 0);
        // The layer change also keeps DeadLineCross from offering a revive.
        gameObject.layer = LayerMask.NameToLayer("DeadPlayer");

        isGamePlay = false;
        gameController.SetTouchBlock(true);
        gameController.SetGamePlay(isGamePlay);

        jumpCount = 0;
        invincible2Time = 0;

        if (catAnimator.enabled == false)
        {
            catAnimator.enabled = true;
        }

        catAnimator.SetTrigger("hit");
    }

    /// <summary>
    /// Ends invincibility at once and hides its effects.
    /// </summary>
    public void StopInvincible()
    {
        invincibleTime = 0;
        RefreshInvincibleTimeUI();
        SuperModeEffect(false);
    }

    #endregion
    #region HitCheck
    /// <summary>
    /// 벽 체크 완료 전까지만 집계.
    /// </summary>
    public void ResetHitCheck(int type)
    {
        // Type 0 clears the side-wall count and type 1 the LongCat count; other values change
        // nothing.
        switch (type)
        {
            case 0:
                sidewallHitCheck = 0;
                break;
            case 1:
                longCatHitCheck = 0;
                break;
        }
    }

    /// <summary>
    /// Returns 0 for any type other than 0 or 1.
    /// </summary>
    public int GetHitCheck(int type)
    {
        int hitCheck = 0;

        switch (type)
        {
            case 0:
                hitCheck = sidewallHitCheck;
                break;
            case 1:
                hitCheck = longCatHitCheck;
                break;
        }

        return hitCheck;
    }
    #endregion
    #region 미사용 함수
    private void ResetSkillIcon()
    {
    }

    /// <summary>
    /// Charges only owned skills by the frame time and clamps at the limit, e.g. 9.99 + 0.016
    /// becomes 10 for a 10 s skill. Skill 4's charge is saved to UnDeadCode every frame it changes,
    /// which CatInit reads back.
    /// </summary>
    private void UpdateSkillCoolTime()
    {
        for (int i = 0; i < 5; i++)
        {
            if (isSkillActive[i])
            {
                if (skillCoolTime[i] < maxSkillCoolTime[i])
                {
                    skillCoolTime[i] += Time.deltaTime;
                    RefreshSkillCoolTimeUI(i);
                    if (i == 4)
                    {
                        UnDeadCode.instance.SetCatfoodX5CoolTime(skillCoolTime[4]);
                    }
                }

                if (skillCoolTime[i] >= maxSkillCoolTime[i])
                {
                    skillCoolTime[i] = maxSkillCoolTime[i];
                    RefreshSkillCoolTimeUI(i);
                    if (i == 4)
                    {
                        UnDeadCode.instance.SetCatfoodX5CoolTime(skillCoolTime[4]);
                    }
                }
            }
        }
    }

    public int GetCatIndex() { return thisIndex; }

    #endregion
}
