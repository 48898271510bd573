/*
 * A serializable ReorderableArray of Transform references, kept in one field.
 */
using System;

using Malee;

namespace StageExtension
{
	[Serializable] public class TransformList : ReorderableArray<UnityEngine.Transform> { }
}
