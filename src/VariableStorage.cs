/// <summary>
/// A named saved int: the saved variables and the notification conditions use it.
/// </summary>
[System.Serializable]
public class VariableStorage
{
	public string variableId;
	public int value;
}
