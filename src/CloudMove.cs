/*
 * Drifts each cloud in cloudTranArray rightward every frame at its own speed, and jumps it back to
 * leftLimit once its local x passes rightLimit, so the clouds loop without end.
 */
using UnityEngine;

public class CloudMove : MonoBehaviour 
{
    public float leftLimit;
    public float rightLimit;
    public Transform[] cloudTranArray;
    public float[] moveSpeedArray;

    void Update () 
    {
        MoveRight();
    }

    private void MoveRight()
    {
        Vector3 localPosVec = Vector3.zero;
        // Speeds are matched to clouds by index, so moveSpeedArray needs at least as many entries
        // as cloudTranArray.
        for (int i = 0; i < cloudTranArray.Length; i++)
        {
            //向右移动  
            localPosVec = cloudTranArray[i].localPosition;
            localPosVec.x += moveSpeedArray[i] * Time.deltaTime;
            cloudTranArray[i].localPosition = localPosVec;
            if (cloudTranArray[i].localPosition.x > rightLimit)
            {
                localPosVec = cloudTranArray[i].localPosition;
                localPosVec.x = leftLimit;
                cloudTranArray[i].localPosition = localPosVec;
            }
        }
    }
}
