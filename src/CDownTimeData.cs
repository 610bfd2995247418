/*
 * Holds one countdown's id, type, shown time and reset flag, with the reset time taken from the
 * constructor.
 */
using UnityEngine;

public class CDownTimeData  
{
    public int timeID;
    public EDownTimeType eDownTimeType;
    public int showDownTime;
    public bool isResetActive;
    public double resetTime;
    public CDownTimeData(double fromTime)
    {
        resetTime = fromTime;
    }
}
