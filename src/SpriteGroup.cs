/*
 * Pushes one inspector colour onto every listed sprite renderer each frame, skipping null entries.
 * Because it runs in edit mode, this also happens while editing.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class SpriteGroup : MonoBehaviour
{
    [SerializeField]
    Color color = Color.white;//追加

    [SerializeField] List<SpriteRenderer> groups = new List<SpriteRenderer>();

    void Update()
    {
        SetSpriteGroupColor(color);
    }

    void SetSpriteGroupColor(Color value)
    {
        for (int i = 0; i < groups.Count; i++)
        {
            if (groups[i] != null)
            {
                groups[i].color = value;
            }
        }
    }
}
