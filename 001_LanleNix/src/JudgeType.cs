/// <summary>What the game runs on: a device, an emulator, or an emulator the anti-cheat service names.</summary>
public enum JudgeType
{
    Device = 0,
    Emulator = 1,
    CalsariaEmulator = 2,
}
