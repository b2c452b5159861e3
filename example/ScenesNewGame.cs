// The host's part: the new-game form of the opener (filled in by the new-game work).
public static partial class Scenes
{
}
