/*
 * A serializable ReorderableArray of Sprite assets, kept in one field.
 */
using System;

using Malee;

namespace StageExtension
{
	[Serializable] public class SpriteList : ReorderableArray<UnityEngine.Sprite> { }
}
