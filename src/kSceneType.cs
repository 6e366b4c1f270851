/// <summary>
/// ChangeScene loads the scene whose name equals the value's ToString.
/// </summary>
public enum kSceneType
{
	TopScene,
	ResultScene,
	BuyCoinScene
}
