/// <summary>
/// Which side an agent is on: the player's or the enemies'. Agents of the same side are friends.
/// </summary>
public enum E_AgentType
{
	Player,
	Enemy,
}
