/*
 * Types content into a label one character at a time. It waits delaychars after ordinary
 * characters, delaynewline after a newline, and delaylast at the end. The component's Collider2D
 * is enabled while typing, so OnClick can jump straight to the full text. A click after typing has
 * finished or been skipped clears the label, turns the collider off and invokes unityevent.
 * IFadeout is separate and fades the label alpha from 1 to 0 over a real-time duration.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Events;

public class UILabelTypewriter : MonoBehaviour {

    [SerializeField]
    private UILabel label = null;

    [SerializeField]
    private float delaychars = 0.05f;

    [SerializeField]
    private float delaynewline = 1.0f;

    [SerializeField]
    private float delaylast = 0;

    [SerializeField,TextArea]
    private string content = string.Empty;

    [SerializeField]
    private UnityEvent unityevent = null;

    private bool isskip = false;

    public bool IsPlaying { get; private set; }

    private Collider2D coll2d = null;

    void Awake()
    {
        coll2d = this.gameObject.GetComponent<Collider2D>();
        // The collider stays off until Play, so clicks are ignored before typing starts.
        coll2d.enabled = false;
    }

    public void Play()
    {
        // Calls made while typing is in progress are ignored.
        if (IsPlaying)
            return;

        IsPlaying = true;
        isskip = false;

        CoroutineCommon.Start(IPlay());
    }

    IEnumerator IPlay()
    {
        this.coll2d.enabled = true;

        for (int i = 0; i < content.Length; i++)
        {
            char newchara = content[i];

            // Each step appends to the label's current text, so any text already in the label
            // stays in front of content.
            StringBuilder builder = new StringBuilder();
            builder.Append(label.text);
            builder.Append(newchara);

            label.text = builder.ToString();

            if (newchara.ToString() != "\n")
            {
                yield return CoroutineCommon.Wait(delaychars);
            }
            else
            {
                yield return CoroutineCommon.Wait(delaynewline);
            }

            // Checked after each wait, so a skip ends typing at the next step.
            if (isskip) yield break;
        }

        // After a normal finish isskip is set, so the next click runs the clear-and-invoke branch.
        if (!isskip)
        {
            yield return CoroutineCommon.Wait(delaylast);
            IsPlaying = false;
            isskip = true;
        }
    }

    public IEnumerator IFadeout(float fadetime) {

        // Uses real time so Time.timeScale does not affect the fade. For example, with a fadetime
        // of 2 the alpha is 0.5 after one second, and it is set to exactly 0 at the end.
        float starttime = Time.realtimeSinceStartup;
        float diff = Time.realtimeSinceStartup - starttime;
        float interval = fadetime;

        while (diff <= interval)
        {
            var alpha = Mathf.Lerp(1, 0, diff / interval);
            label.SetColor(alpha);
            yield return null;
            diff = Time.realtimeSinceStartup - starttime;
        }

        label.SetColor(0);
    }

    void OnClick()
    {
        if (isskip) {
            this.coll2d.enabled = false;
            label.text = string.Empty;
            unityevent.Invoke();
            return;
        }

        // A click before Play has started anything does nothing.
        if (!IsPlaying) return;

        CoroutineCommon.Stop(IPlay());
        isskip = true;
        // Shows the whole content at once, replacing the partly typed text.
        this.label.text = this.content;
        IsPlaying = false;
    }
}
