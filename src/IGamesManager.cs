/// <summary>
/// Marks the mini-game managers; nothing is called through it.
/// </summary>
public interface IGamesManager
{
}
