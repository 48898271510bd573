/*
 * Reorderable serializable array of stage entries for the inspector.
 */
using System;

using Malee;

namespace UI.StageSelect
{
    [Serializable] public class UIStageLevelList : ReorderableArray<UIStageLevel> { }
}
