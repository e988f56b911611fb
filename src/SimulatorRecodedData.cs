/// <summary>
/// Section times in seconds for one runner. The racers read S1T..S9T by name through
/// reflection, so these must stay public fields; a section left at zero ends the list.
/// </summary>
public class SimulatorRecodedData
{
	public int hno;

	public float S1T;
	public float S2T;
	public float S3T;
	public float S4T;
	public float S5T;
	public float S6T;
	public float S7T;
	public float S8T;
	public float S9T;

	public float G1T;
	public float SPT;
}
