using UnityEngine;

/// <summary>
/// A mob on the field: walks toward the castle at its speed, hits the tower every damageDelay
/// once there, takes damage and dies.
/// </summary>
public class MobController : TOEMonoBehavior
{
	public static float SPEED_SCALE = 0.2f;
	public static float ATTACK_RANGE = 0.5f;
	public static float DEATH_TIME = 1f;

	public MobInfo mobInfo;
	public MOB_STATE state;
	private MobLaneManager laneManager;
	private float timer;

	public void init(MobInfo info, MobLaneManager lanes)
	{
		mobInfo = info;
		mobInfo.currentHP = mobInfo.maxHP;
		laneManager = lanes;
		state = MOB_STATE.WALKING;
	}

	public bool isAlive
	{
		get { return state != MOB_STATE.DIEING && state != MOB_STATE.DEAD; }
	}

	void Update()
	{
		if(isGamePaused || mobInfo == null)
		{
			return;
		}
		// A dying mob goes even after the level ended (the last kill ends it).
		if(state == MOB_STATE.DIEING)
		{
			timer -= Time.deltaTime;
			if(timer <= 0)
			{
				state = MOB_STATE.DEAD;
				Destroy(gameObject);
			}
			return;
		}
		if(laneManager.isLevelOver)
		{
			return;
		}
		if(state == MOB_STATE.IDLE)
		{
			timer -= Time.deltaTime;
			if(timer <= 0)
			{
				state = MOB_STATE.WALKING;
			}
			return;
		}
		Vector3 pos = transform.position;
		float dist = Mathf.Abs(laneManager.castleX - pos.x) - ATTACK_RANGE;
		if(state == MOB_STATE.WALKING)
		{
			if(dist <= 0)
			{
				state = MOB_STATE.ATTACKING;
				timer = mobInfo.damageDelay;
			}
			else
			{
				pos.x += -laneManager.fireSign * Mathf.Min(dist, mobInfo.moveSpeed * SPEED_SCALE * Time.deltaTime);
				transform.position = pos;
			}
		}
		else if(state == MOB_STATE.ATTACKING)
		{
			timer -= Time.deltaTime;
			if(timer <= 0)
			{
				timer += mobInfo.damageDelay;
				laneManager.damageTower(this);
			}
		}
	}

	/// <summary>Stands still for the given seconds, then walks on.</summary>
	public void stop(float seconds)
	{
		if(isAlive)
		{
			state = MOB_STATE.IDLE;
			timer = seconds;
		}
	}

	/// <summary>
	/// An element (a missile's, a spell's) does nothing to a mob resistant to it. True when this
	/// damage killed the mob.
	/// </summary>
	public bool takeDamage(float amount, MOB_DAMAGE_TYPES how, string element)
	{
		if(!isAlive || (element != null && mobInfo.isResistant(element)))
		{
			return false;
		}
		mobInfo.currentHP -= amount;
		if(!mobInfo.isDead())
		{
			return false;
		}
		state = MOB_STATE.DIEING;
		timer = DEATH_TIME;
		laneManager.mobKilled(this, how);
		return true;
	}
}
