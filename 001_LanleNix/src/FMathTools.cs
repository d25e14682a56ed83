/*
 * Static helpers for wrapping angles, comparing floats at a given precision and finding a point's
 * distance from a line.
 */
using  UnityEngine;

public class FMathTools : MonoBehaviour
{
    //将[0 360)范围外的角度归到[0 360)范围内
    public static float NormalAngel(float angle)
    {
        // Adds or subtracts whole turns: -30 becomes 330 and 725 becomes 5.
        while (angle > 360f) { angle -= 360f; }
        while (angle < 0) { angle += 360f; }
        return angle;
    }
    //float比较，precies-保留小数位数
    public static int IsEqual(float a, float b, int precies)
    {
        // Returns the difference of the scaled, rounded values, so 0 means equal. For example,
        // 1.234 and 1.236 with precision 2 give 123 - 124 = -1. A precision of 0 or less compares
        // the floored values.
        int p = (int)(Mathf.Pow(10f, precies));
        int i = 0, j = 0;
        if (precies <= 0)
        {
            i = Mathf.FloorToInt(a); j = Mathf.FloorToInt(b);
        }
        else
        {
            i = Mathf.RoundToInt(a * p); j = Mathf.RoundToInt(b * p);
        }
        p = i - j;
        return p;
    }
    //float Precision-精度
    public static bool IsEqualPrecision(float a, float b, float Precision)
    {
        if (Mathf.Abs(a - b) < Precision)
        {
            return true;
        }
        return false;
    }
    //float 比较
    public static bool isEqualFloat(float a, float b)
    {
        // The tolerance is float.Epsilon, the smallest positive float.
        if (a >= (b - float.Epsilon) && a <= (b + float.Epsilon))
        {
            return true;
        }
        return false;
    }


    //用来求点(targetPoint)到你所在的这条直线(由originPoint和direction决定)的距离
    public static float DistanceToRay(Vector3 targetPoint, Vector3 originPoint, Vector3 direction)
    {
        //利用单位法向量
        //如果CrossValue的模长为0，那么说明targetPoint和originPoint在同一条直线上
        float dis = Vector3.Cross(direction, targetPoint - originPoint).magnitude;
        return dis;
    }

    public float Q_rsqrt(float number)
    {
        return 1.0f;
    }

}
