using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnObjectV2 : MonoBehaviour
{

	protected float objectHeight;                           // 위치를 잡기 사용 오브젝트 높이
	protected float firstPosition;                          // 시작 위치
	protected int makeIndex;                                // 제작 인덱스
	protected float lastMakeHeight;

	private Coroutine spawnAction;                          // 코루틴 제어
	protected Transform[] objectList = new Transform[10];   // 오브젝트 위치를 찾는 용도
	public Sprite targetSprite;								// 오브젝트 출력 스프라이트(높이 조절)
	public Transform firstPositionMarker;					// 오브젝트 시작위치
	public Transform lastPositionMarker;                    // 마지막 만든 오브젝트의 위치
	public Transform makePositionMarker;                    // 오브젝트 만들 위치
	public Transform removePositionMarker;                  // 오브젝트 지울 위치
	public float yZoomValue;								// 오브젝트 크기 조정
	private float defaultWaitSecond = 0.5f;                 // 대기시간
	private float waitSecond = 0.5f;						// 생성함수의 제어 간격

	protected Transform tempObject;                         // 만드는 오브젝트 캐시
	public Transform setArea;                               // 오브젝트 배치될 위치
	public Transform objPool;                               // 객체 캐시 풀
	public bool randomSelect;								// 오브젝트 선택 방식 true - 랜덤, false - 순서대로
	public bool randomFlip;                                 // 랜덤하게 filpX

	private bool makeFlag = true;                           // 생성플래그
	private bool removeFlag = true;                         // 제거플래그

	// 마지막 블록 제어
	public bool useLastIndex;                               // 마지막 블록 사용 여부
	public int maxIndex;									// 마지막 블록 인덱스
	public Transform lastSprite;						    // 마지막 블록 스프라이트

	// 마커 노출 여부
	public bool markerDisplay;

	// 피쳐 폰 전용
	public bool isWindow;                                   // 창문이 있는가?

	// 데이타 셋업 고속 + 초기화
	protected void Start()
	{
		firstPosition = firstPositionMarker.position.y;
		// World height of one tile: texture pixels divided by pixels per unit, scaled; a 256 pixel
		// texture at 128 ppu with yZoomValue 1 gives 2.
		objectHeight = ((1 / targetSprite.pixelsPerUnit) * targetSprite.texture.height) * yZoomValue;
		firstPositionMarker.gameObject.SetActive(markerDisplay);
		lastPositionMarker.gameObject.SetActive(markerDisplay);
		makeFlag = true;
		removeFlag = true;
	}

	public void UpdateFirstPosition()
	{
		firstPosition = removePositionMarker.position.y;
	}

	private void GetNearHeight(out float tempPositionY, out int addIndex)
	{
		float removePosition = removePositionMarker.position.y;
		tempPositionY = firstPosition;
		addIndex = 0;
		while (tempPositionY < removePosition)
		{
			tempPositionY += objectHeight;
			addIndex++;
		}
	}

	// 오브젝트 모두 제거
	public virtual void ResetSponer()
	{
		AllRemove();
		// A zero wait makes the coroutine fill tiles every frame until ResetSpawnTime restores the
		// normal interval.
		waitSecond = 0;
		makeIndex = 0;
		lastMakeHeight = 0;

		makeFlag = true;
		removeFlag = true;
	}

	public void ResetMakePosition()
	{
	}

	// 초기 위치 재설정
	public void ResetFirstPosition()
	{
		firstPosition = firstPositionMarker.position.y;
		if (useLastIndex && lastSprite != null)
		{
			lastSprite.gameObject.SetActive(false);
		}
	}

	// 스포너 시작, 중지
	public void StartSpawn()
	{
		// After half a second the fast catch-up spawning set by ResetSponer ends and the 0.5
		// second interval returns.
		Invoke("ResetSpawnTime", 0.5f);
		spawnAction = StartCoroutine(SpawnAction());
	}

	public void StopSpawn()
	{
		if (spawnAction != null)
			StopCoroutine(spawnAction);
	}

	private IEnumerator SpawnAction()
	{
		while (true)
		{
			if (makeFlag)
				CheckAndMake();
			if (removeFlag)
				CheckAndRemove();
			yield return new WaitForSeconds(waitSecond);
		}
	}

	// objPool에 넣기
	public void Remove()
	{
		while (setArea.childCount > 0)
		{
			setArea.GetChild(0).parent = objPool;
		}
	}

	// 오브젝트 생성 - 오버라이드 할 경우를 대비해서 가상함수
	protected virtual void Make()
	{
		// Tiles alternate z between 0 and 1 so neighbours do not fight over draw order.
		Vector3 tempPosition = new Vector3(firstPositionMarker.position.x, (objectHeight * makeIndex) + firstPosition, makeIndex % 2);
		if (objPool.childCount > 0)
		{
			// The last block is a separate object outside the pool and objectList, and is placed
			// only when a pool child exists.
			if (lastSprite != null && useLastIndex && makeIndex == maxIndex)
			{
				tempObject = lastSprite;
				tempObject.position = tempPosition;
				tempObject.gameObject.SetActive(true);
			}
			else
			{
				if (randomSelect)
					tempObject = objPool.GetChild(Random.Range(0, objPool.childCount));
				else
					tempObject = objPool.GetChild(0);
				tempObject.position = tempPosition;
				tempObject.parent = setArea;
				if (randomFlip)
					tempObject.GetComponent<SpriteRenderer>().flipX = GeneralFunctionSet.instance.RandomBool();
				// objectList is a ring of the last ten tiles; HeightToIndex with isRemain uses the
				// same modulo 10.
				objectList[makeIndex % 10] = tempObject;
			}
			makeIndex++;
			lastMakeHeight = tempPosition.y;
			lastPositionMarker.position = new Vector3(firstPositionMarker.position.x, lastMakeHeight, 0);
			MakeAfterAction(tempObject);
		}
	}

	// 오브젝트 제작 체크
	protected virtual void CheckAndMake()
	{
		if (lastMakeHeight < makePositionMarker.position.y)
		{
			if (useLastIndex)
			{
				// With the last index in use, tiles stop after maxIndex, so a room holds maxIndex
				// + 1 tiles.
				if (makeIndex <= maxIndex)
					Make();
			}
			else
				Make();
		}
	}

	// 오브젝트 삭제 체크
	protected virtual void CheckAndRemove()
	{
		for (int i = 0; i < setArea.childCount; i++)
		{
			// A tile is recycled only once its top, not its base, falls below the remove marker.
			if (setArea.GetChild(i).transform.position.y + objectHeight < removePositionMarker.position.y)
			{
				setArea.GetChild(i).parent = objPool;
				// Reparenting removes the child from setArea, so the index steps back to avoid
				// skipping the next one.
				i--;
			}
		}
	}

	// 오브젝트 모두 삭제
	public virtual void AllRemove()
	{

		while (setArea.childCount > 0)
		{
			setArea.GetChild(0).parent = objPool;
		}
	}

	// 대기 시간 초기화
	private void ResetSpawnTime()
	{
		waitSecond = defaultWaitSecond;
	}


	// 피쳐 폰 window 출력
	protected virtual void MakeAfterAction(Transform floorBG)
	{
		if (isWindow)
		{
			for (int i = 0; i < floorBG.childCount; i++)
			{
				floorBG.GetChild(i).gameObject.SetActive(true);
			}
		}
	}

	// 이 함수 주의
	public int HeightToIndex(float height, bool isRemain = true)
	{
		if (isRemain)
		{
			// Floors, so heights below firstPosition give negative indexes; the remainder is kept
			// in 0 to 9.
			return (Mathf.FloorToInt((height - firstPosition) / objectHeight) % 10 + 10) % 10;
		}
		else
			return Mathf.FloorToInt((height - firstPosition) / objectHeight);
	}

	public Transform GetObjectByIndex(float height)
	{
		return objectList[HeightToIndex(height)];
	}

	public Transform GetObjectByIndex(int index)
	{
		return objectList[index];
	}

	public float GetObjectHeight()
	{
		return objectHeight;
	}

	public float GetFirstHeight()
	{
		return firstPosition;
	}

	// 맥스 블럭 반환
	private float GetRoomMaxHeight(int mixValue)
	{
		return GetObjectHeight() * (maxIndex + mixValue + 1) + firstPositionMarker.position.y;
	}

	// 마지막 블럭의 높이
	public float GetLastBlockHeight()
	{
		if (lastSprite == null || !useLastIndex)
			return 0;
		Sprite lastBlockSprite = lastSprite.GetComponent<SpriteRenderer>().sprite;
		// Unlike objectHeight, this uses the last sprite's world scale rather than yZoomValue.
		return ((1 / lastBlockSprite.pixelsPerUnit) * lastBlockSprite.texture.height) * lastSprite.transform.lossyScale.y;
	}

	public void ActiveMakeFlag(bool activeFlag)
	{
		makeFlag = activeFlag;
	}

	public void ActiveRemoveFlag(bool activeFlag)
	{
		removeFlag = activeFlag;
	}

	public float GetLastSpritePositionY()
	{
		return (objectHeight * maxIndex) + firstPosition;
	}

	public float GetRemoveMarkerPositionY()
	{
		return removePositionMarker.position.y;

	}

	public int GetRemoveMarkerToIndex()
	{
		float deleteHeight = removePositionMarker.position.y;
		return HeightToIndex(deleteHeight, false);
	}

	public virtual void UpdateSpawner(int _makeIndex, float _lastMakeHeight)
	{
		makeIndex = _makeIndex;
		lastMakeHeight = _lastMakeHeight;
	}

	public void GetSponerDatas(out int _makeIndex, out float _lastMakeHeight)
	{
		_makeIndex = makeIndex;
		_lastMakeHeight = lastMakeHeight;
	}
}
