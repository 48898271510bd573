/*
 * One entry in the stage select list, with a number label, a title or placeholder, and locked,
 * unlocked and cleared sprites. It reports taps with its Index. UIStageSelect sets Index, then
 * calls SetRelease, then sets IsClear on each entry.
 */
using UnityEngine;

namespace UI.StageSelect
{
    public class UIStageLevel : MonoBehaviour
    {
        public event ButtonTap OnButtonClick;

        [SerializeField]
        UI2DSprite release;
        [SerializeField]
        UI2DSprite disable;
        [SerializeField]
        UI2DSprite clear;
        [SerializeField]
        UILabel number;
        [SerializeField]
        UILabel selection;
        [SerializeField]
        Collider2D coll;

        int index;

        /// <summary>
        /// Setting the index also writes it to the number label, so entries show 1, 2, 3 as
        /// UIStageSelect assigns i + 1.
        /// </summary>
        public int Index
        {
            get { return index; }
            set
            {
                index = value;
                Number = index.ToString();
            }
        }

        Transform cache;
        /// <summary>
        /// Looks up transform once and reuses it afterwards.
        /// </summary>
        public Transform Cache
        {
            get
            {
                if (cache == null)
                {
                    cache = transform;
                }
                return cache;
            }
        }
        /// <summary>
        /// The GameObject of this entry's parent; UIStageSelect clones entries under it and reads
        /// its grid.
        /// </summary>
        public GameObject Parent
        {
            get { return Cache.parent.gameObject; }
        }

        public bool IsClear
        {
            get { return clear.enabled; }
            set { clear.enabled = value; }
        }

        /// <summary>
        /// Sets the unlocked and locked sprites opposite each other and enables the collider only
        /// when unlocked, so locked entries take no taps. A locked entry gets placeholder text with
        /// zero spacing and one fixed colour on both labels. An unlocked one gets value as its
        /// title.
        /// </summary>
        public void SetRelease(bool isrelease, string value)
        {
            IsRelease = isrelease;
            release.enabled = isrelease;
            disable.enabled = !release.enabled;
            coll.enabled = isrelease;

            if (isrelease)
            {
                Selection = value;
            }
            else
            {
                Color color = Color.white;
                ColorUtility.TryParseHtmlString("#CEBDB8", out color);

                selection.text = "？？？？？？";
                selection.spacingX = 0;
                selection.spacingY = 0;
                selection.floatSpacingX = 0;
                selection.floatSpacingY = 0;
                selection.color = color;
                number.color = color;
            }
        }
        public bool IsRelease { get; private set; }

        public string Number
        {
            get { return number.text; }
            set { number.text = value; }
        }

        public string Selection
        {
            get { return selection.text; }
            set { selection.text = value; }
        }

        public void OnButtonTap()
        {
            if (OnButtonClick != null)
                OnButtonClick(Index);
        }
    }
}
