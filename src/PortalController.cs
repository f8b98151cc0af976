/*
 * Runs a portal transition in two halves driven by PortalMask. UsePortal pauses the game with
 * timeScale 0 and shows both masks at the portal. The first half moves the cat and camera to the
 * stored destination markers. The second half hides the masks and restores timeScale to 1 unless
 * the room is an AD room. In a root room the exit is recomputed: its y comes from the room
 * controller and its x snaps to the nearest of four window columns.
 */
using UnityEngine;

public class PortalController : MonoBehaviour {

    public GameController gameController;
    public RoomController roomInsideController;
    public GameObject PortalMaskBottom;
    public GameObject PortalMaskTop;
    public GameObject portalMarkerStartingPoint;
    public GameObject portalMarkerDestination;
    public GameObject portalMarkerDestination2;

    /// <summary>
    /// Filled on the first root-room exit with the same four inner column x values that
    /// ObsicleSpawner uses.
    /// </summary>
    private float[] WindowPosition;

    public GameObject portalOutWindow;
    public SaveRoomSupporter saveRoomSupporter;
    public void GoPotal()
    {
    }

	public void InitPortal()
	{
		if (portalOutWindow != null)
			portalOutWindow.SetActive(false);
	}

	public void UseOutPortal()
	{

    }

    /// <summary>
    /// Stores the cat and camera targets that PortalAnimationAfterAction reads.
    /// </summary>
    public void UpdateDestination(Vector3 catPosition, Vector3 camPosition)
    {
        portalMarkerDestination.transform.position = catPosition;
        portalMarkerDestination2.transform.position = camPosition;
	}

	public void UsePortal(Vector3 portalPosition)
    {
        Time.timeScale = 0;
        PortalMaskTop.GetComponent<PortalMask>().portalController = this;
        PortalMaskTop.transform.position = portalPosition;
        PortalMaskBottom.SetActive(true);
        PortalMaskTop.SetActive(true);
    }

    /// <summary>
    /// The cat and camera are first placed at the markers. In a root room both are placed again at
    /// the recomputed exit, with the camera 10 above the cat and at the second marker's x.
    /// </summary>
    public void PortalAnimationAfterAction()
    {
        //고양이 위치 지정
        gameController.SetCatPosition(portalMarkerDestination.transform.position);
        gameController.UsePortalBegine();
        //카메라 위치 지정
        gameController.SetCameraPosition(portalMarkerDestination2.transform.position);

        if (roomInsideController.isRootRoom)
        {
            roomInsideController.ResetMainRoom();
            float height = roomInsideController.GetPortalOutDoor();
            float x = portalMarkerDestination.transform.position.x;

            if (WindowPosition == null)
            {
                WindowPosition = new float[4];
                WindowPosition[0] = -5.55f;
                WindowPosition[1] = -1.85f;
                WindowPosition[2] = 1.85f;
                WindowPosition[3] = 5.55f;
			}
			// Nearest-column search: x 3.0 is 8.55, 4.85, 1.15 and 2.55 away from the columns, so
			// it snaps to 1.85. Because minValue starts at 100, x stays unchanged only when every
			// column is 100 or more away.
			float minValue = 100;
			float nowValue;
			int nearIndex = -1;

            for (int i = 0; i < 4; i++)
            {
                //포탈위치와 거리
                nowValue = Mathf.Abs(WindowPosition[i] - x);
                if (minValue > nowValue)
                {
                    minValue = nowValue;
                    nearIndex = i;
                }
            }
            if (nearIndex >= 0)
            {
                x = WindowPosition[nearIndex];
            }
            portalMarkerDestination.transform.position = new Vector3(x, height, 0);
			if (portalOutWindow != null)
			{
				portalOutWindow.SetActive(true);
				portalOutWindow.transform.position = new Vector3(x, height - 0.6f, 0);
			}
            gameController.SetCatPosition(portalMarkerDestination.transform.position);
            Vector3 camPosition = portalMarkerDestination.transform.position;
            camPosition.x = portalMarkerDestination2.transform.position.x;
            camPosition.y += 10;
            gameController.SetCameraPosition(camPosition);
		}
        else
        {
            roomInsideController.ResetRoom();
            if (roomInsideController.isADRoom)
            {
                saveRoomSupporter.RoomIn();
            }
        }

        if (roomInsideController.isRootRoom)
        {
            gameController.cat.JumpAction();
        }
        else
        {
            gameController.cat.Landing();
        }
        //물방울 이펙트
        gameController.WaterEffectActive(roomInsideController.isWaterRoom);

		// The top mask moves to the exit, so the animation that follows the Next trigger plays
		// there.
		PortalMaskTop.transform.position = portalMarkerDestination.transform.position;
    }

	public void PortalAnimationAfterAction2()
    {
        PortalMaskBottom.SetActive(false);
        PortalMaskTop.SetActive(false);

        gameController.UsePortalEnd(roomInsideController.GetRoomMaxHeight() - 16);
        
		// In an AD room timeScale stays 0, and ActiveInvisibleButtons is called instead.
		if (roomInsideController.isADRoom)
        {
            saveRoomSupporter.ActiveInvisibleButtons();
        }
        else
        {
            Time.timeScale = 1;
        }
    }	

	public void ReturnPotal()
    {
    }

    public void SetDestination(Vector3 destination)
    {
        portalMarkerDestination.transform.position = destination;
    }

    public Vector3 GetPortalOutPosition()
    {
        return portalMarkerDestination.transform.position;
    }
}
