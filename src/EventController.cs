/*
 * Passes each parameterless call on to the method of the same name on the EnemyController in ec.
 */
using UnityEngine;

public class EventController : MonoBehaviour {

	public EnemyController ec;

	public void Attack()
	{
		ec.Attack ();
	}
	public void PullArrow()
	{
		ec.PullArrow ();
	}
	public void ReleaseArrow()
	{
		ec.ReleaseArrow ();
	}
	public void CrossbowShoot()
	{
		ec.CrossbowShoot ();
	}
	public void RifleShoot()
	{
		ec.RifleShoot ();
	}
	public void OnWandAttack()
	{
		ec.OnWandAttack ();
	}
	public void FireStart()
	{
		ec.FireStart ();
	}
}
