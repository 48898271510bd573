/*
 * Bit flags naming the top toolbar, the bottom one, or both.
 */
using System;

namespace UI
{
    [Flags]
    public enum ToolBarType
    {
        Top = 1,
        Bottom = 2,
        All = Top | Bottom
    }
}
