/// <summary>
/// A piece part that goes back and forth.
/// </summary>
public class PingPongEventObject : StageEventBase
{
}
