using UnityEngine;
using System.Collections;

/// <summary>
/// 	This class maps the board keys to the background names, so that each board size has a background to start off with.
/// </summary>
public class Towerbackground {
	/// <summary>
	/// Board keys mapped to their background names.
	/// </summary>
	Hashtable boardbackgrounds;
	/// <summary>
	/// Initializes a new instance of the <see cref="Towerbackground"/> class.
	/// </summary>
	public Towerbackground ()
	{
		// Keys are lower-case with underscores. Hashtable.Add throws on a repeated key, so each
		// key may appear only once.
		boardbackgrounds = new Hashtable();
		boardbackgrounds.Add("askagard", "Askagard");
		boardbackgrounds.Add("basic", "Basic");
		boardbackgrounds.Add("bottom_heavy", "BottomHeavy");
		boardbackgrounds.Add("diamond_mining", "DiamondMining");
		boardbackgrounds.Add("double_decker", "DoubleDecker");
		boardbackgrounds.Add("frozen_wastes", "FrozenWastes");
		boardbackgrounds.Add("keyhole", "KeyHole");
		boardbackgrounds.Add("one_ring", "TheOneRing");
		boardbackgrounds.Add("one_ring_junior", "TheOneRingJunior");		
		boardbackgrounds.Add("small_basic", "SmallBasic");
		boardbackgrounds.Add("top_heavy", "TopHeavy");
		boardbackgrounds.Add("twin_towers", "TheTwinTowers");
		boardbackgrounds.Add("tutorial", "Tutorial");
		boardbackgrounds.Add("vault", "TheVault");
		boardbackgrounds.Add("warren", "TheWarren");
		boardbackgrounds.Add("xfactor", "XFactor");
		boardbackgrounds.Add("barricades", "Barricades");
	}
	/// <summary>
	/// This function returns the background name for the key into boardbackgrounds, or null if the key is unknown.
	/// </summary>
	public string getBGName(string keyval)
	{
		// The lookup is case-sensitive, so "Basic" is unknown and gives null. A null key throws
		// instead of returning null.
		if (!boardbackgrounds.ContainsKey(keyval))
			return null;
		return boardbackgrounds[keyval] as string;
	}
}
