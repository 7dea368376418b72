/*
 * Holds a serializable table of mob definitions, each a Boo hash of name, level range, speed,
 * damage and resist list.
 */
using System;

[System.Serializable]
public class MobData {
	protected string FIRE;
	protected string WATER;
	protected string EARTH;
	protected string AIR;
	protected string VOID;
	public Boo.Lang.List DATA;
	public MobData() {
		FIRE = "fire";
		WATER = "water";
		EARTH = "earth";
		AIR = "air";
		VOID = "void";
		// Built after the element strings are set, since the resist lists take their current
		// values; the first entry resists nothing, the second all five.
		DATA = new Boo.Lang.List(new object[] {
			new Boo.Lang.Hash {
					{ "name", "The Tutor" },
					{ "minlvl", 1 },
					{ "maxlvl", 1 },
					{ "speed", 5 },
					{ "dmg", 0 },
					{ "resists", new Boo.Lang.List() }
				},
			new Boo.Lang.Hash {
					{ "name", "Tiny Turtoom" },
					{ "minlvl", 3 },
					{ "maxlvl", 5 },
					{ "speed", 5 },
					{ "dmg", 0 },
					{ "resists", new Boo.Lang.List(new object[] {
							FIRE,
							WATER,
							EARTH,
							AIR,
							VOID
						}, true) }
				}
		}, true);
	}
}
