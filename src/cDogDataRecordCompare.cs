using System.Collections.Generic;

/// <summary>
/// Orders runners by total run time, fastest (smallest SPT) first.
/// </summary>
public class cDogDataRecordCompare : IComparer<DogRacingData>
{
	public int Compare(DogRacingData x, DogRacingData y)
	{
		return x.simulData.SPT.CompareTo(y.simulData.SPT);
	}
}
