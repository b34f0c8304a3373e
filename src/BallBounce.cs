/*
 * Adds a random bounce to the ball on each collision while it is loose or being passed, sets the
 * sprite's spin animation and plays a bounce sound scaled by impact. Start picks a sideways bias,
 * horizBounceMultiplier, from gear ownership and side. A collision of an active arrow sends it
 * through ArrowReset instead.
 */
using UnityEngine;

public class BallBounce : MonoBehaviour 
{
	public float extraBounce;
	public float spinFactor;
	public GameObject ballSprite;
	public float minimumVerticalBounce;
	public float minimumHorizontalMomentum;
	public float minimumMomentumForCamPan;
	public float horizBounceMultiplier;
	public AudioClip ballBounce;
	public AudioClip ballCatch;
	public float maxVelocityForSound;

	// Use this for initialization
	void Start () 
	{
		// The bias applies only outside auto mode and when gearItem[6] is owned. Its sign follows
		// the player's side: +0.25 when the player's team is home and -0.25 when it is away.
		if (BigData._rink.GetComponent<RinkManager>().rinkinfo.playersTeam != "auto")
		{
			if (BigData._seasonManager.GetComponent<SeasonManager>().gearItem[6].owned)
			{
				if (BigData._rink.GetComponent<RinkManager>().rinkinfo.homeTeam == BigData._seasonManager.GetComponent<SeasonManager>().playerTeam)
				{
					horizBounceMultiplier = 0.25f;
				}
				else
				{
					horizBounceMultiplier = - 0.25f;
				}
			}
			else
			{
				horizBounceMultiplier = 0;
			}
		}
		else
		{
			horizBounceMultiplier = 0;
		}
	}
	
	void OnCollisionEnter()
	{
		// this section only occurs when the ball is being passed or loose.
		if (GetComponent<Rigidbody>().useGravity && !GetComponent<BallManager>().isArrow)
		{
			float bounceMomentum;
			// Momentum is two thirds of the summed absolute velocity components, scaled by
			// extraBounce: velocity (3, -6, 0) with extraBounce 1 gives 9 / 3 × 2 = 6.
			bounceMomentum = (Mathf.Abs(GetComponent<Rigidbody>().velocity.x) + Mathf.Abs(GetComponent<Rigidbody>().velocity.y) + Mathf.Abs(GetComponent<Rigidbody>().velocity.z))/3*2;
			bounceMomentum *= extraBounce;

			if (bounceMomentum >= spinFactor)
			{
				AddSpin();
			}
			else
			{
				RemoveSpin();
			}

			// Each component starts uniform in ±momentum/2. The code then raises y to at least
			// minimumVerticalBounce and pushes x and z out to at least minimumHorizontalMomentum
			// in size, with a zero value going positive.
			Vector3 bounceVector = new Vector3((Random.value-0.5f)*bounceMomentum, (Random.value-0.5f)*bounceMomentum, (Random.value-0.5f)*bounceMomentum);
			if (bounceVector.y < minimumVerticalBounce)
			{
				bounceVector.y = minimumVerticalBounce;
			}
			if (bounceVector.x < 0)
			{
				if (bounceVector.x > -minimumHorizontalMomentum)
				{
					bounceVector.x = -minimumHorizontalMomentum;
				}
			}
			else
			{
				if (bounceVector.x < minimumHorizontalMomentum)
				{
					bounceVector.x = minimumHorizontalMomentum;
				}	
			}
			if (bounceVector.z < 0)
			{
				if (bounceVector.z > -minimumHorizontalMomentum)
				{
					bounceVector.z = -minimumHorizontalMomentum;
				}
			}
			else 
			{
				if (bounceVector.z < minimumHorizontalMomentum)
				{
					bounceVector.z = minimumHorizontalMomentum;
				}
			}

			bounceVector.x = bounceVector.x *1.3f;  //a little extra bounce.  It just flies off sideways too much out of the box
			bounceVector.y = bounceVector.y / 1.3f;

			// With a bias of 0.25, x ends at 1.3 × 1.25 = 1.625 times its clamped value.
			bounceVector.x = bounceVector.x + (bounceVector.x*horizBounceMultiplier);

			GetComponent<Rigidbody>().velocity += bounceVector;

			if (bounceMomentum > minimumMomentumForCamPan)
			{
				BigData._camera.SendMessage("OnUpdatePanTarget", gameObject.transform.position);
			}

			// Volume rises linearly with momentum and reaches 1 at maxVelocityForSound.
			float volume = bounceMomentum/maxVelocityForSound;
			GetComponent<AudioSource>().volume = volume;
			GetComponent<AudioSource>().PlayOneShot(ballBounce);

			//fire crowd whoaa only when ball is shot.
			if (GetComponent<BallManager>().beingPassed)
			{
				// Cleared on the first bounce, so the crowd reaction fires once per throw.
				GetComponent<BallManager>().beingPassed = false;
				BigData._rink.SendMessage("OnPlayCrowdOoh");
			}
		}

		if (GetComponent<BallManager>().isArrow && GetComponent<BallManager>().isActiveAndEnabled)
		{
			SendMessage("ArrowReset");
		}
	}

	void PlayCatchAudio()
	{
		GetComponent<AudioSource>().volume = 1;
		GetComponent<AudioSource>().PlayOneShot(ballCatch);
	}

	void AddSpin()
	{
		if (GetComponent<Rigidbody>().velocity.x > 0)
		{
			ballSprite.GetComponent<Animator>().SetBool("spinning_cw_med", true);
			ballSprite.GetComponent<Animator>().SetBool("spinning_ccw_med", false);
		}
		else
		{
			ballSprite.GetComponent<Animator>().SetBool("spinning_ccw_med", true);
			ballSprite.GetComponent<Animator>().SetBool("spinning_cw_med", false);
		}
	}

	void RemoveSpin()
	{
		ballSprite.GetComponent<Animator>().SetBool("spinning_cw_med", false);
		ballSprite.GetComponent<Animator>().SetBool("spinning_ccw_med", false);
	}

	void AddRandomBounce()
	{
		// Each component is uniform in ±extraBounce/2 before the tenfold scale, so an extraBounce
		// of 1 adds up to 5 per axis.
		Vector3 tmpVector = new Vector3( (Random.value*extraBounce - extraBounce/2), (Random.value*extraBounce - extraBounce/2), (Random.value*extraBounce - extraBounce/2));
		tmpVector *= 10;
		GetComponent<Rigidbody>().velocity += tmpVector;
	}
}
