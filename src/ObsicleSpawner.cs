/*
 * Builds rows of obstacles, one per Make call, and returns them to their pools once they fall
 * below a removal marker. For each of seven positions a weighted roll picks a type, which becomes
 * empty if its placement kind does not fit that position. Duplicates and clashes with the previous
 * row are then cleared, and the surviving marks become objects taken from objectPools. Marks are
 * kept in a ten-row ring buffer indexed by makeIndex % 10. Start must run before Make, because it
 * sizes the per-type arrays from obsicleItemCount and builds the pool-name map that Remove uses.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObsicleSpawner : SpawnObjectV2
{
    /// <summary>
    /// Spawner whose object, looked up by the height of a placed mark 6 or 7, has its WindowRight
    /// or WindowLeft child hidden; see MakeAfterAction.
    /// </summary>
    public SpawnObjectV2 WallMaker;

    /// <summary>
    /// Positions per row: 0 and 5 are the side columns at x -9 and 9, 1 to 4 are the inner columns,
    /// and 6 is the extra slot at x 0 that only Unrelated types can take.
    /// </summary>
    private static int obsiclePositionCount = 7;

    //미리만들 줄 번호
    protected int makeMarkIndex;

    //생성 확률
    protected int[] obsicleSpawnFrequencyData;

    //생성 타입 구조
    protected ObsicleMakeType[] obsicleSpawnType;

    /// <summary>
    /// Sum of all weights. GetRandomSpawnType rolls below it, so it must be rebuilt after every
    /// weight change, as both SetHardMode overloads do.
    /// </summary>
    protected int allSumObsicleSpawnFrequency = 0;

    /// <summary>
    /// Make fills only rows whose makeIndex is above firstMakeIndex + minimumIndex.
    /// </summary>
    private int firstMakeIndex = 0;

    public Text[] obsicleSpawnFrequencyText;
    public Text[] realobsicleSpawnFrequencyText;
    /// <summary>
    /// Per-type count of GetSpawnType results, including rolls turned into 0, which
    /// UpdateNowFrequency shows as percentages.
    /// </summary>
    private int[] realobsicleSpawnFrequencyData;

    //x 위치 지정
    protected float[] xPositionSet = new float[obsiclePositionCount];

    /// <summary>
    /// The pool for mark m sits at index m - 1, so there must be an entry for every mark that can
    /// be rolled.
    /// </summary>
    public Transform[] objectPools = new Transform[3];
    //마커
    public Transform[] markers = new Transform[obsiclePositionCount];
    //만들 장애물 기록
    protected int[,] makeMarkArray = new int[10, obsiclePositionCount];
    //y값 계산 보조
    private float addYpositionValue = 1f;

	//yPos 보정치
	protected float[] yPosAddValue;

	public bool useFrequency;
	public Transform textParent;

	/*--------------------------------- 하드모드 ---------------------------------*/

	//장애물 타입 갯수
	protected int obsicleItemCount = 15;

    /// <summary>
    /// Number of rows after firstMakeIndex that stay empty. With firstMakeIndex 10 and this value
    /// at 4, the first filled row is makeIndex 15.
    /// </summary>
    protected int minimumIndex = 4;

    //매핑
    private Dictionary<string, int> myDic = new Dictionary<string, int>();

	public GameObject saveRoomPortal;
	/// <summary>
	/// lastMakeHeight must exceed saveRoomIndex * saveRoomHeight before a save room is made; only
	/// AddSaveRoomIndex and ResetSaveRoomIndex change this value.
	/// </summary>
	private int saveRoomIndex = 1;
	private int saveRoomHeight = 500;
    /// <summary>
    /// While this is true the save-room check is skipped; Make clears it after the first row it
    /// fills.
    /// </summary>
    public bool specialSaveRoom;
    /// <summary>
    /// With useLastIndex set, rows past maxIndex - lastIndexBuffer are never built.
    /// </summary>
    protected int lastIndexBuffer = 5;

    public bool isInfinity;

    /// <summary>
    /// When true, a type rolled again in the same row competes with its earlier copy; see
    /// MakeSpawnList.
    /// </summary>
    protected bool checkSameIndex = true;

    /// <summary>
    /// When useFrequency and textParent are set, binds one Info, Value and Value (1) text per type
    /// from children named infoValueSet (i), where i is the type number.
    /// </summary>
    protected void Start()
    {
        base.Start();
		if (useFrequency && textParent != null)
		{
			obsicleSpawnFrequencyText = new Text[obsicleItemCount];
			realobsicleSpawnFrequencyText = new Text[obsicleItemCount];
			string[] infoText = new string[obsicleItemCount];
			infoText[0] = "장애물0: 안 나올 확률";
			infoText[1] = "장애물1: 긴고양이";
			infoText[2] = "장애물2: 헤어볼";
			infoText[3] = "장애물3: 개다래나무";
			infoText[4] = "장애물4: 캣푸드";
			infoText[5] = "장애물5: 포탈";
			infoText[6] = "장애물6: 창문개 오른쪽";
			infoText[7] = "장애물7: 창문개 왼쪽";
			infoText[8] = "장애물8: 전기선 오른쪽";
			infoText[9] = "장애물9: 전기선 왼쪽";
			infoText[10] = "장애물10: 선인장";
			infoText[11] = "장애물11: 떨어지는 선인장";
			infoText[12] = "장애물12: 페이크 고양이";
			infoText[13] = "장애물13: 점프 고양이 왼쪽";
			infoText[14] = "장애물14: 점프 고양이 오른쪽";
			for (int i = 0; i < obsicleItemCount; i++)
			{
				var objValueText = textParent.Find("infoValueSet (" + i.ToString() + ")");
				objValueText.Find("Info").GetComponent<Text>().text = infoText[i];
				obsicleSpawnFrequencyText[i] = objValueText.Find("Value").GetComponent<Text>();
				realobsicleSpawnFrequencyText[i] = objValueText.Find("Value (1)").GetComponent<Text>();
			}
		}
        // These arrays are sized by obsicleItemCount, so a subclass must set that value before
        // calling this method; every per-type lookup indexes them by mark.
        obsicleSpawnFrequencyData = new int[obsicleItemCount];
		obsicleSpawnType = new ObsicleMakeType[obsicleItemCount];
        allSumObsicleSpawnFrequency = 0;
		realobsicleSpawnFrequencyData = new int[obsicleItemCount];
		yPosAddValue = new float[obsicleItemCount];
		//x 위치 지정
		xPositionSet[0] = -9f;
        xPositionSet[1] = -5.55f;
        xPositionSet[2] = -1.85f;
        xPositionSet[3] = 1.85f;
        xPositionSet[4] = 5.55f;
        xPositionSet[5] = 9;

        //빈칸
        xPositionSet[6] = 0;

        for (int i = 0; i < markers.Length; i++)
        {
            markers[i].gameObject.SetActive(markerDisplay);
        }
        //비율 확률 정의
        ProbabilityDefinition();
        //전체확률갯수 계산
        // Counted afresh, since ProbabilityDefinition may already have added the weights (an
        // override need not).
        allSumObsicleSpawnFrequency = 0;
        for (int i = 0; i < obsicleSpawnFrequencyData.Length; i++)
        {
            allSumObsicleSpawnFrequency += obsicleSpawnFrequencyData[i];
        }
        //매핑 추가
        for (int i = 0; i < objectPools.Length; i++)
        {
            // Maps each pool's object name to its index so Remove can send an object back by name;
            // Dictionary.Add throws if two pools share a name.
            myDic.Add(objectPools[i].name, i);
        }

		if(saveRoomPortal != null)
			saveRoomPortal.SetActive(false);
    }

    /// <summary>
    /// Sets the default weight, placement kind and height offset for each type. With these weights
    /// the sum is 1136, so type 0 (empty) wins about 53% of rolls and type 1 about 8.8%. Offsets 11
    /// to 14 keep the array default of 0.
    /// </summary>
    protected virtual void ProbabilityDefinition()
    {
		obsicleSpawnFrequencyData[0] = 600;		//평소 확률
        obsicleSpawnFrequencyData[1] = 100;     //긴고양이
        obsicleSpawnFrequencyData[2] = 50;      //헤어볼
		obsicleSpawnFrequencyData[3] = 6;       //개다래나무
		obsicleSpawnFrequencyData[4] = 80;      //캣푸드
        obsicleSpawnFrequencyData[5] = 10;      //포탈
		obsicleSpawnFrequencyData[6] = 60;      //창문개 오른쪽
        obsicleSpawnFrequencyData[7] = 60;      //창문개 왼쪽
        obsicleSpawnFrequencyData[8] = 60;      //전기선 오른쪽
        obsicleSpawnFrequencyData[9] = 60;      //전기선 왼쪽
        obsicleSpawnFrequencyData[10] = 50;     //선인장
        obsicleSpawnFrequencyData[11] = 0;      //떨어지는 선인장
        obsicleSpawnFrequencyData[12] = 0;      //페이크 고양이
        obsicleSpawnFrequencyData[13] = 0;      //점프하는 고양이 왼쪽
        obsicleSpawnFrequencyData[14] = 0;      //점프하는 고양이 오른쪽

        //0 평소 설치 형식 - 어디던지
        //장애물 스포너
        //전체 개수. 날림대 위치: 0 AND 5
        obsicleSpawnType[0] = ObsicleMakeType.BG;		//평소 확률
        obsicleSpawnType[1] = ObsicleMakeType.BG;       //긴고양이
        obsicleSpawnType[2] = ObsicleMakeType.BG;       //헤어볼
		obsicleSpawnType[3] = ObsicleMakeType.BG;       //개다래나무
		obsicleSpawnType[4] = ObsicleMakeType.BG;       //캣푸드
		obsicleSpawnType[5] = ObsicleMakeType.BG;       //포탈
		obsicleSpawnType[6] = ObsicleMakeType.RightWindow;		//창문개 오른쪽
        obsicleSpawnType[7] = ObsicleMakeType.LeftWindow;		//창문개 왼쪽
        obsicleSpawnType[8] = ObsicleMakeType.Unrelated;		//전기선 오른쪽
        obsicleSpawnType[9] = ObsicleMakeType.Unrelated;		//전기선 왼쪽
        obsicleSpawnType[10] = ObsicleMakeType.BG;      //선인장
        obsicleSpawnType[11] = ObsicleMakeType.BG;      //떨어지는 선인장
        obsicleSpawnType[12] = ObsicleMakeType.BG;      //페이크 고양이
        obsicleSpawnType[13] = ObsicleMakeType.LeftWindow;      //점프하는 고양이 왼쪽
        obsicleSpawnType[14] = ObsicleMakeType.RightWindow;      //점프하는 고양이 오른쪽

        //오브젝트 잔상 고려 값 설정
        yPosAddValue[0] = 0;
		yPosAddValue[1] = 0;
		yPosAddValue[2] = 0;
		yPosAddValue[3] = 0;
		yPosAddValue[4] = 0;
		yPosAddValue[5] = 0;
		yPosAddValue[6] = 0;
        yPosAddValue[7] = 0;
		yPosAddValue[8] = 0;
		yPosAddValue[9] = 0;
		yPosAddValue[10] = 0;

		//전체 갯수 갱신
		for (int i = 0; i < obsicleSpawnFrequencyData.Length; i++)
        {
            allSumObsicleSpawnFrequency += obsicleSpawnFrequencyData[i];
        }
		if (useFrequency)
			ResetSpawnFrequency();
	}

    /// <summary>
    /// Shows each weight as a share of the sum; for example, 100 / 1136 * 100 gives about 8.8%.
    /// </summary>
    private void ResetSpawnFrequency()
    {
        //이제 비율을 나타냅니다.
        for (int i = 0; i < obsicleSpawnFrequencyData.Length; i++)
        {
            obsicleSpawnFrequencyText[i].text = ((float)obsicleSpawnFrequencyData[i] / allSumObsicleSpawnFrequency * 100).ToString() + "%";
        }
    }

    /// <summary>
    /// Subtracts weights in order until the roll drops below one. For example, a roll of 650
    /// against 600 and 100 leaves 50 &lt; 100, so type 1 is chosen.
    /// </summary>
    private int GetRandomSpawnType()
    {
        int spawnType = 0;

        //전체 비율보다 낮을 시에 스폰
        int rand = Random.Range(0, allSumObsicleSpawnFrequency);

        //정해진 만큼 숫자빼는 구조를 이용하여 결정
        for (int i = 0; i < obsicleSpawnFrequencyData.Length; i++)
        {
            // Random.Range with ints excludes the upper bound, so rand lies in [0, sum) and a type
            // with weight 0 can never be picked.
            if (rand < obsicleSpawnFrequencyData[i])
            {
                spawnType = i;
                break;
            }
            else
            {
                rand -= obsicleSpawnFrequencyData[i];
            }
        }
        return spawnType;
    }

    /// <summary>
    /// Rolls a type for position makePointIndex and replaces it with 0 when its placement kind does
    /// not allow that position: BG only at 1 to 4, RightWindow at 5, LeftWindow at 0, Unrelated at
    /// 6 or 7. For example, type 6 (RightWindow) rolled at position 2 becomes 0, so the counted
    /// rates of side types fall below their weights.
    /// </summary>
    private int GetSpawnType(int makePointIndex)
    {
        int spawnType = -1;
        int specialSpawnProbability;

        if (makeMarkIndex - 1 < 0)
            specialSpawnProbability = makeMarkIndex - 1 + makeMarkArray.GetLength(0);
        else
            specialSpawnProbability = makeMarkIndex - 1;

        spawnType = GetRandomSpawnType();

        bool isPossibleSpawn = false;

        switch (obsicleSpawnType[spawnType])
        {
            case ObsicleMakeType.BG:
                if (0 < makePointIndex && makePointIndex < 5)
                    isPossibleSpawn = true;
                break;
            case ObsicleMakeType.RightWindow:
                if (makePointIndex == 5)
                    isPossibleSpawn = true;
                break;
            case ObsicleMakeType.LeftWindow:
                if (makePointIndex == 0)
                    isPossibleSpawn = true;
                break;
            case ObsicleMakeType.Unrelated:
                if (makePointIndex == 6 || makePointIndex == 7)
                    isPossibleSpawn = true;
                break;
        }

        //인덱스에 맞는 타입이 아니라면 스킵
        if (!isPossibleSpawn)
            spawnType = 0;

        if (spawnType < 0)
        {
            realobsicleSpawnFrequencyData[0]++;
        }
        else
        {
            realobsicleSpawnFrequencyData[spawnType]++;
        }

        return spawnType;
    }

    /// <summary>
    /// Builds the row at makeIndex, then advances makeIndex and lastMakeHeight. Clearing row
    /// (makeIndex + 1) % 10 in advance means the next call starts from an empty row. Row (makeIndex
    /// - 1) % 10 still holds the previous marks for CheckException. A built row becomes either a
    /// save room or a rolled obstacle row.
    /// </summary>
    protected override void Make()
    {
		// Near the end, nothing is built and makeIndex does not advance, so later calls stay in
		// this branch unless makeIndex or maxIndex changes.
		if (useLastIndex && makeIndex > maxIndex - lastIndexBuffer)
		{
		}
        else
        {
            makeMarkIndex = makeIndex % 10;
            //현재 설치 및 오브젝트 배치된 타일
            int includedIndex = (makeIndex + 1) % 10;
            //이전 설치 타일
            int beforeMakedIndex = (makeIndex - 1) % 10;

            //추가될 타일위치
            for (int i = 0; i < obsiclePositionCount; i++)
            {
                makeMarkArray[includedIndex, i] = 0;
            }

            bool isFirstMakeing = makeIndex > firstMakeIndex + minimumIndex;
            bool isSaveRooming = false;

			// Triggers when lastMakeHeight is no more than objectHeight above a multiple of 500
			// and above saveRoomIndex * 500. With saveRoomIndex 1 and objectHeight 4, a height of
			// 1002 gives 1002 % 500 = 2 ≤ 4 and 1002 > 500, so a save room is made. saveRoomIndex
			// is not raised here, so later qualifying rows also trigger until it is.
			if (!specialSaveRoom)
				isSaveRooming = 
                    saveRoomPortal != null 
                    && ((lastMakeHeight % saveRoomHeight) <= objectHeight)
					&& (lastMakeHeight > saveRoomIndex * saveRoomHeight);

            if (isFirstMakeing || isSaveRooming)
            {
                if (isSaveRooming)
                {
                    // These 5s feed the next row's CheckException, which then clears that row's
                    // first type-1 mark in positions 1 to 4 and its first type-5 mark.
                    makeMarkArray[makeMarkIndex, 1] = 5;
                    makeMarkArray[makeMarkIndex, 2] = 5;
                    makeMarkArray[makeMarkIndex, 3] = 5;
                    makeMarkArray[makeMarkIndex, 4] = 5;

                    //저장 방 위치에 포탈을 활성화 보여줌

                    saveRoomPortal.transform.position = new Vector3(transform.position.x, objectHeight * makeIndex + firstPosition + addYpositionValue - 0.95f, ((makeIndex % 2) - 1));

                    saveRoomPortal.SetActive(true);
                }
                else
                {
                    //설치 할 줄을 만듬
                    MakeSpawnList();

                    //예외처리 확인
                    CheckException(beforeMakedIndex);

                    //실제 오브젝트 설치
                    MakeObsicleObject();
                }

                if (specialSaveRoom)
                {
                    specialSaveRoom = false;
                }

                if (useFrequency)
                    UpdateNowFrequency();
            }

            makeIndex++;
            // Computed after the increment, so this is the base y of the next row, which the next
            // call's save-room check tests.
            lastMakeHeight = objectHeight * makeIndex + firstPosition + addYpositionValue;
            lastPositionMarker.position = new Vector3(firstPositionMarker.position.x, lastMakeHeight, 0);
		}
    }

    private void ResetMarker()
    {
        Vector3 objectPosition;
        for (int i = 0; i < obsiclePositionCount; i++)
        {
            if (markerDisplay)
            {
                objectPosition = new Vector3(xPositionSet[i], objectHeight * makeIndex + firstPosition + addYpositionValue, ((makeIndex % 2) - 1));
                markers[i].transform.position = objectPosition;
            }
        }
    }

    //설치 할 줄을 만듬
    private void MakeSpawnList()
    {
        // Fills row makeMarkIndex from left to right. With checkSameIndex, a type already present
        // earlier in the row triggers a coin flip that keeps either the earlier mark or the new
        // one; for example, type 2 at positions 1 and 3 survives at only one of them. Type 0 also
        // matches, but both outcomes leave the position empty.
        int spawnType;
        int sameIndex;

        for (int i = 0; i < obsiclePositionCount; i++)
        {
            spawnType = GetSpawnType(i);

            if (checkSameIndex)
            {
                sameIndex = SearchSameSpawnType(spawnType, makeMarkIndex);

                //이전에 같은 게 뽑혔다면
                if (sameIndex >= 0)
                {
                    if (GeneralFunctionSet.instance.RandomBool())
                    {
                        //랜덤으로 하나를 선택하여 비우고 

                        makeMarkArray[makeMarkIndex, sameIndex] = 0;
                        makeMarkArray[makeMarkIndex, i] = spawnType;
                    }
                    else
                    {
                        makeMarkArray[makeMarkIndex, i] = 0;
                    }
                }
                else
                {
                    makeMarkArray[makeMarkIndex, i] = spawnType;
                }
            }
            else
            {
                makeMarkArray[makeMarkIndex, i] = spawnType;
            }
        }
    }

    //---------------예외 처리-------------------
    protected virtual void CheckException(int beforeRowIdx)
    {
        //장애물만
        for (int i = 1; i < obsicleItemCount; i++)
        {
            // For each type from 1 up, only its first position in the current row is checked, and
            // it is emptied if the previous row holds the same type anywhere.
            for (int j = 0; j < obsiclePositionCount; j++)
            {
                //타입이 일치하는 경우
                if (makeMarkArray[makeMarkIndex, j] == i)
                {
                    //이전의 줄의 타입도 일치하다면
                    for (int k = 0; k < obsiclePositionCount; k++)
                    {
                        if (makeMarkArray[beforeRowIdx, k] == i)
                        {
                            //예외처리가 발동된 문 비워버림
                            makeMarkArray[makeMarkIndex, j] = 0;
                            break;
                        }
                    }
                    // Breaks after the first match whether or not that mark was emptied, so later
                    // copies of the type in this row are not compared.
                    break;
                }
            }
        }
        //창문개 겹침 차단
        if (makeMarkArray[makeMarkIndex, 0] == 7 && makeMarkArray[makeMarkIndex, 5] == 6)
        {
            // Mark 7 at 0 together with 6 at 5 loses one side to a coin flip; the next two checks
            // do the same for 7 at 0 with 9 at 6, and for 6 at 5 with 8 at 6.
            if (GeneralFunctionSet.instance.RandomBool())
            {
                makeMarkArray[makeMarkIndex, 0] = 0;
            }
            else
            {
                makeMarkArray[makeMarkIndex, 5] = 0;
            }
        }
        if (makeMarkArray[makeMarkIndex, 0] == 7 && makeMarkArray[makeMarkIndex, 6] == 9)
        {
            if (GeneralFunctionSet.instance.RandomBool())
            {
                makeMarkArray[makeMarkIndex, 0] = 0;
            }
            else
            {
                makeMarkArray[makeMarkIndex, 6] = 0;
            }
        }
        if (makeMarkArray[makeMarkIndex, 5] == 6 && makeMarkArray[makeMarkIndex, 6] == 8)
        {
            if (GeneralFunctionSet.instance.RandomBool())
            {
                makeMarkArray[makeMarkIndex, 5] = 0;
            }
            else
            {
                makeMarkArray[makeMarkIndex, 6] = 0;
            }
        }
        //헤하 노가다 
        for (int i = 1; i <= 4; i++)
        {
            // Only the first of positions 1 to 4 holding type 1 is checked; it is emptied if the
            // previous row has any mark above 0 in positions 1 to 4, such as a save room's 5s.
            if (makeMarkArray[makeMarkIndex, i] == 1)
            {
                for (int j = 1; j <= 4; j++)
                {
                    if (makeMarkArray[beforeRowIdx, j] > 0)
                    {
                        //예외처리가 발동된 문 비워버림
                        makeMarkArray[makeMarkIndex, i] = 0;
                        break;
                    }
                }
                break;
            }
        }
		//전기 고양이 , 창문개, 포탈
		if (makeMarkArray[beforeRowIdx, 5] == 6 && makeMarkArray[makeMarkIndex, 1] == 10)
		{
			// Cross-row rules: mark 10 at position 1 is dropped after a row with 6 at 5 or 7 at 0,
			// and 6 at 5 or 7 at 0 is dropped after a row with 10 at 1.
			makeMarkArray[makeMarkIndex, 1] = 0;
		}
		if (makeMarkArray[makeMarkIndex, 5] == 6 && makeMarkArray[beforeRowIdx, 1] == 10)
		{
			makeMarkArray[makeMarkIndex, 5] = 0;
		}
		//전기 고양이, 개다래나무
		if (makeMarkArray[beforeRowIdx, 0] == 7 && makeMarkArray[makeMarkIndex, 1] == 10)
		{
			makeMarkArray[makeMarkIndex, 1] = 0;
		}
		if (makeMarkArray[makeMarkIndex, 0] == 7 && makeMarkArray[beforeRowIdx, 1] == 10)
		{
			makeMarkArray[makeMarkIndex, 0] = 0;
		}
		//점프하는 고양이와 전기선이 겹침 차단
		if (makeMarkArray[makeMarkIndex, 0] == 13 && makeMarkArray[makeMarkIndex, 5] == 14)
		{
			// Marks 13 at 0 and 14 at 5 in the same row: a coin flip keeps one of them.
			if (GeneralFunctionSet.instance.RandomBool())
			{
				makeMarkArray[makeMarkIndex, 0] = 0;
			}
			else
			{
				makeMarkArray[makeMarkIndex, 5] = 0;
			}
		}
	}

	//검사 후 이미 같은 유형이면 해당 방향을 반환 아니라면 -1반환
	private int SearchSameSpawnType(int type, int makeRowIndex)
    {
        // Scans from left to right, so the lowest matching position is returned.
        int result = -1;
        for (int i = 0; i < obsiclePositionCount; i++)
        {
            if (makeMarkArray[makeRowIndex, i] == type)
            {
                result = i;
                break;
            }
        }
        return result;
    }

    private void MakeObsicleObject()
    {
        // Mark m uses pool m - 1 and height offset yPosAddValue[m], and z is -1 for even makeIndex
        // and 0 for odd. A pool with no children places nothing, but its mark stays in the row and
        // still counts in the next row's checks.
        int spawnType;
        //오브젝트마다 다른 좌표보정
        Vector3 objectPosition;
        for (int i = 0; i < obsiclePositionCount; i++)
        {
            spawnType = makeMarkArray[makeMarkIndex, i] - 1;
            if (spawnType >= 0)
            {
                objectPosition = new Vector3(xPositionSet[i], objectHeight * makeIndex + firstPosition + addYpositionValue + yPosAddValue[spawnType+1], ((makeIndex % 2) - 1));
                if (objectPools[spawnType].childCount > 0)
                {
                    if (randomSelect)
                    {
                        tempObject = objectPools[spawnType].GetChild(Random.Range(0, objectPools[spawnType].childCount));
                    }
                    else
                    {
                        tempObject = objectPools[spawnType].GetChild(0);
                    }
                    //이름 맞춤
                    tempObject.name = tempObject.parent.name;

                    // The rename to the pool's name lets Remove find the pool through myDic.
                    // Reparenting to setArea takes the object out of the pool, so GetChild cannot
                    // hand it out again.
                    tempObject.position = objectPosition;
                    tempObject.parent = setArea;
                    if (randomFlip)
                        tempObject.GetComponent<SpriteRenderer>().flipX = GeneralFunctionSet.instance.RandomBool();

                    //창문 싹다 가린다.
                    if (spawnType == 5 || spawnType == 6)
                    {
                        // Pool 5 (mark 6) hides WindowRight, and pool 6 (mark 7) hides WindowLeft.
                        MakeAfterAction(objectPosition.y, spawnType == 5);
                    }
                }
            }
        }
    }

    protected override void CheckAndRemove()
    {
        // An object is returned once its y plus objectHeight is below the removal marker.
        Transform tempTransfrom;
        for (int i = 0; i < setArea.childCount; i++)
        {
            tempTransfrom = setArea.GetChild(i);
            if (tempTransfrom.position.y + objectHeight < removePositionMarker.position.y)
            {
                Remove(tempTransfrom);
                // Remove takes the child out of setArea and shifts later children down by one, so
                // the index steps back to avoid skipping one.
                i--;
            }
        }
    }

    private void Remove(Transform removeObject)
    {
        // ResetObsicle is sent without requiring a receiver. The object then goes back under the
        // pool whose name it carries; a name missing from myDic makes the lookup throw
        // KeyNotFoundException.
        removeObject.SendMessage("ResetObsicle", null, SendMessageOptions.DontRequireReceiver);
        removeObject.parent = objectPools[myDic[removeObject.name]];
    }

    public override void AllRemove()
    {
        if (saveRoomPortal != null)
            saveRoomPortal.SetActive(false);

        // Always takes child 0, because each Remove takes that child out of setArea.
        while (setArea.childCount > 0)
        {
            Transform tempTransfrom = setArea.GetChild(0);
            Remove(tempTransfrom);
        }
    }

	private void UpdateNowFrequency()
	{
        // Counts come from GetSpawnType, before duplicate and exception clearing. The texts are
        // left unchanged while nothing has been counted, which keeps the division by realSum
        // valid.
        int realSum = 0;
        for (int i = 0; i < realobsicleSpawnFrequencyData.Length; i++)
        {
            realSum += realobsicleSpawnFrequencyData[i];
        }
        if (realSum > 0)
		{
			for (int i = 0; i < realobsicleSpawnFrequencyData.Length; i++)
			{
				realobsicleSpawnFrequencyText[i].text = ((float)realobsicleSpawnFrequencyData[i] / realSum * 100).ToString() + "%";
			}
		}
	}


	//부수효과 - 생성 이후 작업
	private void MakeAfterAction(float height, bool isRight)
	{
        // Passes the height to WallMaker.GetObjectByIndex and hides the returned transform's
        // WindowRight or WindowLeft child when one exists.
        var maker = WallMaker.GetObjectByIndex(height);

        Transform wall;
        if (isRight)
        {
            wall = maker.Find("WindowRight");
        }
        else
        {
            wall = maker.Find("WindowLeft");
        }
        if (wall != null)
        {
            wall.gameObject.SetActive(false);
        }
    }

	//기본 마커값 지정
	public void ResetFirstMarker()
	{
        // Sets firstMakeIndex from the removal marker's height through HeightToIndex, so Make
        // leaves the next minimumIndex rows empty.
        firstMakeIndex = HeightToIndex(removePositionMarker.position.y, true);
	}

	/// <summary>
	/// Resets all weights to the ProbabilityDefinition values, then applies the level. Level 0
	/// turns off types 2 and 6 to 9; 1 turns off 2, 6 and 7; 2 turns off 10; 3 changes nothing; 4
	/// sets 11 and 12 to 50; any other level sets 11 to 14 to 50. For level 0 the rebuilt sum is
	/// 1136 - 290 = 846.
	/// </summary>
	public void SetHardMode(int level)
	{
		//리셋
		obsicleSpawnFrequencyData[0] = 600;
		obsicleSpawnFrequencyData[1] = 100;
		obsicleSpawnFrequencyData[2] = 50;
		obsicleSpawnFrequencyData[3] = 6;
		obsicleSpawnFrequencyData[4] = 80;
		obsicleSpawnFrequencyData[5] = 10;
		obsicleSpawnFrequencyData[6] = 60;
		obsicleSpawnFrequencyData[7] = 60;
		obsicleSpawnFrequencyData[8] = 60;
		obsicleSpawnFrequencyData[9] = 60;
		obsicleSpawnFrequencyData[10] = 50;
		obsicleSpawnFrequencyData[11] = 0;
		obsicleSpawnFrequencyData[12] = 0;
		obsicleSpawnFrequencyData[13] = 0;
        obsicleSpawnFrequencyData[14] = 0;

		switch (level)
		{
			//저장방
			case 0:
				obsicleSpawnFrequencyData[2] = 0;
				obsicleSpawnFrequencyData[6] = 0;
				obsicleSpawnFrequencyData[7] = 0;
				obsicleSpawnFrequencyData[8] = 0;
				obsicleSpawnFrequencyData[9] = 0;
				break;
			//짧은점프
			case 1:
				obsicleSpawnFrequencyData[2] = 0;
				obsicleSpawnFrequencyData[6] = 0;
				obsicleSpawnFrequencyData[7] = 0;
				break;
			case 2:
				obsicleSpawnFrequencyData[10] = 0;
				break;
			case 3:
				break;
			//적벽돌
			case 4:
				obsicleSpawnFrequencyData[11] = 50;
				obsicleSpawnFrequencyData[12] = 50;
				break;
			default:
				obsicleSpawnFrequencyData[11] = 50;
				obsicleSpawnFrequencyData[12] = 50;
				obsicleSpawnFrequencyData[13] = 50;
				obsicleSpawnFrequencyData[14] = 50;
				break;
		}


		//전체 갯수 갱신
		allSumObsicleSpawnFrequency = 0;

		for (int i = 0; i < obsicleSpawnFrequencyData.Length; i++)
		{
			allSumObsicleSpawnFrequency += obsicleSpawnFrequencyData[i];
		}
	}

	/// <summary>
	/// true gives the default weights plus 50 each for types 11 to 14, a sum of 1336; false gives
	/// the defaults, a sum of 1136.
	/// </summary>
	public virtual void SetHardMode(bool active)
	{
		if (active)
		{
			obsicleSpawnFrequencyData[0] = 600;
			obsicleSpawnFrequencyData[1] = 100;
			obsicleSpawnFrequencyData[2] = 50;
			obsicleSpawnFrequencyData[3] = 6;
			obsicleSpawnFrequencyData[4] = 80;
			obsicleSpawnFrequencyData[5] = 10;
			obsicleSpawnFrequencyData[6] = 60;
			obsicleSpawnFrequencyData[7] = 60;
			obsicleSpawnFrequencyData[8] = 60;
			obsicleSpawnFrequencyData[9] = 60;
            obsicleSpawnFrequencyData[10] = 50;
            obsicleSpawnFrequencyData[11] = 50;
			obsicleSpawnFrequencyData[12] = 50;
            obsicleSpawnFrequencyData[13] = 50;
            obsicleSpawnFrequencyData[14] = 50;
        }
		else
		{
			obsicleSpawnFrequencyData[0] = 600;
			obsicleSpawnFrequencyData[1] = 100;
			obsicleSpawnFrequencyData[2] = 50;
			obsicleSpawnFrequencyData[3] = 6;
			obsicleSpawnFrequencyData[4] = 80;
			obsicleSpawnFrequencyData[5] = 10;
			obsicleSpawnFrequencyData[6] = 60;
			obsicleSpawnFrequencyData[7] = 60;
			obsicleSpawnFrequencyData[8] = 60;
			obsicleSpawnFrequencyData[9] = 60;
            obsicleSpawnFrequencyData[10] = 50;
            obsicleSpawnFrequencyData[11] = 0;
			obsicleSpawnFrequencyData[12] = 0;
            obsicleSpawnFrequencyData[13] = 0;
            obsicleSpawnFrequencyData[14] = 0;
        }

		//전체 갯수 갱신
		allSumObsicleSpawnFrequency = 0;

		for (int i = 0; i < obsicleSpawnFrequencyData.Length; i++)
		{
			allSumObsicleSpawnFrequency += obsicleSpawnFrequencyData[i];
		}
	}

	/// <summary>
	/// Uses the int overload with level 0, so after a reset types 2 and 6 to 9 stay off until a
	/// later SetHardMode call.
	/// </summary>
	public override void ResetSponer()
    {
		//초기화할때는 난이도 설정 초기화
        SetHardMode(0);
        base.ResetSponer();
    }

    /// <summary>
    /// Lets a subclass reach SpawnObjectV2.ResetSponer without this class's SetHardMode(0).
    /// </summary>
    protected void ParentResetSponer()
    {
        base.ResetSponer();
    }

	/// <summary>
	/// firstMakeIndex follows the given row, so the next minimumIndex rows after it are built
	/// empty.
	/// </summary>
	public override void UpdateSpawner(int _makeIndex, float _lastMakeHeight)
	{
		base.UpdateSpawner(_makeIndex, _lastMakeHeight);
		firstMakeIndex = _makeIndex;
	}

	/// <summary>
	/// For 2000 the index becomes 5, so the next save room needs lastMakeHeight above 2500.
	/// </summary>
	public void ResetSaveRoomIndex(float nowHeight)
	{
		//만약 2000에 멈췄다면 2000 / 500 + 1 = 5
		saveRoomIndex = Mathf.FloorToInt(nowHeight / saveRoomHeight) + 1;

    }

	public void AddSaveRoomIndex()
	{
		saveRoomIndex++;
	}

	/// <summary>
	/// Placement kinds checked in GetSpawnType. Window has no case there, so a type given that kind
	/// would always become 0.
	/// </summary>
	protected enum ObsicleMakeType
    {
        BG, Window, RightWindow, LeftWindow, Unrelated
    }
}
