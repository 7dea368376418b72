using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Deploys the slot's troop in front of the castle. Each troop walks out (Walk), then does its
/// type's special every few seconds (Archer FireBow, Stoner ThrowBoulder, Scout BlowTrumpet on the
/// first mob in its "attackrange"; Healer and Druid Casting: the Healer heals the tower by "heal", the
/// Druid hits the mob), takes the damage of mobs that reach it, and dies (Death).
/// </summary>
public class TroopBattleScript : BattleScript
{
	public static float WALK_DISTANCE = 2f;
	public static float WALK_SPEED = 1f;
	public static float CONTACT_RANGE = 0.5f;
	public static float DEATH_TIME = 1f;

	class Troop
	{
		public GameObject go;
		public AnimatorController anim;
		public TroopInfo info;
		public TROOP_STATE state;
		public float timer;
		public float hitTimer;
	}

	private List<Troop> troops = new List<Troop>();

	protected override bool useItem(ItemInfo item)
	{
		GameObject prefab = Resources.Load("Prefabs/Troop") as GameObject;
		TroopInfo info = item as TroopInfo;
		if(prefab == null || info == null)
		{
			return false;
		}
		Troop t = new Troop();
		t.info = info.clone();
		t.go = Instantiate(prefab, lanes.Castle.position, Quaternion.identity) as GameObject;
		t.go.name = info.name;
		t.anim = t.go.GetComponent<AnimatorController>();
		t.anim.Setup(AnimationData.troopAnimations, null);
		t.anim.Play("Walk");
		t.state = TROOP_STATE.WALKING;
		troops.Add(t);
		return true;
	}

	float data(Troop t, string name, float def)
	{
		return (float)t.info.getBattleDataValue(name, def);
	}

	void Update()
	{
		if(isGamePaused || troops.Count == 0)
		{
			return;
		}
		// Taken once a frame; a mob that a troop killed this frame is passed over.
		List<MobController> mobs = lanes.liveMobs;
		foreach(Troop t in troops.ToArray())
		{
			// Once the level is over troops no longer act, but a dying one still dies away.
			if(!lanes.isLevelOver || t.state == TROOP_STATE.DIEING)
				updateTroop(t, mobs);
		}
	}

	void updateTroop(Troop t, List<MobController> mobs)
	{
		float dt = Time.deltaTime;
		Vector3 pos = t.go.transform.position;
		if(t.state == TROOP_STATE.DIEING)
		{
			t.timer -= dt;
			if(t.timer <= 0)
			{
				t.state = TROOP_STATE.DEAD;
				troops.Remove(t);
				Destroy(t.go);
			}
			return;
		}
		if(t.state == TROOP_STATE.WALKING)
		{
			float left = lanes.castleX + lanes.fireSign * WALK_DISTANCE - pos.x;
			float step = Mathf.Min(Mathf.Abs(left), WALK_SPEED * dt);
			pos.x += lanes.fireSign * step;
			t.go.transform.position = pos;
			if(Mathf.Abs(left) <= step)
			{
				t.state = TROOP_STATE.BEING_USEFUL;
			}
		}
		else if(t.state == TROOP_STATE.BEING_USEFUL)
		{
			t.timer -= dt;
			if(t.timer <= 0 && useSpecial(t, pos, mobs))
			{
				t.timer = data(t, "rate", 2f);
			}
		}
		takeHits(t, pos, dt, mobs);
	}

	/// <summary>False when there was nothing to do it on.</summary>
	bool useSpecial(Troop t, Vector3 pos, List<MobController> mobs)
	{
		if(t.info.troopType == TroopInfo.TroopType.Healer)
		{
			if(!BattleFieldLogic.instance.healTower((int)data(t, "heal", 1f), HEAL_TYPE.TROOP))
			{
				return false;
			}
			t.anim.Play("Casting");
			return true;
		}
		Vector2 range = (Vector2)t.info.getBattleDataValue("attackrange", new Vector2(0, 4));
		foreach(MobController mob in mobs)
		{
			float dist = lanes.fireSign * (mob.transform.position.x - pos.x);
			if(mob.isAlive && dist >= range.x && dist <= range.y)
			{
				t.anim.Play(special(t.info.troopType));
				mob.takeDamage(data(t, "damage", 1f), MOB_DAMAGE_TYPES.TROOP, null);
				return true;
			}
		}
		return false;
	}

	static string special(TroopInfo.TroopType type)
	{
		if(type == TroopInfo.TroopType.Archer)
		{
			return "FireBow";
		}
		if(type == TroopInfo.TroopType.Stoner)
		{
			return "ThrowBoulder";
		}
		return (type == TroopInfo.TroopType.Scout) ? "BlowTrumpet" : "Casting";
	}

	/// <summary>Each damageDelay in touch with a mob costs the troop that mob's damage.</summary>
	void takeHits(Troop t, Vector3 pos, float dt, List<MobController> mobs)
	{
		foreach(MobController mob in mobs)
		{
			if(mob.isAlive && Mathf.Abs(mob.transform.position.x - pos.x) <= CONTACT_RANGE)
			{
				t.hitTimer += dt;
				if(t.hitTimer >= mob.mobInfo.damageDelay)
				{
					t.hitTimer = 0;
					t.info.hitpoints -= mob.mobInfo.damage;
					Debug.Log(t.info.name + " takes " + mob.mobInfo.damage + " damage");
				}
				break;
			}
		}
		if(t.info.isDead())
		{
			t.state = TROOP_STATE.DIEING;
			t.timer = DEATH_TIME;
			t.anim.Play("Death");
		}
	}
}
