/*
 * Declares a predicate deciding from a collision, and an optional object, whether it explodes.
 */
using UnityEngine;

public delegate bool CollisionResultsInExplosion(Collision collision, GameObject myObj=null);
