/*
 * A serializable ReorderableArray of SpriteRenderer references, kept in one field.
 */
using System;

using Malee;

namespace EscapeSystem
{
	[Serializable] public class SpriteRenderList : ReorderableArray<UnityEngine.SpriteRenderer> { }
}
