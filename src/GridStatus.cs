/// <summary>
/// A grid's running health-bar change (its target and the callback at its end), carried over when
/// an entity moves to another grid (Grid.GetGradualStatus / SetGradualStatus).
/// </summary>
public class GridStatus
{
    public float to;
    public VoidCallback gradualChangeCallback;
}
