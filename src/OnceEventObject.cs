/// <summary>
/// A piece part that acts only once: Occur() marks it, Occured tells it.
/// </summary>
public class OnceEventObject : StageEventBase
{
	public bool Occured { get; private set; }

	public void Occur()
	{
		Occured = true;
	}
}
