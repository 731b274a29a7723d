/*
 * Keeps clip names set in the Inspector and plays them on one legacy Animation component. Each
 * Play method starts one clip by name on _animation.
 */
using UnityEngine;

public class AnimatorController : MonoBehaviour 
{
    public string Deth_Animation;
    public string Idle1_Animation;
    public string Idle2_Animation;
    public string GetHit_Animation;
    public string Walking_Animation;
    public string Running_Animation;
	public string inToDeth_Animation;
	public string IdelBite_Animation;
	public string RunningBite_Animation;
    public Animation _animation;
   

    private void PlayDethAnimation() 
    {
        _animation.Play(Deth_Animation);
    }

    private void PlayIdleAnimation()
    {      
        // The int overload of Random.Range excludes its upper bound, so it returns 0 or 1 and each
        // idle clip is picked about half the time.
        string randomIdleName = Random.Range(0, 2) == 0 ? Idle1_Animation : Idle2_Animation;

        _animation.Play(randomIdleName);
    }
    private void PlayHitAnimation()
    {
        _animation.Play(GetHit_Animation);
    }
    private void PlayRunningAnimation()
    {
        _animation.Play(Running_Animation);
    }
    private void PlayWalkingAnimation()
    {
        _animation.Play(Walking_Animation);
    }
	private void PlayRunningBiteAnimation()
	{
		_animation.Play (RunningBite_Animation);
	}
	private void PlayWalkingBiteAnimation()
	{
		_animation.Play (IdelBite_Animation);
	}
}
