/// <summary>
/// Declares no members; its default value is zero.
/// </summary>
public enum EnemyState
{
}
