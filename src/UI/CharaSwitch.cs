/*
 * Keeps whether characters are shown as a static flag. It is loaded from PlayerPrefs before the
 * first scene, defaulting to on, and Change flips it and saves it at once.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// キャラ表示のオンオフ状態を保持するクラス
    /// </summary>
    public class CharaSwitch
    {
        /// <summary>
        /// trueだったらキャラ表示
        /// </summary>
        public static bool IsChara
        {
            get;
            private set;
        }

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        static void Init()
        {
            IsChara = PlayerPrefs.GetInt("ischara", 1) == 1;
        }

        public static void Change()
        {
            IsChara = !IsChara;
            PlayerPrefs.SetInt("ischara", IsChara ? 1 : 0);
        }
    }
}
