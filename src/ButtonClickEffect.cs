/*
 * Gives press feedback to the parent of this object, not to the object itself. On pointer down the
 * parent shrinks to 90% over 0.1 s, then bounces back to full size.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonClickEffect : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
    Image _img;
    GameObject _obj;
    void Start () {
        _obj = this.transform.parent.gameObject;
    }
	
    public void OnPointerDown(PointerEventData eventData)
    {
        iTween.ScaleTo(_obj.gameObject, iTween.Hash("scale", new Vector3(0.9f, 0.9f, 0.9f), "time", 0.1f, "delay", 0f, "easetype", iTween.EaseType.linear));
        // The 0.1 s delay means the bounce back starts only after the shrink has ended, so the two
        // scale tweens run one after the other.
        iTween.ScaleTo(_obj.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.25f, "delay", 0.1f, "easetype", iTween.EaseType.easeOutBounce));
    }
    public void OnPointerUp(PointerEventData eventData)
    {

    }

}
