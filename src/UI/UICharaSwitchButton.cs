/*
 * Drives the slider that switches character display. Init places it on the side matching the saved
 * setting. Each tap plays the tween, flips and saves CharaSwitch, and raises buttonevent.
 */
using UnityEngine;

namespace UI
{
    public class UICharaSwitchButton : MonoBehaviour, IUIObject
    {
        [SerializeField]
        TweenPosition sliderbutton;

        bool isswitch;

        public event System.Action buttonevent;
        BaseGameManager manager;
        Vector3 from_point;
        Vector3 to_point;
        float duration;

        public void Init(BaseGameManager _manager)
        {
            manager = _manager;
            from_point = sliderbutton.from;
            to_point = sliderbutton.to;
            duration = sliderbutton.duration;
            // When display is off, the tween endpoints are swapped and the slider is placed at the
            // old end. This way isswitch, which starts false, still means "moved from the start",
            // and the first tap always plays forward to the other side.
            if (!CharaSwitch.IsChara)
            {
                sliderbutton.ResetToBeginning();
                sliderbutton.from = to_point;
                sliderbutton.to = from_point;
                sliderbutton.duration = duration;

                sliderbutton.enabled = false;
                sliderbutton.cachedTransform.localPosition = to_point;
            }
        }

        public void OnHintSlider()
        {
            isswitch = !isswitch;
            sliderbutton.Play(isswitch);
            CharaSwitch.Change();

            if (buttonevent != null)
            {
                buttonevent();
            }
        }

        public void SliderTweenFinish()
        {
        }
    }

}
