/*
 * Reports pointer enter and exit over a text to GameCtrl. isOverText and curTouchText are static,
 * so all items share them, while each item keeps its own exit cooldown.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TouchItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
    public static bool isOverText = false;
    public static  Text curTouchText;
    void Start() {
        curTouchText = GetComponentInParent<Text>();
    }

    public void OnPointerEnter(PointerEventData eventData) {
        isOverText = true;
        // Within 0.3 s after this item's exit, re-entering the same text is not reported again.
        if (isAnimPlaying && curTouchText == GetComponentInParent<Text>()) {
            return;
        }
        curTouchText = GetComponentInParent<Text>();
        GameCtrl.instance.OnTouchEnter(curTouchText);

    }

    public void OnPointerExit(PointerEventData eventData) {
        isOverText = false;
        if (!isAnimPlaying) {
            GameCtrl.instance.OnTouchExit(curTouchText);
            isAnimPlaying = true;
            Invoke("TextAnimOver", 0.3f);
        }
    }

    bool isAnimPlaying = false;

    private void TextAnimOver() {
        isAnimPlaying = false;
    }

}
