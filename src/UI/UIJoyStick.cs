/*
 * Virtual joystick. While it is touched, Update moves the knob sprite to the pointer each frame,
 * clamps it to a circle around its parent's origin, and reports the offset scaled to about -1..1
 * as Axis and through JoyStickEvent. JoyStickDown and JoyStickUp start and stop tracking, and
 * OnDisable resets the state the same way JoyStickUp does. Init must run first: Update does
 * nothing until isinit is set, and the radius and camera come from Init.
 */
using GameExtention;
using UnityEngine;

namespace UI
{
    public class UIJoyStick : BaseObject
    {
        public delegate void JoyStickEventDelegate(Vector2 axis);

        [SerializeField]
        private UIBasicSprite joystick = null;

        [SerializeField]
        private UIBasicSprite bgsprite = null;

        private Camera ui_camera = null;

        /// <summary>
        /// Fraction of the background sprite's height used as the clamp radius, limited to 0..1 by
        /// MyRange.
        /// </summary>
        [SerializeField, MyRange(0, 1)]
        private float MAX_RADIUS_RATE = 0.35f;

        private float maxradius = 0;

        private bool istouch = false;

        private bool isinit = false;

        //ジョイスティックの方向
        public Vector2 Axis { get; private set; }

        public Transform JoyStickInfo
        {
            get { return joystick.cachedTransform; }
        }

        public Transform JoyStickBgInfo
        {
            get { return bgsprite.cachedTransform; }
        }


        /// <summary>
        /// 方向情報を受け取るデリゲード
        /// </summary>
        public JoyStickEventDelegate JoyStickEvent
        {
            get;
            set;
        }
        public void Init()
        {
            this.Axis = Vector2.zero;
            // For example, a background height of 200 with a rate of 0.35 gives a radius of 70.
            this.maxradius = bgsprite.height * MAX_RADIUS_RATE;
            this.ui_camera = UICamera.mainCamera;

            this.isinit = true;
            if (IsActive)
                IsActive = false;
        }
        
        /// <summary>
        /// Clears the touch state, zeroes Axis and recenters the knob, so Axis does not keep its
        /// last value while disabled.
        /// </summary>
        void OnDisable()
        {
            this.istouch = false;
            this.Axis = Vector2.zero;
            JoyStickInfo.localPosition = Vector3.zero;
        }

        void Update()
        {
            if (!istouch || !isinit)
                return;

            DisplayConfirmation();
            Move();
        }

        public void JoyStickDown()
        {
            this.istouch = true;
        }

        public void JoyStickUp()
        {
            this.istouch = false;
            this.Axis = Vector2.zero;

            JoyStickInfo.localPosition = Vector3.zero;
        }

        /// <summary>
        /// 画面のサイズが変更されたら
        /// </summary>
        void DisplayConfirmation()
        {

        }

        /// <summary>
        /// ジョイスティックを動かす場所
        /// </summary>
        private void Move()
        {
            // No tracking happens while the background is inactive.
            if (!bgsprite.cachedGameObject.activeSelf)
                return;


            //移動
            var pos = ui_camera.ScreenToWorldPoint(Input.mousePosition);
            // The knob is placed at the pointer in world space, and its local position then gives
            // the offset that is clamped and scaled.
            this.JoyStickInfo.position = pos;


            //スティック本体の位置をクランプする
            var size = Vector3.Distance(Vector3.zero, JoyStickInfo.localPosition);

            //指定の位置より大きければ
            if (size > maxradius)
            {
                // Examples: local (100, 0) with radius 70 gives angle 0 and places the knob at
                // (70, 0). Local (60, 80) has length 100 and an angle of about 0.93 rad, so it is
                // clamped to (42, 56).
                var radian = CalcRadian(Vector3.zero, JoyStickInfo.localPosition);
                Vector3 vect = Vector3.zero;
                vect.x = maxradius * Mathf.Cos(radian);
                vect.y = maxradius * Mathf.Sin(radian);
                JoyStickInfo.localPosition = vect;
            }

            //方向を求める
            Vector3 temp = JoyStickInfo.localPosition;
            // Dividing by the radius turns the clamped position into a unit-range direction, so
            // (42, 56) becomes (0.6, 0.8). The z component is dropped when the result is stored in
            // the Vector2 Axis.
            temp.x /= maxradius;
            temp.y /= maxradius;
            Axis = temp;

            //軸情報を返す
            if (JoyStickEvent != null)
            {
                JoyStickEvent(Axis);
            }
        }

        /// <summary>
        /// ベクトル２点でラジアンを返すメソッド
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <returns></returns>
        private float CalcRadian(Vector3 from, Vector3 to)
        {
            // Atan2 gives the angle in radians, from -π to π, measured from the positive x axis.
            float dx = to.x - from.x;
            float dy = to.y - from.y;
            var rad = Mathf.Atan2(dy, dx);
            return rad;

        }

    }
}
