using System;

/// <summary>
/// Names the target type a buff class acts on; FBuffBase.BuffTargetType reads it.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = true)]
public class BuffTypeAttribute : Attribute
{
    public EBufTargetType targetType;

    public BuffTypeAttribute(EBufTargetType type)
    {
        targetType = type;
    }
}
