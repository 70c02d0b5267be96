/// <summary>
/// Which side an agent is on. Agents of the same type are friends; every type except Enemy is a
/// friend of the player.
/// </summary>
public enum E_AgentType
{
	Player,
	Enemy,
	Ally,
}
