/// <summary>
/// An empty marker interface that declares no members.
/// </summary>
public interface InterfacePlayerStateEffect
{
}
