using UnityEngine;

/// <summary>
/// Drives every spawner in MapSpawnerArray as a group; index 0 is the floor spawner whose tile
/// height and markers define all room heights, and indexes 1 and 2 are addressed directly
/// elsewhere, so the array needs at least three entries.
/// </summary>
public class RoomController : MonoBehaviour
{
	public bool isRootRoom;								// RootRoom여부
	public bool isADRoom;								// Tv ad룸 여부

	public SpawnObjectV2[] MapSpawnerArray;				// 시작 위치를 잡기 위한 오브젝트
	public ObsicleSpawner obsicleSponer;				// Obsicle시작 위치
	public Transform roomOutPortals;					// 나가는 포탈
	public Transform MaxPositionMarker;					// 방 끝 지정
	public Transform testMarker;						// Test용 마커 
	public bool isWaterRoom;							// 실험실 웹툰스타일

	private int mainMakeIndex;
	private float lastMakeHeight;

	public int minHeightRange = 20;						// 방 크기 지정
	public int maxHeightRange = 40;						// 방마다 랜덤하게 정해짐

	private int roomMaxIndex = 5;						// 방 최대 인덱스
	private bool firstVisit = true;						// 처음 시작인지 체크


	// 방 만들기
	public void MakeRoom(bool resetIndex = true)
	{
		// Pass false to keep a roomMaxIndex already set through SetRoomMaxIndex or
		// SetRoomMaxHeight.
		if (resetIndex)
			ResetRoomMaxIndex();
		
		MapSpawnControl(SpawnType.allReset);
		// The root room restores its saved make index and height after the full reset, so its
		// tiles resume where LeaveRoom left them instead of starting from the bottom.
		if (isRootRoom)
			MapSpawnControl(SpawnType.update);
		MapSpawnControl(SpawnType.start);
	}

	// 데이타 갱신
	public void UpdateSpawner(float _lastMakeHeight)
	{
		// Zero means "start fresh"; any other height is turned into a floor index one below it, so
		// the tile at that height gets rebuilt.
		if (_lastMakeHeight == 0)
		{
			lastMakeHeight = 0;
			mainMakeIndex = 0;
		}
		else
		{
			lastMakeHeight = _lastMakeHeight;
			mainMakeIndex = MapSpawnerArray[0].HeightToIndex(lastMakeHeight, false) - 1;
			// Stepping back one tile height keeps lastMakeHeight below the make marker and lets
			// the first CheckAndMake fire at once.
			lastMakeHeight -= MapSpawnerArray[0].GetObjectHeight();
			if (mainMakeIndex < 0)
				mainMakeIndex = 0;
			if (lastMakeHeight < 0)
				lastMakeHeight = 0;
		}
	}

	// 최초방 체류시간만큼 연장
	public void ResetMainRoom()
	{
		MapSpawnControl(SpawnType.reset);
		MapSpawnControl(SpawnType.update);
		MapSpawnControl(SpawnType.start);
	}

	// 다시 돌아오기 가능을 확인해서 일부만 갱신
	public void ResetRoom()
	{
		if (isRootRoom)
		{
			MapSpawnControl(SpawnType.reset);
		}
		else
		{
			ResetRoomMaxIndex();
			MapSpawnControl(SpawnType.allReset);
		}
		MapSpawnControl(SpawnType.start);
	}

	// out포탈 위치 반환
	public float GetPortalOutDoor()
	{
		float height = MapSpawnerArray[0].GetFirstHeight();
		// The portal sits one and a half tiles above the tile at the remove marker; with tile
		// height 2, first height 0 and remove index 4 it returns 2 * 5.5 = 11.
		height += MapSpawnerArray[0].GetObjectHeight() * (MapSpawnerArray[0].GetRemoveMarkerToIndex() + 1.5f);
		return height;
	}

	// 방 멈추기
	public void StopRoom()
	{
		MapSpawnControl(SpawnType.stop);
	}

	// 방 제거
	public void LeaveRoom()
	{
		// RootWindowFloorBGB 스포너에 저장
		if (isRootRoom)
		{
			// Remembers how far the root room was cleared so UpdateSpawner can resume from there
			// when the player returns.
			mainMakeIndex = MapSpawnerArray[0].GetRemoveMarkerToIndex();
			lastMakeHeight = MapSpawnerArray[0].GetRemoveMarkerPositionY();
			if (mainMakeIndex < 0)
				mainMakeIndex = 0;
			if (lastMakeHeight < 0)
				lastMakeHeight = 0;
		}
		// Stop comes before reset so the coroutine cannot spawn into the pool while it is being
		// emptied.
		MapSpawnControl(SpawnType.stop);
		MapSpawnControl(SpawnType.reset);
		if (roomOutPortals != null)
			roomOutPortals.gameObject.SetActive(false);
	}

	private enum SpawnType
	{
		reset,
		allReset,
		stop,
		start,
		remove,
		update
	}

	/*** 맵 만들기의 시작과 중지를 관리, 첫번째 타입에 따라 행위가 달라짐 ***/
	private void MapSpawnControl(SpawnType actionType)
	{
		for (int i = 0; i < MapSpawnerArray.Length; i++)
		{
			MapSpawnControl(i, actionType);
		}
	}

	// 맵 제어자 인덱서 기능 넣어서 컨트롤
	/// <summary>
	/// reset - 위치를 초기화
	/// stop - 맵 제작 멈추기
	/// start - 맵 제작 시작
	/// remove - 맵 제작 
	/// </summary>
	/// <param name="index"></param>
	/// <param name="actionType"></param>
	private void MapSpawnControl(int index, SpawnType actionType)
	{
		switch (actionType)
		{
			case SpawnType.allReset:
				MapSpawnerArray[index].ResetFirstPosition();
				// The root room keeps its placed tiles on allReset; only other rooms are emptied.
				if (isRootRoom)
				{
				}
				else
				{
					MapSpawnerArray[index].ResetSponer();
				}

				// min max index 지정
				if (MapSpawnerArray[index].isWindow)
					MapSpawnerArray[index].maxIndex = roomMaxIndex + 4;
				else
					MapSpawnerArray[index].maxIndex = roomMaxIndex;
				if (!isRootRoom)
					ResetOutPortal();
				if (MaxPositionMarker != null)
					ResetOutMarker();
				break;
			case SpawnType.reset:
				MapSpawnerArray[index].ResetSponer();
				break;
			case SpawnType.start:
				MapSpawnerArray[index].StartSpawn();
				break;
			case SpawnType.stop:
				MapSpawnerArray[index].StopSpawn();
				break;
			case SpawnType.update:
				MapSpawnerArray[index].UpdateSpawner(mainMakeIndex, lastMakeHeight);
				break;
		}
	}

	// 오브젝트를 비활성화
	public void DeactiveObcile()
	{
		// Only the spawner at index 2 is stopped here.
		MapSpawnControl(2, SpawnType.stop);
	}

	// BG를 잠시 비활성화
	public void DeactiveBGReset()
	{
		MapSpawnerArray[0].ActiveRemoveFlag(false);
		MapSpawnerArray[1].ActiveRemoveFlag(false);
	}

	// 바닥 높이
	public float GetFloorHeight()
	{
		return MapSpawnerArray[0].GetObjectHeight();
	}

	// 방 최대 인덱스 반환
	public int GetRoomMaxIndex()
	{
		return roomMaxIndex;
	}

	// 방 최대 인덱스 변경
	public void SetRoomMaxIndex(int maxIndex)
	{
		roomMaxIndex = maxIndex;
	}

	public void SetRoomMaxHeight(int maxHeight)
	{
		// Inverse of GetRoomMaxHeight: with maxHeight 50, last block 2, first marker 0 and tile
		// height 4 it gives floor(48 / 4) = 12.
		roomMaxIndex = Mathf.FloorToInt((maxHeight - MapSpawnerArray[0].GetLastBlockHeight() - MapSpawnerArray[0].firstPositionMarker.position.y) / MapSpawnerArray[0].GetObjectHeight());
	}

	public float GetRoomMaxHeight()
	{
		return GetRoomMaxHeight(0);
	}

	// 방 최고 높이 반환
	private float GetRoomMaxHeight(int mixValue)
	{
		// Top of the room: tiles up to roomMaxIndex plus mixValue, then the last block on top,
		// offset from the first marker.
		return MapSpawnerArray[0].GetObjectHeight() * (roomMaxIndex + mixValue) + MapSpawnerArray[0].GetLastBlockHeight() + MapSpawnerArray[0].firstPositionMarker.position.y;
	}

	// out door 포탈 위치 초기화
	private void ResetOutPortal()
	{
		if (roomOutPortals != null && !isADRoom)
		{
			// One tile below the room top, so the out portal is reached just before the ceiling.
			roomOutPortals.position = new Vector3(roomOutPortals.position.x, GetRoomMaxHeight(-1), 0);
			roomOutPortals.gameObject.SetActive(true);
		}
	}

	// 방 최대 인덱스 초기화
	private void ResetRoomMaxIndex()
	{
		if (isADRoom)
			roomMaxIndex = 1;
		else
			roomMaxIndex = Random.Range(minHeightRange, maxHeightRange);
	}

	// 방 끝 위치 초기화
	private void ResetOutMarker()
	{
		MaxPositionMarker.position = new Vector3(MaxPositionMarker.position.x, GetRoomMaxHeight(), 0);
	}

	// 무한 상승
	public void SetInfinity(bool isInfinity, int maxIndex)
	{
		for (int i = 0; i < MapSpawnerArray.Length; i++)
		{
			MapSpawnerArray[i].useLastIndex = !isInfinity;
			// The obstacle spawner follows the map spawners on and off.
			obsicleSponer.isInfinity = isInfinity;
			if (isInfinity)
			{
				MapSpawnerArray[i].maxIndex = maxIndex;
			}
		}
	}

	// 마지막 스프라이트 위치 리턴
	public float GetBGLastSprite()
	{
		return MapSpawnerArray[0].GetLastSpritePositionY();
	}

	// 게임 리셋 버튼 테스트
	public void AllResetObsicle()
	{
		MapSpawnerArray [2].AllRemove ();
	}

	// 실험실의 재시작 등에서 위치 갱신 요청
	public void ResetObsicleSponer()
	{
		if (obsicleSponer != null)
			obsicleSponer.ResetFirstMarker();
	}
}
