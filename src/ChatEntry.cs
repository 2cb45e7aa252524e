/*
 * Plain record for one chat line, holding the kind of kill or death event, its text and whether it
 * belongs to the local player.
 */
using UnityEngine;

public class ChatEntry{
	public enum EntryTypes{
		None,
		MyKill,
		MyDeath,
		AllyKill,
		EnemyKill
	}
	public EntryTypes entryType;
	public string text=string.Empty;
	public bool mine=true;
}
