using System.Collections.Generic;

/// <summary>
/// Win odds of one race. listHorseNum holds the hno values in rating order, and dicPof/dicRof
/// hold the odds and win shares under the keys POF1../ROF1.. in that same order.
/// </summary>
public class SingleDividendData
{
	public List<string> listHorseNum;
	public Dictionary<string, double> dicPof;
	public Dictionary<string, double> dicRof;
}
