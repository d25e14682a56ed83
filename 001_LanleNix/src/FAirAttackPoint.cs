/*
 * Marks a plain attack position for air units; adds no behaviour.
 */
using UnityEngine;

public class FAirAttackPoint : FAIAttackPosition
{
    public FAirAttackPoint()
    {
    }
}
