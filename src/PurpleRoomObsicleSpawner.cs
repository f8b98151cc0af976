/*
 * Runs ObsicleSpawner with three types (0 empty, 1 and 2), all placed only in positions 1 to 4.
 * Its x values are shifted 120 to the left, and every mark gets a 0.05 height offset. Same-type
 * and previous-row checks are off, and the fields that size arrays are set before base.Start.
 */
using UnityEngine;
using UnityEngine.UI;

//저장방의 장애물 스포너
public class PurpleRoomObsicleSpawner : ObsicleSpawner
{
	void Start()
    {
        checkSameIndex = false;
        obsicleItemCount = 3;
        lastIndexBuffer = 2;
        base.Start();
        minimumIndex = 1;
        //x 위치 지정
        for (int i = 0; i < xPositionSet.Length; i++)
        {
            xPositionSet[i] = xPositionSet[i] - 120;
        }
        for (int i = 0; i < yPosAddValue.Length; i++)
        {
            yPosAddValue[i] = 0.05f;
        }

    }

    /// <summary>
    /// Weights 10, 30 and 4 sum to 44, so type 1 wins about 68% of rolls.
    /// </summary>
    protected override void ProbabilityDefinition()
    {
        obsicleSpawnFrequencyData[0] = 10;        //평소 확률
        obsicleSpawnFrequencyData[1] = 30;        //긴고양이
        obsicleSpawnFrequencyData[2] = 4;         //헤어볼

        //평소 설치 형식 - 어디던지
        obsicleSpawnType[0] = ObsicleMakeType.BG;       //평소 확률
        obsicleSpawnType[1] = ObsicleMakeType.BG;       //긴고양이
        obsicleSpawnType[2] = ObsicleMakeType.BG;       //헤어볼
    }

    public override void SetHardMode(bool active)
    {
        obsicleSpawnFrequencyData[0] = 10;        //평소 확률
        obsicleSpawnFrequencyData[1] = 30;        //긴고양이
        obsicleSpawnFrequencyData[2] = 4;         //헤어볼
    }

    public override void ResetSponer()
    {
        SetHardMode(false);
        ParentResetSponer();
    }

    protected override void CheckException(int beforeRowIdx)
    {
    }
}
