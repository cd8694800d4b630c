using UnityEngine;

/// <summary>
/// One tweened element of a page: Call_Anim scales it in to its Awake scale, Reverse_Anim out to zero.
/// </summary>
public class TweenHandler : MonoBehaviour
{
	public float mf_Time = 0.3f;
	Vector3 m_Scale;

	void Awake ()
	{
		m_Scale = transform.localScale;
	}

	public void Call_Anim ()
	{
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", m_Scale, "time", mf_Time, "easetype", iTween.EaseType.spring));
	}

	public void Reverse_Anim ()
	{
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", Vector3.zero, "time", mf_Time, "easetype", iTween.EaseType.linear));
	}
}
