/// <summary>Modes of the special drop activity.</summary>
public static class IDIP_ACT_TYPE
{
    public const int Challenge = 1;
}
