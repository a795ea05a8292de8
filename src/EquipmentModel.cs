/// <summary>
/// Plain data holder: an id, a Name and a resource name, with no behaviour.
/// </summary>
public class EquipmentModel
{
	public int id;
	public string Name;
	public string resourceName;
}
