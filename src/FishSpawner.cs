/*
 * Spawns pooled fish in rows that climb by objectHeight, and recycles the ones that fall below a
 * marker. Each row draws a weighted type: 0 leaves the row empty, 1 takes from objectPools[0] and
 * 2 takes from objectPools[1]. A placed fish is reparented to setArea and told its direction.
 * CheckAndRemove and AllRemove send fish back to a pool by tag and reset them.
 */
using UnityEngine;

public class FishSpawner : SpawnObjectV2
{
    const int obsicleItemCount = 3;
    const float harfWidth = 9;
    const float spriteWidth = (1.5f);    

    public Transform[] objectPools = new Transform[2];
    public Transform[] objectDisplay = new Transform[2];

    float addYpositionValue = 3;

    int[] obsicleSpawnFrequencyData = new int[obsicleItemCount];
    int allSumObsicleSpawnFrequency;
    int beforeMakeType = 0;

    // Start is called before the first frame update
    void Start()
    {
        base.Start();
        // The weights add up to 110, so the chances are 25/110 for an empty row, 50/110 for pool 0
        // and 35/110 for pool 1.
        obsicleSpawnFrequencyData[0] = 25;
        obsicleSpawnFrequencyData[1] = 50;
        obsicleSpawnFrequencyData[2] = 35;

        for (int i = 0; i < obsicleSpawnFrequencyData.Length; i++)
        {
            allSumObsicleSpawnFrequency += obsicleSpawnFrequencyData[i];
        }
    }

    protected override void Make()
    {
        if (makeIndex < maxIndex)
        {

            int spawnType = GetSpawnType();

            // Two type-2 rows in a row are not allowed; the second one becomes an empty row
            // instead.
            if(beforeMakeType==2 && spawnType == 2)
            {
                spawnType = 0;
            }

            // The type is lowered by one to get the pool index, so type 0 becomes -1, which
            // MakeObsicleObject ignores.
            MakeObsicleObject(spawnType - 1, (GeneralFunctionSet.instance.RandomBool()));
            beforeMakeType = spawnType;
            makeIndex++;
            // The last-row marker moves to the row just made, using the same height formula as the
            // spawn position.
            lastMakeHeight = (objectHeight * makeIndex) + firstPosition + addYpositionValue;
            lastPositionMarker.position = new Vector3(firstPositionMarker.position.x, lastMakeHeight, 0);
        }
    }    

    /// <summary>
    /// Weighted pick: subtract each weight until the draw falls below one. For example, a draw of
    /// 60 is not below 25, so it drops to 35, which is below 50, and the result is type 1.
    /// </summary>
    private int GetSpawnType()
    {
        int tempValue = 0;

        int randomRange = Random.Range(0, allSumObsicleSpawnFrequency);
        for (int i = 0; i < obsicleSpawnFrequencyData.Length; i++)
        {
            if (randomRange < obsicleSpawnFrequencyData[i])
            {
                tempValue = i;
                break;
            }
            else
            {
                randomRange -= obsicleSpawnFrequencyData[i];
            }
        }
        return tempValue;
    }

    private void MakeObsicleObject(int spawnType, bool moveRight)
    {
        if (spawnType >= 0)
        {
            // x is random in [-9, 9). z is -1 for even rows and 0 for odd rows.
            Vector3 tempVector = new Vector3(Random.Range(-harfWidth, harfWidth), (objectHeight * makeIndex) + firstPosition + addYpositionValue, (makeIndex % 2) - 1);

            if (objectPools[spawnType].childCount > 0)
            {
                if (randomSelect == true)
                {
                    tempObject = objectPools[spawnType].GetChild(Random.Range(0, objectPools[spawnType].childCount));
                }
                else
                {
                    tempObject = objectPools[spawnType].GetChild(0);
                }

                tempObject.localPosition = tempVector;
                tempObject.parent = setArea;
                // SendMessage calls SetMoveRight on any component of the fish that has it.
                tempObject.SendMessage("SetMoveRight", moveRight);

            }
        }
    }

    protected override void CheckAndRemove()
    {       
        for (int i = 0; i < setArea.childCount; i++)
        {
            Transform checkObject = setArea.GetChild(i);
            if (checkObject.position.y + objectHeight < removePositionMarker.position.y)
            {
                Remove(checkObject);
                // Reparenting takes the child out of setArea, so the index steps back to avoid
                // skipping the next child.
                i--;
            }
        }
    }

    private void Remove(Transform removeObject)
    {
        if (removeObject.CompareTag("goodFish"))
        {
            removeObject.parent = objectPools[0];
        }
        else if(removeObject.CompareTag("badFish"))
        {
            removeObject.parent = objectPools[1];
        }
        removeObject.gameObject.GetComponent<FishMove>().ResetObsicle();
    }

    public override void AllRemove()
    {
        while (setArea.childCount > 0)
        {
            Transform removeObject = setArea.GetChild(0);
            Remove(removeObject);
        }
    }
}
