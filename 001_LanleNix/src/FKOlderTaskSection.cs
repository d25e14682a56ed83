/// <summary>Sections of the returning-player tasks: the first section, and a year's count (sections a year times the factor).</summary>
public enum FKOlderTaskSection
{
    OlderTaskSectionStart = 1,
    OlderTaskSectionYear = 1,
    OlderTaskSectionFactor = 4,
}
