/*
 * Keeps the camera at its starting offset from the target while play is running, easing X at a
 * fixed rate and Z at a rate that ramps up until Z locks on; height never changes.
 */
using UnityEngine;

public class CameraFllow : MonoBehaviour
{
    private void Start()
    {
        target = GameManger.getCurCar.transform;
        startDir = transform.position - target.position;
        toPosX = toPosZ = transform.position;
        myTransform = transform;
    }

    private void LateUpdate()
    {
        if (GameDate.gameStatus == GameStatus.Gaming)
        {
            // time holds the last non-Gaming moment, so following only begins 0.6 s after play
            // starts.
            if (Time.time - time >= 0.6f)
            {
                if (followSpeed < 28f)
                {
                    // Eases toward 30, so it crosses 28 and is then clamped; e.g. from 0 with
                    // deltaTime 0.02 it gains 6.
                    followSpeed += (30f - followSpeed) * Time.deltaTime * 10f;
                }
                else
                {
                    followSpeed = 28f;
                }
                Vector3 destination = target.position + startDir;
                toPosX += (destination - toPosX) * Time.deltaTime * 6f;
                if (followSpeed != 28f)
                {
                    toPosZ += (destination - toPosZ) * Time.deltaTime * followSpeed;
                }
                else
                {
                    // Once the speed is capped, Z snaps straight to the goal instead of easing.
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

    private float followSpeed;

    private Transform targetPos;
}
