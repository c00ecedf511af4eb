/*
 * Sets the static volcado after the car has spent five seconds in certain wheel-contact patterns.
 * These are all four wheels off the ground, or both wheels of one axle, or both wheels of one
 * side. Lollipops reads volcado and ends the game. Ground contact is sampled every physics step,
 * but the timer runs only while the race is live.
 */
using UnityEngine;

public class DetecWheel : MonoBehaviour
{
	private float time;

	public WheelCollider carWheelFR;
	public WheelCollider carWheelFL;
	public WheelCollider carWheelBR;
	public WheelCollider carWheelBL;
	public WheelHit hitFR, hitFL, hitBR, hitBL;
	private bool isHitFR, isHitFL, isHitBR, isHitBL;

	public static bool volcado;
	public bool ground;

	private void Start()
	{
		volcado = false;
		ground = true;
	}

	void FixedUpdate()
	{
		isHitFR = carWheelFR.GetGroundHit(out hitFR);
		isHitFL = carWheelFL.GetGroundHit(out hitFL);
		isHitBR = carWheelBR.GetGroundHit(out hitBR);
		isHitBL = carWheelBL.GetGroundHit(out hitBL);

		if (CountDown.EndCount == true && CountDown.endGame == false)
		{
			// A diagonal pair such as FR and BL off matches no branch, so time does not grow. time
			// is cleared only when it reaches 5, so separate spells add up. At a 0.02 s fixed
			// step, 5 s is 250 steps.
			if (!isHitFR && !isHitFL && !isHitBR && !isHitBL)
			{
				time += Time.deltaTime;
				ground = false;
				if (ground == false && time >= 5)
				{
					volcado = true;
					time = 0;
				}
			}
			else if (!isHitFR && !isHitFL)
			{
				time += Time.deltaTime;
				ground = false;
				if (ground == false && time >= 5)
				{
					volcado = true;
					time = 0;
				}
			}
			else if (!isHitBR && !isHitBL)
			{
				time += Time.deltaTime;
				ground = false;
				if (ground == false && time >= 5)
				{
					volcado = true;
					time = 0;
				}
			}
			else if (!isHitFR && !isHitBR)
			{
				time += Time.deltaTime;
				ground = false;
				if (ground == false && time >= 5)
				{
					volcado = true;
					time = 0;
				}
			}
			else if (!isHitFL && !isHitBL)
			{
				time += Time.deltaTime;
				ground = false;
				if (ground == false && time >= 5)
				{
					volcado = true;
					time = 0;
				}
			}
		}
	}
}
