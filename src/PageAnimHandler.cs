/*
 * Plays or reverses the tweens of every TweenHandler found once in Awake on this object and its
 * children. MenuHandler calls Call_TweenIn and Call_TweenOut on pages, and null entries are
 * skipped.
 */
using UnityEngine;


public class PageAnimHandler : MonoBehaviour {

	public TweenHandler[] Tween_Objs;

    bool mb_FstTime;

	void OnEnable()
	{
        if (!mb_FstTime)
        {
            mb_FstTime = true;
            return;
        }
		
	}

	void Awake()
	{
		Tween_Objs = this.gameObject.GetComponentsInChildren<TweenHandler>();
	}



	public void Call_TweenIn()
	{
		for (int i = 0; i < Tween_Objs.Length; i++)
		{
			if (Tween_Objs[i] != null)
			{
				Tween_Objs [i].Call_Anim ();
			}
		}
	}

	public void Call_TweenOut()
	{
		for (int i = 0; i < Tween_Objs.Length; i++)
		{
			if (Tween_Objs[i] != null)
			{
				Tween_Objs [i].Reverse_Anim ();
			}
		}
	}

}
