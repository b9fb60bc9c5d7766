using UnityEngine;

//BIBLIOTECA COM OS ENUMS DO PROJETO
public static class Global {

	/// <summary>
	/// Shared collision result for the round.
	/// </summary>
	public enum CollisionStatus {NONE, LANDING, EXPLOSION};

	public static CollisionStatus collisionStatus 	= CollisionStatus.NONE;
}
