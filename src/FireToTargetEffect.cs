/*
 * Visual projectile that flies from one ship toward another. Play loads the effect, parents it 20
 * units above the shooter, aims it with SetTarget and schedules its removal after one second.
 * UpdateMove advances a flight bent by gravity and reports a hit when the target is within 50
 * units.
 */
using UnityEngine;
using System.Collections;

public class FireToTargetEffect : MonoBehaviour
{
	public Vector3 moveSpeed;
	public WarShip target;
	public bool isOver;
	
	public ParticleSystem particleSystem;
	
	
	private void Update()
	{
		// Keeps the effect pointed straight at the target every frame.
		transform.forward = (target.transform.position - transform.position).normalized;
	}
	
	//法炮弹移动
	public bool  UpdateMove()
	{
		bool hit = false;
		// At or below height 0 there is no movement; only removal is scheduled.
		if( transform.position.y > 0 )
		{
			moveSpeed.y += GameManager.GetInstance().gravity * Time.deltaTime;
			transform.forward = moveSpeed;
			transform.position += moveSpeed * Time.deltaTime;
			
			// Any collider within 50 units is checked, but only the target ship counts as a hit.
			Collider[] warShips = Physics.OverlapSphere(transform.position , 50.0f);
			if(warShips.Length > 0)
			{
				for(int i = 0 ; i < warShips.Length ; i++)
				{
					WarShip ship = warShips[i].collider.GetComponent<WarShip>();
					if(ship && ship == target)
					{
						hit = true;
						StartCoroutine(DestoryEffect());
						break;
					}
				}
			}
		}
		else
		{
			StartCoroutine(DestoryEffect());
		}
		return hit;
	}
	
	public IEnumerator DestoryEffect()
	{
		yield return new WaitForSeconds(1.0f);
		if(gameObject)
		{
			Destroy(gameObject);
		}
	}
	
	public void SetCannonBall(Vector3 moveSpeed)
	{
		transform.forward = moveSpeed;
		this.moveSpeed = moveSpeed;
	}
	
	public void SetTarget(WarShip tTarget)
	{
		target = tTarget;
		
		Vector3 speed = GetSpeed(transform.position , target.transform.position , 5000.0f);
		SetCannonBall(speed);
	}
	
	private Vector3 GetSpeed(Vector3 firePosition,Vector3 hitPosition,float bulletSpeed)
	{
		float distance = Vector3.Distance(firePosition,hitPosition);
		Vector3 speedNormal = (hitPosition - firePosition).normalized;
		// For example, 2500 units at 5000 per second gives 0.5 s, so y is reduced by 0.05 times
		// gravity.
		float maxHeightTime = distance/bulletSpeed;
		speedNormal *= bulletSpeed;
		speedNormal.y -= GameManager.GetInstance().gravity * maxHeightTime * 0.1f;
		
		return speedNormal;
	}
	
	public static void Play(WarShip self , WarShip tTarget)
	{
		GameObject go = Resources.Load("Prefabs/ParticleEffect/FireToTargetEffect") as GameObject;
		GameObject obj = Instantiate(go) as GameObject;
		obj.transform.parent = self.transform;
		obj.transform.localPosition = Vector3.zero +  new Vector3(0.0f,20.0f,0.0f);
		FireToTargetEffect effect = obj.GetComponent<FireToTargetEffect>();
		effect.SetTarget(tTarget);
		// For example, ships 600 units apart give a particle size of 300.
		effect.particleSystem.startSize = Vector3.Distance(self.transform.position,tTarget.transform.position) * 0.5f;
		
		effect.StartCoroutine(effect.DestoryEffect());
	}

}
