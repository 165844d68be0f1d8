/// <summary>
/// A run-wide bonus kind and its amount; type -1 means none.
/// </summary>
public class GameRunBuff
{
    public int type = -1;
    public int value;
}
