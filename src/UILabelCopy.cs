/*
 * Mirrors one label's text onto another by polling every frame, and can disable itself after the
 * first copy.
 */
using UnityEngine;

public class UILabelCopy : MonoBehaviour
{
    [SerializeField]
    private UILabel label = null;

    [SerializeField]
    private UILabel copybase = null;

    [SerializeField]
    private bool runonce = true;

    protected void Update()
    {
        if (label != null && copybase != null)
        {
            if (label.text != copybase.text)
            {
                label.text = copybase.text;

                // With runonce set, later source changes are not followed.
                if (runonce)
                {
                    enabled = false;
                }
            }
        }
    }
}
