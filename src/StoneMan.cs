using UnityEngine;

/// <summary>
/// A boss body (tag StoneMan), handed out by the level's body pool. Nothing in the game moves,
/// hits or kills it yet, so its effects are empty.
/// </summary>
public class StoneMan : GameCharacter
{
	public override void CharacterDead () {
	}

	public override void BeHittedEffect () {
	}

	public override void ShowMaxLabel () {
	}
}
