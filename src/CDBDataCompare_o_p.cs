using System.Collections.Generic;

/// <summary>
/// Orders runners by rating, strongest (highest o_p) first.
/// </summary>
public class CDBDataCompare_o_p : IComparer<DogRacingData>
{
	public int Compare(DogRacingData x, DogRacingData y)
	{
		return y.tableData.o_p.CompareTo(x.tableData.o_p);
	}
}
