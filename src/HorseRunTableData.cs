/// <summary>
/// One row of the runner table in Resources/Table/HorseRunTableData; the field names are the
/// JSON keys. r_i is the band index 0..99, t_c and t_g are the opening and closing run times in
/// seconds, h_k is a HorseRunTypeDefine run type and o_p the rating, higher being stronger.
/// </summary>
public class HorseRunTableData
{
	public int uid;
	public int r_i;
	public float t_c;
	public float t_g;
	public float rec2;
	public string h_k;
	public int o_p;
}
