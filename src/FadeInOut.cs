/*
 * Fades the screen through FadeImage and back again. Call_Fade must be started as a coroutine,
 * usually through the static _instance, which the last object to run Awake sets. It waits, then
 * tweens the image alpha up to 1. When that tween completes, OnFadeComplete tweens the alpha back
 * to 0. SpriteFade is the per-frame callback both tweens drive, and it changes only the alpha.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

public class FadeInOut : MonoBehaviour
{

    public static FadeInOut _instance;

    public GameObject FadeImage;
    void Awake()
    {
        _instance = this;
    }

    public IEnumerator Call_Fade(float _delay)
    {
        yield return new WaitForSeconds(_delay);
        // The tween starts from the alpha read at this moment, so a fade started while the image
        // is partly visible continues from that value instead of jumping to 0.
        iTween.ValueTo(FadeImage.gameObject, iTween.Hash("from", FadeImage.gameObject.GetComponent<Image>().color.a, "to", 1, "Time", 0.5f, "easetype", iTween.EaseType.linear, "OnUpdate", "SpriteFade", "OnComplete", "OnFadeComplete", "OnCompleteTarget", gameObject, "onupdatetarget", gameObject));
    }
    void SpriteFade(float _val)
    {
        FadeImage.gameObject.GetComponent<Image>().color = new Color(FadeImage.gameObject.GetComponent<Image>().color.r,
                                                                    FadeImage.gameObject.GetComponent<Image>().color.g,
                                                                    FadeImage.gameObject.GetComponent<Image>().color.b, 
                                                                    _val);
    }

    void OnFadeComplete()
    {
        // The image holds fully opaque for 0.15 s, then fades out over 0.5 s.
        iTween.ValueTo(FadeImage.gameObject, iTween.Hash("from", FadeImage.gameObject.GetComponent<Image>().color.a, "to", 0, "Time", 0.5f, "delay", 0.15f, "easetype", iTween.EaseType.linear, "OnUpdate", "SpriteFade", "onupdatetarget", gameObject));
    }
}
