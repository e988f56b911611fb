/// <summary>
/// One dog entered in the current race: its gate number, the table row it was drawn from, the
/// section times split from that row, and its win dividend.
/// </summary>
public class DogRacingData
{
	public int hno;
	public SimulatorRecodedData simulData = new SimulatorRecodedData();
	public HorseRunTableData tableData;
	public float dividend;
}
