/*
 * Base component for combat agents: it caches its transform in Awake, gathers its HitZone children
 * in Start, and answers the team and distance queries used by damage code.
 */
using UnityEngine;

public class Agent : MonoBehaviour {
	
	protected Transform Transform;
	public E_AgentType AgentType;
	public Vector3 Position { get { return Transform.position;}}
	protected virtual void Awake(){
		Transform = this.transform;	
	}
	
	protected virtual void Start()
	{
		ExplosionTargets = GetComponentsInChildren<HitZone>();
	}
	
	public HitZone[] ExplosionTargets { get; set; }

    public bool IsPlayer
    {
        get
        {
            return this.AgentType == E_AgentType.Player;
        }
    }

    internal bool IsFriend(Agent other)
    {
        // The same type is always friendly, and otherwise two agents are friends unless either one
        // is Enemy, so Player against Enemy is hostile.
        return (other.AgentType == this.AgentType) || (other.AgentType != E_AgentType.Enemy && this.AgentType != E_AgentType.Enemy);
    }

    internal virtual Vector3 ClosestPointOnBounds(Vector3 ExpPosition)
    {
        // Returns the point 1.5 units from this agent toward ExpPosition; when the two coincide,
        // the zero vector normalizes to zero and the agent's own position is returned.
        return this.Transform.position + (ExpPosition - this.Transform.position).normalized * 1.5f;
    }
}
