/*
 * Each time the ball is enabled, after about 0.01 s a roll from 0 to 9 either breaks it or keeps
 * it shown, with even odds.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
	public GameObject breakEffect;

	public string playName = "ballbreak2";
	void OnEnable()
	{
		Invoke("Break", 0.01f);
	}

	void Break()
	{
		// Values 0 to 4 break the ball: the effect is shown and its animation played, and the ball
		// is hidden.
		if (Random.Range(0, 10) < 5)
		{
			breakEffect.SetActive(true);
			breakEffect.GetComponent<Animator>().Play(playName);
			gameObject.SetActive(false);
		}
		else
		{
			breakEffect.SetActive(false);
			gameObject.SetActive(true);
		}
	}
}
