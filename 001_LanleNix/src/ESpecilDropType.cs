/// <summary>
/// The special drop a team PVE map shows.
/// </summary>
public enum ESpecilDropType
{
    IDIP = 1,
    SCORE_DOUBLE = 2,
}
