namespace Crosstales.Games.OustSanta
{
    /// <summary>States of the game. Menu comes first, so a new GameData starts at the menu.</summary>
    public enum State
    {
        Menu,
        Pause,
        About,
        Instruction,
        Finish,
        Playing,
        SpeedHackDetected,
        MemoryCheatingDetected,
        InjectionDetected,
        GenuineBroken
    }
}
