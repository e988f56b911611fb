/// <summary>
/// Holds an array of race numbers and a bonus string, with no behavior of its own.
/// </summary>
public class EventData
{
    public int[] raceNo;
    public string bonus;
}
