/*
 * Attack position subtype used as a leave point; it adds no behaviour of its own.
 */
using UnityEngine;

public class FLeavePoint : FAIAttackPosition
{
    public FLeavePoint()
    {
    }

    void Start()
    {
 
    }
}
