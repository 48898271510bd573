/*
 * Sends touches each frame to event objects in a background view and an upper view, unless the
 * first touch lands on a UI-layer collider. For each touch, that view's camera maps the screen
 * position, then a 2D point test or a 3D ray finds an object, and its layer is checked against
 * that view's mask. Touch phases drive the down, move, stay and up handlers. These share press and
 * drag state, so leave, stay and release events reach the right object, and they can spawn a
 * pooled tap effect.
 */
using UnityEngine;
using System.Collections;

public class InputEventTrigger : MonoBehaviour
{
    public enum TapEffectActive
    {
        OFF,
        ON
    }

    public enum TapEffectTiming
    {
        Down,
        Release,
    }

    /// <summary>
    /// Layers whose background objects may receive tap events; an object on any other layer ends a
    /// drag that is in progress.
    /// </summary>
    [SerializeField]
    private LayerMask bgobjlayers;

    [SerializeField]
    private LayerMask upobjlayers;

    /// <summary>
    /// Tap effects spawn only when this is ON, the timing matches and a prefab is assigned.
    /// </summary>
    [SerializeField]
    private TapEffectActive tapeffectactive = TapEffectActive.OFF;

    [SerializeField]
    private TapEffectTiming tapeffecttiming = TapEffectTiming.Down;

    [SerializeField]
    private GameObject tapprefab = null;
    
    private BaseGameManager manager;

    /// <summary>
    /// Event object under a dragging finger; it gets ButtonMoved when the finger moves onto another
    /// object or off every valid one.
    /// </summary>
    private EscapeSystem.IObjEvent pre_dragevent = null;

    /// <summary>
    /// One-frame latches: set when an Events-type object takes a press or release, and cleared on
    /// the next frame, so later presses or releases in the same frame are ignored.
    /// </summary>
    private bool istapdown = false, istapup = false;

    private BgCamera bgcamera;

    private UpCamera upcamera;

    private Camera ui_camera;

    /// <summary>
    /// 背景に対するタップ座標
    /// </summary>
    public static Vector3 BgTapPoint { get; private set; }

    /// <summary>
    /// 上部画面に対するタップ座標
    /// </summary>
    public static Vector3 UpTapPoint { get; private set; }

    ///// <summary>
    ///// ＵＩに対するタップ座標
    ///// </summary>
    public static Vector3 UITapPoint { get; private set; }

    /// <summary>
    /// True once a finger has moved over an event object since the last press; decides whether
    /// ButtonStay goes to the pressed object or the dragged one.
    /// </summary>
    bool isdrag = false;
    /// <summary>
    /// Object that took the last press; cleared on release or when a drag ends.
    /// </summary>
    EscapeSystem.IObjEvent pre_downevent;

    /// <summary>
    /// Must run before InputUpdate, because every hit test uses the cameras cached here.
    /// </summary>
    public void Init(BaseGameManager _manager)
    {
        manager = _manager;
        istapdown = false;
        istapup = false;
        bgcamera = manager.GetCameraCon.GetBgCamera;
        upcamera = manager.GetCameraCon.GetUpCamera;
        ui_camera = manager.GetUIManager.GetUICamera.cachedCamera;


        if (tapeffectactive == TapEffectActive.ON)
        {
            if (gameObject.GetComponent<ObjectPool>() == null)
            {
                gameObject.AddComponent<ObjectPool>();
            }

            ObjectPool.PoolCheck();
        }
    }

    /// <summary>
    /// Per-frame entry point; this component has no Update, so input is read only when the owner
    /// calls this.
    /// </summary>
    public void InputUpdate()
    {
        UpdateButton();
    }

    /// <summary>
    /// タップエフェクトの起動処理
    /// </summary>
    /// <param name="timing"></param>
    /// <param name="tappoint"></param>
    public void TapEffect(TapEffectTiming timing, Vector3 tappoint)
    {
        if (tapeffectactive == TapEffectActive.ON && tapeffecttiming == timing && tapprefab != null)
        {
            Transform effect = ObjectPool.GetGameObject(tapprefab).transform;
            // Keeps the pooled instance's own depth, so only its x and y follow the tap.
            tappoint.z = effect.position.z;
            effect.position = tappoint;
        }
    }
    #region ボタンのタップ
    /// <summary>
    /// UIが操作されている場合の処理
    /// </summary>
    /// <returns></returns>
    public bool IsUIObject()
    {
        // Only the first touch is examined, because the loop breaks after one pass.
        int count = Input.touches.Length;

        if (count == 0)
        {
            return false;
        }

        for (int i = 0; i < count; i++)
        {
            Touch touch = Input.GetTouch(i);
            UITapPoint = ui_camera.ScreenToWorldPoint(touch.position);

            break;
        }

        Collider2D coll = Physics2D.OverlapPoint(UITapPoint);
        if(coll != null)
        {
            // A hit on any non-UI layer returns false, so the views still get the touch.
            return (LayerMask.LayerToName(coll.gameObject.layer) == "UI");
        }

        return false;
    }

    private void UpdateButton()
    {
        // When the UI is not hit, both views are tested, so one touch can reach an object in each
        // view.
        if(IsUIObject()) return;

        DeviceTapBg();
        DeviceTapUp();
    }

    //after ver.5.4.1
    private void DeviceTapBg()
    {
        // While the background object's IsColl flag is set, no background touch is processed.
        if (manager.GetBgObj.IsColl) return;
        
        //マルチタッチ
        int count = Input.touches.Length;

        if (Input.touches.Length == 0)
        {
            //NoTouch
        }
        else
        {
            // BgTapPoint ends up holding the last touch's world position.
            for (int i = 0; i < count; i++)
            {
                Touch touch = Input.GetTouch(i);
                BgTapPoint = bgcamera.ScreenToWorldPoint(touch.position);
                DeviceTap2D(BgTapPoint, touch, bgobjlayers);
            }
        }
    }

    //after ver.5.4.1
    private void DeviceTapUp()
    {
        // Upper-view input runs only while its camera is active and the upper screen's IsColl flag
        // is clear.
        if (!upcamera.IsActive || manager.GetUpScreen.IsColl) return;

        //マルチタッチ
        int count = Input.touches.Length;

        if (Input.touches.Length == 0)
        {
            //NoTouch
        }
        else
        {
            for (int i = 0; i < count; i++)
            {
                Touch touch = Input.GetTouch(i);
                UpTapPoint = upcamera.ScreenToWorldPoint(touch.position);

                // A 3D upper camera casts a ray from the screen position; otherwise the world
                // point is tested against 2D colliders.
                if (upcamera.cameratype == UpCamera.CameraType.Camera3D)
                {
                    DeviceTap3D(touch);
                }
                else
                {
                    DeviceTap2D(UpTapPoint, touch, upobjlayers);
                }
            }
        }
    }

    /// <summary>
    /// マウスタップ時の2Dオブジェクト判定
    /// </summary>
    /// <param name="point">マウスポインター座標</param>
    /// <param name="hitedlayer">判定を取りたいレイヤー</param>
    private void MouseTap2D(Vector2 point, LayerMask hitedlayer)
    {
        // Mouse form of DeviceTap2D: a held button calls ButtonStay before ButtonMove on every
        // held frame.
        Collider2D coll_hited = Physics2D.OverlapPoint(point);
        if(coll_hited != null)
        {
            RaycastHit2D hit2d = Physics2D.Raycast(point, -Vector2.up, Mathf.Infinity);
            GameObject gameobj = hit2d.collider.gameObject;
            // Turns the layer index into a one-bit mask to test against the configured layers,
            // e.g. layer 8 gives 1 << 8 = 256.
            int gameobj_layerindex = 1 << (gameobj.layer);

            if (hitedlayer.value.HasFlag(gameobj_layerindex))
            {
                if (Input.GetMouseButtonDown(0))
                {
                    ButtonDown(hit2d.transform, point);
                }
                else if (Input.GetMouseButton(0))
                {
                    ButtonStay();
                    ButtonMove(hit2d.transform);
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    ButtonUp(hit2d.transform, point);
                }
            }
            else
            {
                // An object on a filtered-out layer counts as leaving, which ends a drag in
                // progress.
                ButtonMoved();
            }
        }
        else
        {
            ButtonMoved();
        }
    }
    
    /// <summary>
    /// マウスタップ時の3Dオブジェクト判定
    /// </summary>
    /// <param name="point">マウスポインター座標</param>
    private void MouseTap3D(Vector3 point)
    {
        RaycastHit hit;
        Ray ray = upcamera.ScreenPointToRay(point);

        bool isray = Physics.Raycast(ray, out hit, Mathf.Infinity);
        if(isray)
        {
            GameObject gameobj = hit.transform.gameObject;
            int gameobj_layerindex = 1 << (gameobj.layer);

            if (upobjlayers.value.HasFlag(gameobj_layerindex))
            {
                if (Input.GetMouseButtonDown(0))
                {
                    ButtonDown(hit.transform, point);
                }
                else if (Input.GetMouseButton(0))
                {
                    ButtonStay();
                    ButtonMove(hit.transform);
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    ButtonUp(hit.transform, point);
                }
            }
            else
            {
                ButtonMoved();
            }
        }
        else
        {
            ButtonMoved();
        }
    }

    /// <summary>
    /// デバイスタップ時の判定
    /// </summary>
    /// <param name="point">タップ座標</param>
    /// <param name="touch">現在のタッチ情報</param>
    /// <param name="hitedlayer">判定を取りたいレイヤー</param>
    private void DeviceTap2D(Vector3 point, Touch touch, LayerMask hitedlayer)
    {
        // OverlapPoint only decides whether anything is under the point; the object acted on comes
        // from the downward ray's hit.
        Collider2D coll_hited = Physics2D.OverlapPoint(point);
        if(coll_hited != null)
        {
            RaycastHit2D hit2d = Physics2D.Raycast(point, -Vector2.up, Mathf.Infinity);
            GameObject gameobj = hit2d.collider.gameObject;
            int gameobj_layerindex = 1 << (gameobj.layer);

            if (hitedlayer.value.HasFlag(gameobj_layerindex))
            {
                // Began presses, Moved drags, Ended releases and Stationary sends a stay; other
                // phases send nothing.
                if (touch.phase == TouchPhase.Began)
                {
                    ButtonDown(hit2d.transform, point);
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    ButtonMove(hit2d.transform);
                }
                else if (touch.phase == TouchPhase.Ended)
                {
                    ButtonUp(hit2d.transform, point);
                }
                else if (touch.phase == TouchPhase.Stationary)
                {
                    ButtonStay();
                }
            }
            else
            {
                ButtonMoved();
            }
        }
        else
        {
            ButtonMoved();
        }
    }

    //スマホ版
    /// <summary>
    /// デバイスタップ時の判定
    /// </summary>
    /// <param name="touch">現在のタッチ情報</param>
    private void DeviceTap3D(Touch touch)
    {
        RaycastHit hit;
        Ray ray = upcamera.ScreenPointToRay(touch.position);

        // Same phase dispatch as DeviceTap2D, but the hit is the closest 3D collider along the
        // camera ray.
        bool isray = Physics.Raycast(ray, out hit, Mathf.Infinity);
        if(isray)
        {
            GameObject gameobj = hit.transform.gameObject;
            int gameobj_layerindex = 1 << (gameobj.layer);

            if (upobjlayers.value.HasFlag(gameobj_layerindex))
            {
                if (touch.phase == TouchPhase.Began)
                {
                    ButtonDown(hit.transform, touch.position);
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    ButtonMove(hit.transform);
                }
                else if (touch.phase == TouchPhase.Ended)
                {
                    ButtonUp(hit.transform, touch.position);
                }
                else if (touch.phase == TouchPhase.Stationary)
                {
                    ButtonStay();
                }
            }
            else
            {
                ButtonMoved();
            }
        }
        else
        {
            ButtonMoved();
        }
    }

    /// <summary>
    /// ボタン押下処理
    /// </summary>
    /// <param name="other">オブジェクト名</param>
    private void ButtonDown(Transform other, Vector3 touchpos)
    {
        if (istapdown) return;
        TapEffect(TapEffectTiming.Down, touchpos);

        EscapeSystem.IObjEvent obj_event = other.gameObject.GetComponent<EscapeSystem.IObjEvent>();
        if (obj_event != null)
        {
            // Recorded even when the object refuses presses, so stay events still reach it.
            pre_downevent = obj_event;
            if (obj_event.IsButtonDown)
            {
                // Only Events-type objects set the latch; other types can take several presses in
                // one frame, e.g. from two fingers that begin together.
                if (obj_event.type == EscapeSystem.EventObjType.Events)
                {
                    istapdown = true;
                }

                obj_event.ButtonDown();
            }
        }

        if (istapdown)
        {
            StartCoroutine(IDownDetection());
        }
    }

    private IEnumerator IDownDetection()
    {
        yield return null;
        istapdown = false;
    }

    /// <summary>
    /// ボタン離した時の処理
    /// </summary>
    /// <param name="other"></param>
    private void ButtonUp(Transform other, Vector3 touchpos)
    {
        // Drag and press state is cleared before the lookup, so a release over an object without
        // IObjEvent still ends the gesture.
        if (istapup) return;
        TapEffect(TapEffectTiming.Release, touchpos);
        pre_dragevent = null;
        pre_downevent = null;
        isdrag = false;

        EscapeSystem.IObjEvent obj_event = other.gameObject.GetComponent<EscapeSystem.IObjEvent>();
        if (obj_event != null && obj_event.IsButtonUp)
        {
            if (obj_event.type == EscapeSystem.EventObjType.Events)
            {
                istapup = true;
            }

            obj_event.ButtonUp();
        }

        if (istapup)
        {
            StartCoroutine(IUpDetection());
        }
    }

    private IEnumerator IUpDetection()
    {
        yield return null;
        istapup = false;
    }

    /// <summary>
    /// タップしたまま移動した時
    /// </summary>
    /// <param name="other"></param>
    private void ButtonMove(Transform other)
    {
        EscapeSystem.IObjEvent obj_event = other.gameObject.GetComponent<EscapeSystem.IObjEvent>();
        if (obj_event != null)
        {
            // The first move adopts this object; moving onto a different object first sends
            // ButtonMoved to the previous one.
            if (pre_dragevent == null)
            {
                pre_dragevent = obj_event;
            }
            else if (pre_dragevent != obj_event)
            {
                pre_dragevent.ButtonMoved();
                pre_dragevent = obj_event;
            }

            // Set only when the object has IObjEvent, so moving over plain colliders starts no
            // drag.
            isdrag = true;
            obj_event.ButtonMove();
        }
    }

    /// <summary>
    /// タップしたまま移動した時の処理
    /// </summary>
    private void ButtonMoved()
    {
        // Has no effect unless a drag is active.
        if (isdrag && pre_dragevent != null)
        {
            isdrag = false;
            pre_dragevent.ButtonMoved();
            pre_dragevent = null;
            pre_downevent = null;
        }
    }

    /// <summary>
    /// タップ座標滞在時の処理
    /// </summary>
    private void ButtonStay()
    {
        // When not dragging, the stay goes to the pressed object; when dragging, it goes to the
        // object now under the finger.
        if (!isdrag && pre_downevent != null)
        {
            pre_downevent.ButtonStay();
        }else if (isdrag && pre_dragevent != null)
        {
            pre_dragevent.ButtonStay();
        }
    }
    #endregion
}
