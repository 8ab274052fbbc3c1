using UnityEngine;

public class CameraFllow : MonoBehaviour
{
    private void Start()
    {
        target = GameManger.getCurCar.transform;
        startDir = base.transform.position - target.position;
        toPosX = (toPosZ = base.transform.position);
        myTransform = base.transform;
    }

    private void LateUpdate()
    {
        if (GameDate.gameStatus == GameStatus.Gaming)
        {
            if (Time.time - time >= 0.6f)
            {
                if (fllowSpeed < 28f)
                {
                    fllowSpeed += (30f - fllowSpeed) * Time.deltaTime * 10f;
                }
                else
                {
                    fllowSpeed = 28f;
                }
                Vector3 destination = target.position + startDir;
                toPosX += (destination - toPosX) * Time.deltaTime * 6f;
                if (fllowSpeed != 28f)
                {
                    toPosZ += (destination - toPosZ) * Time.deltaTime * fllowSpeed;
                }
                else
                {
                    toPosZ = destination;
                }
                myTransform.position = new Vector3(toPosX.x, myTransform.position.y, toPosZ.z);
            }
        }
        else
        {
            time = Time.time;
        }
    }

    public Transform target;

    private Vector3 startDir;

    private Vector3 toPosX;

    private Vector3 toPosZ;

    private Transform myTransform;

    private float time;

    private float fllowSpeed;

    private Transform targetPos;
}
